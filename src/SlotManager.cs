using UnityEngine;
using Gokit;

/// <summary>
/// The spin button's rules: a click spins, a press while the reels turn stops them early, and
/// holding the button turns auto spin on until it is pressed again.
/// </summary>
public class SlotManager : Singleton<SlotManager>
{
    const float AUTO_SPIN_HOLD = 1.0f;

    bool m_bPressed = false;
    bool m_bHandled = false;
    float m_pressTimer = 0.0f;

    public void PressSpinButton()
    {
        Slot slot = Singleton<Slot>.Instance;
        if (null == slot || false == slot.IsReadyToSlotMachine)
            return;

        m_bPressed = true;
        m_bHandled = false;
        m_pressTimer = 0.0f;

        if (slot.IsAutoSpin)
        {
            slot.IsAutoSpin = false;
            m_bHandled = true;
            if (slot.IsPlayingSlotMachine)
                Singleton<UI_Button_Spin>.Instance.SetButtonState(UI_Button_Spin.Button_State.stop);
        }
        else if (slot.IsPlayingSlotMachine)
        {
            slot.SnapReels();
            m_bHandled = true;
        }
    }

    public void ReleaseSpinButton()
    {
        if (false == m_bPressed)
            return;

        m_bPressed = false;
        if (m_bHandled)
            return;

        Singleton<Slot>.Instance.StartSpin();
    }

    void Update()
    {
        if (false == m_bPressed || m_bHandled)
            return;

        m_pressTimer += Time.unscaledDeltaTime;
        if (m_pressTimer < AUTO_SPIN_HOLD)
            return;

        m_bHandled = true;
        Slot slot = Singleton<Slot>.Instance;
        slot.IsAutoSpin = true;
        Singleton<UI_Button_Spin>.Instance.SetButtonState(UI_Button_Spin.Button_State.auto);
        slot.StartSpin();
    }
}
