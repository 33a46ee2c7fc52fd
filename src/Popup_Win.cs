/*
 * Each time the win popup is enabled and save data exists, its label counts up from zero to the
 * static s_total_win, after any earlier count is stopped. The static must therefore be set before
 * the popup opens.
 */
using System;
using Gokit;
using UnityEngine;

public class Popup_Win : UtilTimer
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
        
        callback = SetLabelWin;
        object[] parms = {(ulong) 0, s_total_win, 1.0f, 0.0f, callback};
        StopCountUp();
        StartCountUp(parms);
    }
}
