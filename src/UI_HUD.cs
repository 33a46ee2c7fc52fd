/*
 * Routes the slot screen's HUD buttons. Spin press and release go to SlotManager, bet buttons play
 * a sound and call LevelManager, and the ranking, social and free-coin buttons go to EasyADS or
 * open popups. Once the slot is ready, LateUpdate refreshes the level, total bet and spin count
 * labels each frame. It also hides the watch-video button during free-spin mode.
 */
using Gokit;
using UnityEngine;

public class UI_HUD : Singleton<UI_HUD>
{
    public UILabel labelLevel;
    public UISlider sliderLevel;
    public UILabel labelBet;
    public UILabel labelTotalCount;

    public GameObject goButton_WatchADS;

    public void OnButtonSpinPress()
    {
        Singleton<SlotManager>.Instance.PressSpinButton();
    }

    public void OnButtonSpinRelease()
    {
        Singleton<SlotManager>.Instance.ReleaseSpinButton();
    }

    public void OnButtonPrevBet()
    {
        if (Singleton<iAudio>.Instance != null) {
            AudioController.Play("bet_decrease");
        }

        Singleton<LevelManager>.Instance.OnButton_PrevBet();
    }

    public void OnButtonNextBet()
    {
        if (Singleton<iAudio>.Instance != null) {
            AudioController.Play("bet_increase");
        }

        Singleton<LevelManager>.Instance.OnButton_NextBet();
    }

    public void OnButtonMaxBet()
    {
        if (Singleton<iAudio>.Instance != null) {
            AudioController.Play("bet_increase");
        }

        Singleton<LevelManager>.Instance.OnButton_MaxBet();
    }

    public void OnButtonSound()
    {
        Debug.Log("Sound");
    }

    public void OnButtonPayTable()
    {
        Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.payTable);
    }

    private void CallbackButtonRank(bool bRet)
    {
        // Always clears the loading indicator started in OnButtonRank, and shows a message only
        // when the call reports false.
        GoKit.GoWaitingNGUI.EndLoading();
        if (bRet == false) {
            GoMessageBox.Show(GoMessageBox.ButtonType.OK, "No connection!");
        }
    }

    public void OnButtonHome()
    {
        // With zero delay the pending double-up win is credited within this call, before the scene
        // change is requested.
        Singleton<UI_DoubleUpMode>.Instance.DoCashOutNow();
        if (Singleton<GoScene>.Instance != null) {
            Singleton<GoScene>.Instance.gotoScene(SceneList.menu);
        }
    }

    public void OnDeveloperMode_Press()
    {
        // This method and OnButtonOption both open the debug popup, and only when
        // main.UsingDevMode is set.
        if (main.UsingDevMode == true) {
            Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.Debug);
        }
    }

    public void OnButtonOption()
    {
        if (main.UsingDevMode == true) {
            Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.Debug);
        }
    }

    public void OnButtonRank()
    {
        // The loading indicator is cleared in CallbackButtonRank, so it is shown only when EasyADS
        // is there to answer.
        Debug.LogError("랭킹버튼누름");
        if (EasyADS.Instance != null) {
            GoKit.GoWaitingNGUI.BeginLoading();
            // The credits are cast to long for the ranking call, and the result arrives in
            // CallbackButtonRank.
            EasyADS.Instance.UpdateRanking("Ranking", (long) JsonTable_SavePath<SaveSlotTable>.Instance.CurCredits, CallbackButtonRank);
        }
    }

    public void OnButtonFacebook()
    {
        if (EasyADS.Instance != null) {
            EasyADS.Instance.PostScreenshot(EasyADS.SNS.facebook);
        }
    }

    public void OnButtonLikeUs()
    {
        if (EasyADS.Instance != null) {
            EasyADS.Instance.OpenUrl();
        }
    }

    public void OnButtonInstagram()
    {
        if (EasyADS.Instance != null) {
            EasyADS.Instance.PostScreenshot(EasyADS.SNS.instagram);
        }
    }

    public void OnButtonTwitter()
    {
        if (EasyADS.Instance != null) {
            EasyADS.Instance.PostScreenshot(EasyADS.SNS.twitter);
        }
    }

    public void OnButtonShare()
    {
        if (EasyADS.Instance != null) {
            EasyADS.Instance.PostText();
        }
    }

    public void OnButtonFreecoin()
    {
		Singleton<UI_Popup>.Instance.OpenPopup(UI_Popup.PopupState.WatchVideo);
    }

    private void LateUpdate()
    {
        // Until the slot machine exists and reports ready, nothing is refreshed and the labels
        // keep their scene values.
        if (Singleton<Slot>.Instance == null)
            return;

        if (Singleton<Slot>.Instance.IsReadyToSlotMachine == false)
            return;

        if (labelLevel != null) {
            labelLevel.text = JsonTable_SavePath<SaveSlotTable>.Instance.m_curLevel;
        }

        if (labelBet != null) {
            labelBet.text = Singleton<LevelManager>.Instance.totalBet.ToString("#,##0");
        }

        if (labelTotalCount != null) {
            labelTotalCount.text = JsonTable_SavePath<SaveSlotTable>.Instance.m_totalSpinCount;
        }

        // The watch-video button is only switched when its state differs, so SetActive is not
        // called every frame. It stays hidden while free spins run.
        if (Singleton<Slot>.Instance.eventFreeSpinMode.IsFreeSpinMode == true) {
            if (goButton_WatchADS != null && goButton_WatchADS.activeSelf == true) {
                goButton_WatchADS.SetActive(false);
            }
        }
        else {
            if (goButton_WatchADS != null && goButton_WatchADS.activeSelf == false) {
                goButton_WatchADS.SetActive(true);
            }
        }
    }
}
