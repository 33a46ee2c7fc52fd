/*
 * Drives the popups and screens around the machine through button clicks: double-up, shop, free
 * coins, the dev-mode options, the pay table, rank and the social buttons, Home and the camera
 * effects. EasyADS test flags choose the answers to purchases and videos. Each test starts from
 * Play.Start, and the double-up and Home tests first win 500 with entry 0 at the default bet of
 * 200.
 */
using Gokit;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ScreenTests
{
    static UI_Popup.PopupState Popup { get { return Singleton<UI_Popup>.Instance.CurPopupState; } }

    static UI_DoubleUpMode DoubleUp { get { return Singleton<UI_DoubleUpMode>.Instance; } }

    [Fact]
    public void DoubleUp_FirstTryWins_ALossEmptiesThePot_CashOutPaysOnce()
    {
        Play.Start();
        Play.Supply(0);
        Play.Spin();
        ulong credits = Play.Save.CurCredits;
        Play.Click("DoubleUp");
        Engine.Run(0.6f);

        Play.Click("Black");
        Assert.StartsWith("Card Animation", DoubleUp.m_goAniCard.GetComponent<Animator>().CurrentState);
        Assert.True(Play.RunUntil(() => false == DoubleUp.IsPlaying));
        // The first try wins, so the 500 is doubled to 1,000.
        Assert.Equal(1000UL, DoubleUp.TotalWin);
        Assert.False(Play.Save.m_IsFirstDoubleUp);

        // A loss comes within seven tries.
        for (int i = 0; i < 8 && DoubleUp.TotalWin > 0; ++i)
        {
            // Red is clicked until the pot is empty, at most eight times.
            Play.Click("Red");
            Assert.True(Play.RunUntil(() => false == DoubleUp.IsPlaying));
        }
        Assert.Equal(0UL, DoubleUp.TotalWin);
        Engine.Run(2.0f);
        // Credits still equal the value taken after the spin, because the lost win never reaches
        // them.
        Assert.Equal(credits, Play.Save.CurCredits);

        Play.Supply(0);
        Play.Spin();
        credits = Play.Save.CurCredits;
        DoubleUp.OnButtonCashOut();
        // A second CashOut must not pay again, so only 500 is added and the CashOut button is
        // gone.
        DoubleUp.OnButtonCashOut();
        Engine.Run(2.0f);
        Assert.Equal(credits + 500, Play.Save.CurCredits);
        Assert.Null(Play.Find("CashOut"));
    }

    [Fact]
    public void Shop_ShowsItems_BuyIsUnpaid_APaidAnswerCredits()
    {
        Play.Start();
        Play.Click("Shop");
        Assert.Equal(UI_Popup.PopupState.Shop, Popup);
        Assert.Equal("5,000,000", Play.Find("ITEM_002").transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("$4.99", Play.Find("ITEM_002").transform.GetChild(1).GetComponent<UILabel>().text);

        // Without a paid answer the buy adds nothing and the shop stays open.
        Play.Click("Buy_ITEM_001");
        Assert.Equal(1000000UL, Play.Save.CurCredits);
        Assert.Equal(UI_Popup.PopupState.Shop, Popup);

        EasyADS.TestPaidAnswer = true;
        Play.Click("Buy_ITEM_001");
        // With TestPaidAnswer set, ITEM_001 adds 1,000,000 and shows the result popup.
        Assert.Equal(2000000UL, Play.Save.CurCredits);
        Assert.Equal(UI_Popup.PopupState.Shop_Result, Popup);
        Assert.Equal("1,000,000", Play.Label("PurchasedCredits"));
    }

    [Fact]
    public void FreeCoins_WatchAddsFreeCredits_AFailedVideoSaysSo()
    {
        Play.Start();
        Play.Click("FreeCoins");
        Assert.Equal("50,000", Play.Label("FreeCredits"));
        Play.Click("Watch");
        Assert.False(Singleton<UI_Popup>.Instance.IsOpenPopup);
        Assert.Equal(1050000UL, Play.Save.CurCredits);

        EasyADS.TestVideoResult = ShowResult.Failed;
        Play.Click("FreeCoins");
        Play.Click("Watch");
        // A failed video adds nothing and shows a message box.
        Assert.Equal(1050000UL, Play.Save.CurCredits);
        Assert.Contains("box     \"Video ads are not showing up!\"", ScreenText.Print());
    }

    [Fact]
    public void Options_InDevMode_SoundToggles_SpeedClearAndTables()
    {
        Play.Start();
        Play.Click("Option");
        Assert.False(Singleton<UI_Popup>.Instance.IsOpenPopup);

        Play.Start(dev: true);
        Play.Click("Option");
        Assert.Equal(UI_Popup.PopupState.Debug, Popup);
        // SoundOn is the button shown while sound is on; clicking it mutes to volume 0 and brings
        // up SoundOff.
        Play.Click("SoundOn");
        Assert.False(Popup_Option.s_bSoundON);
        Assert.Equal(0.0f, AudioController.GetGlobalVolume());
        Assert.NotNull(Play.Find("SoundOff"));
        Play.Click("SoundOff");
        Assert.Equal(1.0f, AudioController.GetGlobalVolume());

        Play.Click("FastMode");
        // Cancel drops the fast-mode choice, while the OK below confirms non-stop.
        Play.Click("Cancel");
        Assert.False(SlotDefine.DebugFastMode);
        Play.Click("NonStop");
        Play.Click("OK");
        Assert.True(SlotDefine.DebugNoneStop);

        Play.Click("SecondTable");
        Play.Click("OK");
        Assert.Equal("B", Play.Slot.CurPayTableName());
        Play.Click("FirstTable");
        Play.Click("OK");
        Assert.Equal("A", Play.Slot.CurPayTableName());

        Play.Save.CurCredits = 5;
        Play.Click("ClearSave");
        Play.Click("OK");
        // ClearSave with OK brings the save back to 1,000,000 credits and a tutorial count of 1.
        Assert.Equal(1000000UL, Play.Save.CurCredits);
        Assert.Equal(1, Play.Save.RemainTutorialCount);

        Play.Click("SpeedX8");
        Assert.Equal(8.0f, Time.timeScale);
        Assert.False(Singleton<UI_Popup>.Instance.IsOpenPopup);
    }

    [Fact]
    public void PayTable_ShowsTheLineCount()
    {
        Play.Start();
        Play.Click("PayTable");
        // The label gives 20 lines, which matches the default bet of 200 at 10 per line.
        Assert.StartsWith("20 lines, ", Play.Label("PayLines"));
        Play.Click("Close");
        Assert.False(Singleton<UI_Popup>.Instance.IsOpenPopup);
    }

    [Fact]
    public void Rank_ShowsLoadingThenNoConnection_SocialButtonsReachTheWrapper()
    {
        Play.Start();
        Play.Click("Rank");
        Assert.Contains("loading ...", ScreenText.Print());
        // After one simulated second the loading ends and a no-connection box shows.
        Engine.Run(1.0f);
        Assert.False(GoKit.GoWaitingNGUI.IsLoading);
        Assert.Contains("box     \"No connection!\"", ScreenText.Print());
        Play.Click("OK");

        foreach (string name in new[] { "Facebook", "Instagram", "Twitter", "Share", "LikeUs" })
        {
            // The log is cleared before each click so Logged sees only that button's log line.
            Debug.Logged.Clear();
            Play.Click(name);
            Assert.True(Play.Logged("EasyADS"), name);
        }

        // With the EasyADS instance destroyed, Rank does not enter the loading state.
        Object.Destroy(EasyADS.Instance);
        Engine.Run(0.1f);
        Play.Click("Rank");
        Assert.False(GoKit.GoWaitingNGUI.IsLoading);
    }

    [Fact]
    public void Home_PaysTheWaitingWin_GoesToMenu_WhichBuildsTheMachineAgain()
    {
        Play.Start();
        Play.Supply(0);
        Play.Spin();
        Slot before = Play.Slot;
        Play.Click("Home");
        Assert.True(Play.RunUntil(() => null != Play.Slot && Play.Slot.IsReadyToSlotMachine));
        // The old Slot compares equal to null, because Home replaced the machine.
        Assert.True(before == null);
        // The waiting 500 is paid on the way out: 1,000,000 minus 200 plus 500 is 1,000,300.
        Assert.Equal(1000000UL - 200 + 500, Play.Save.CurCredits);
        Assert.Equal("1,000,300", Play.Label("Credits"));
        Assert.Equal("menu", Engine.SceneName);
        Assert.NotNull(Singleton<GoScene>.Instance);
    }

    [Fact]
    public void Camera_TakesTheBackground_AndPunchOrShakeEndWhereTheyBegan()
    {
        Play.Start();
        Assert.Equal(new Color(0.1f, 0.05f, 0.2f, 1.0f), Camera.main.backgroundColor);

        PlayCameraCtrl.Instance.DoShakeCamera(0.5f, 1.0f);
        // At 0.2 seconds into the shake the camera is off its rest position, and at 0.7 it is back
        // at (0, 0, -10).
        Engine.Run(0.2f);
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);

        PlayCameraCtrl.Instance.DoPunchCamera(0.5f, 1.0f, 0.2f);
        // The punch also moves the camera at 0.4 seconds and returns it by 0.9.
        Engine.Run(0.4f);
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
    }
}
