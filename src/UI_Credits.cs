/*
 * Keeps the credits label in step with the saved balance by polling it in each LateUpdate. A rise
 * is counted up from the old value to the new one through the inherited UtilTimer, and a drop is
 * shown at once. A balance at or above MAX_CREDITS gets a " max" suffix. Start takes the first
 * snapshot, so old_credits and cur_credits hold the balance seen on the previous frame.
 */
using System;
using Gokit;
using UnityEngine;

public class UI_Credits : UtilTimer
{
    public float m_CountUpTimer = 1.0f;

    public UILabel labelCredits;
    private ulong cur_credits;
    private ulong old_credits;
    private Action<ulong> callback;

    private void Start()
    {
        this.old_credits = this.cur_credits = JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits;
        this.labelCredits.text = JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits.ToString("#,##0");
    }

    public void OnButtonShop()
    {
        if (Singleton<UI_Popup>.Instance != null)
        {
            Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.Shop);
        }
    }

    private void SetLabelCredits(ulong result)
    {
        labelCredits.text = result.ToString("#,##0");
    }

    private void UpdateCredits(ulong credits, ulong win)
    {
        if (win <= 0)
            return;

        // A count that is still running is cut short by setting the label to this count's start
        // value, which is the previous balance. The new count then carries on from there, for
        // example from 1,000 to 1,500.
        if (IsCountUp == true) {
            labelCredits.text = credits.ToString("#,##0");
            StopCountUp();
        }

        callback = SetLabelCredits;
        object[] parms = {credits, credits + win, m_CountUpTimer, 0.0f, callback};
        StartCountUp(parms);
    }

    private void LateUpdate()
    {
        if (SlotDefine.DebugFastMode == true) {
            labelCredits.text = JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits.ToString("#,##0");
        }
        else {
            old_credits = cur_credits;
            cur_credits = JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits;

            if (old_credits != cur_credits) {
                // On a drop the ulong subtraction wraps and the cast makes it negative, which
                // sends it down the else branch. For example, old 500 and new 300 give -200.
                long win = (long) (cur_credits - old_credits);
                if (win > 0) {
                    UpdateCredits(old_credits, (ulong) win);
                }
                else {
                    StopCountUp();
                    labelCredits.text = JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits.ToString("#,##0");
                }
            }
        }

        if (JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits >= SlotDefine.MAX_CREDITS)
            labelCredits.text = JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits.ToString("#,##0") + " max";
    }
}
