using UnityEngine;
using Gokit;

/// <summary>
/// Free spins: three or more scatters on the result give SlotDefine's FREESPIN_COUNT spins.
/// </summary>
public class EventFreeSpinMode : MonoBehaviour
{
    int m_remainCount = 0;

    public int RemainCount { get { return m_remainCount; } }

    public bool IsFreeSpinMode { get { return m_remainCount > 0; } }

    public void BeginEvent(int nScatter)
    {
        if (nScatter < 3)
            return;

        if (false == IsFreeSpinMode)
            JsonTable_SavePath<SaveSlotTable>.Instance.TotalFreeSpinModeCount++;

        m_remainCount += SlotDefine.Instance.FREESPIN_COUNT;
        Singleton<UI_Button_Spin>.Instance.SetFreeSpinCount(m_remainCount.ToString());
    }

    /// <summary>
    /// Takes one free spin for the round that starts.
    /// </summary>
    public void UseFreeSpin()
    {
        if (false == IsFreeSpinMode)
            return;

        --m_remainCount;
        Singleton<UI_Button_Spin>.Instance.SetFreeSpinCount(m_remainCount.ToString());
    }
}
