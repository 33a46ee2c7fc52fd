/*
 * Shows the free-credit reward on open. On request it closes the popup and plays a video ad, then
 * credits SlotDefine.FREE_CREDITS unless the ad result is Failed.
 */
using System;
using Gokit;
using UnityEngine;
using UnityEngine.Advertisements;
using Random = UnityEngine.Random;

public class Popup_WatchVideo : MonoBehaviour
{
    public UILabel label;
    void OnEnable()
    {
        label.text = SlotDefine.FREE_CREDITS.ToString("#,##");
    }

    public void OnWatchVideo()
    {
		if (EasyADS.Instance == null)
			return;
		
		Singleton<UI_Popup>.Instance.ClosePopup();

		EasyADS.Instance.ShowVideoADS((showresult) =>
		{
			// Any other result still grants the credits, including a skipped ad.
			if (showresult == ShowResult.Failed)
				GoMessageBox.Show(GoMessageBox.ButtonType.OK, "Video ads are not showing up!");
			else
				JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits += SlotDefine.FREE_CREDITS;
		});
	}
}
