using UnityEngine;
using Gokit;

/// <summary>
/// The reel window: gives each reel its ReelBox.
/// </summary>
public class UI_SlotFrame : Singleton<UI_SlotFrame>
{
    public ReelBoxManager m_reelBoxManager;

    public int Count { get { return m_reelBoxManager.Count; } }

    public static ReelBox BOX(int x)
    {
        return Instance.m_reelBoxManager.GetBox(x);
    }
}
