using UnityEngine;
using Gokit;

/// <summary>
/// Holds the popups; one is open at a time.
/// </summary>
public class UI_Popup : Singleton<UI_Popup>
{
    /// <summary>
    /// The values index m_goPopups.
    /// </summary>
    public enum PopupState
    {
        none = -1,
        levelup,
        LikeUs,
        payTable,
        Debug,
        WatchVideo,
        Shop,
        Shop_Result,
        Shop_Alarm,
        win,
        freespinWin,
    }

    public GameObject[] m_goPopups;

    PopupState m_state = PopupState.none;

    public PopupState CurPopupState { get { return m_state; } }

    public bool IsOpenPopup { get { return m_state != PopupState.none; } }

    /// <summary>
    /// Closes the open popup first, so the new one replaces it.
    /// </summary>
    public void OpenPopup(PopupState state)
    {
        if ((int)state < 0 || (int)state >= m_goPopups.Length || null == m_goPopups[(int)state])
        {
            UnityEngine.Debug.LogErrorFormat("Not Found Popup : {0}", state);
            return;
        }

        ClosePopup();

        m_state = state;
        m_goPopups[(int)state].SetActive(true);
    }

    public void ClosePopup()
    {
        if (false == IsOpenPopup)
            return;

        GameObject popup = m_goPopups[(int)m_state];
        m_state = PopupState.none;
        popup.SetActive(false);
    }
}
