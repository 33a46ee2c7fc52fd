// Stand-in for NGUI (the UI kit): plain components, not NGUI. A button the player presses through Click/Press/Release.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;

    public Action onClick;
    public Action onPress;
    public Action onRelease;

    // Whether a press would reach the handlers now.
    public bool CanFire
    {
        get { return this != null && gameObject.activeInHierarchy && enabled && isEnabled; }
    }

    public bool Click()
    {
        return Fire(onClick);
    }

    public bool Press()
    {
        return Fire(onPress);
    }

    public bool Release()
    {
        return Fire(onRelease);
    }

    private bool Fire(Action handler)
    {
        if (!CanFire || handler == null)
        {
            return false;
        }
        handler();
        return true;
    }
}
