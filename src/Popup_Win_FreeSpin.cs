/*
 * Shows the free-spin total win, which UI_DoubleUpMode stores in the static s_total_win before it
 * opens this popup. In debug fast mode the label gets the total at once. Otherwise any earlier
 * count is stopped and a count-up from zero with a 3.0f duration value starts.
 */
using System;
using Gokit;
using UnityEngine;

public class Popup_Win_FreeSpin : UtilTimer
{
    public static ulong s_total_win = 0;
    public UILabel labelWin;
    private Action<ulong> callback;

    private void SetLabelWin(ulong result)
    {
        labelWin.text = result.ToString("#,##0");
    }

    public void OnEnable()
    {
        if (JsonTable_SavePath<SaveSlotTable>.Instance == null)
            return;
        
        if (SlotDefine.DebugFastMode == true) {
            SetLabelWin(s_total_win);
        }
        else {
            callback = SetLabelWin;
            object[] parms = {(ulong) 0, s_total_win, 3.0f, 0.0f, callback};

            StopCountUp();
            StartCountUp(parms);
        }
    }
}
