// Stand-in for NGUI (the UI kit): plain components, not NGUI. A progress bar.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float m_value;

    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}
