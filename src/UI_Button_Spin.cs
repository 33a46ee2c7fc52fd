/*
 * Drives the slot machine's spin button. Press and release pass through UI_HUD to SlotManager, and
 * a hold sound and the goFX glow appear only in the spin state. SetButtonState shows just the
 * goButtons visual that matches the chosen Button_State. Outside code sets the free-spin counter
 * text through SetFreeSpinCount.
 */
using Gokit;
using UnityEngine;

/// <summary>
/// Slot machine control button.
/// </summary>
public class UI_Button_Spin : Singleton<UI_Button_Spin>
{
    public enum Button_State
    {
        spin,
        stop,
        snap,
        auto,
        free,
    }

    private Button_State button_state;
    public GameObject[] goButtons;
    public GameObject goFX;

    public Button_State GetState
    {
        get { return button_state; }
    }

    private void Awake()
    {
        SetButtonState(Button_State.spin);
        TurnOff();
    }

    public void TurnOn()
    {
        if (goFX.activeSelf == false && button_state == Button_State.spin) {
            goFX.SetActive(true);
        }
    }

    public void TurnOff()
    {
        if (goFX.activeSelf == true) {
            goFX.SetActive(false);
        }
    }

    public void OnSpin_Press()
    {
        if (Singleton<iAudio>.Instance != null) {
            if (button_state == Button_State.spin) {
                AudioController.Play("button_spin_hold");
            }
        }

        Singleton<UI_HUD>.Instance.OnButtonSpinPress();
        TurnOn();
    }

    public void OnSpin_Release()
    {
        if (Singleton<iAudio>.Instance != null) {
            if (AudioController.IsPlaying("button_spin_hold")) {
                AudioController.Stop("button_spin_hold");
            }
        }

        Singleton<UI_HUD>.Instance.OnButtonSpinRelease();
        TurnOff();
    }

    public void SetButtonState(Button_State state)
    {
        button_state = state;
        // goButtons is indexed by the enum's ordinal, from spin 0 to free 4, so it needs an entry
        // for every state that is passed in. The loop below then leaves only that entry active.
        goButtons[(int) state].SetActive(true);

        for (int i = 0; i < goButtons.Length; i++) {
            GameObject go = goButtons[i];

            if (i == (int) state) {
                go.SetActive(true);
            }
            else {
                go.SetActive(false);
            }
        }
    }

    public UILabel m_labelFreeSpin;

    public void SetFreeSpinCount(string text)
    {
        m_labelFreeSpin.text = text;
    }
}
