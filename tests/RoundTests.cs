/*
 * Checks the plain round end to end through Play. The bet is taken when a round starts and lines
 * are paid into the double-up pot. The win reaches the credits on the next spin or on CashOut.
 * Other tests cover snapping the reels, spinning without enough credits, auto spin from holding
 * the button, the bet steps and level-up. Credits start at 1,000,000 and the default total bet is
 * 200, which is 20 lines of 10.
 */
using Gokit;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void Spin_TakesBet_CountsSpinAndExp_PaysLines_AndNextSpinCashesTheWin()
    {
        Play.Start();
        Play.Click("BetMax");
        Play.Supply(0);
        Play.Spin();

        // Three symbol_09 on the middle line: 50 times the line bet of 50.
        Assert.Equal(1000000UL - 1000, Play.Save.CurCredits);
        Assert.Equal(1UL, Play.Save.TotalSpinCount);
        Assert.Equal(1UL, Play.Save.CurExp);
        Assert.Equal(2500UL, Singleton<UI_DoubleUpMode>.Instance.TotalWin);
        Assert.Contains("symbol_09(win)", ScreenText.Print());

        Play.Spin();
        // The first win of 2,500 is credited as the second bet of 1,000 is taken, and the second
        // round's own win is not in the credits yet.
        Assert.Equal(1000000UL - 1000 + 2500 - 1000, Play.Save.CurCredits);
        Assert.Equal(2UL, Play.Save.TotalSpinCount);
    }

    [Fact]
    public void CashOutThenQuickSpin_CreditsLabelEndsOnTheSave()
    {
        Play.Start();
        Play.Supply(0);
        Play.Spin();
        Play.Click("CashOut");
        Engine.Run(1.6f);
        Play.Spin();
        Engine.Run(2.0f);
        // The total is two default bets of 200 and entry 0's win of 500, which is 50 times the
        // line bet of 10.
        Assert.Equal(1000000UL - 200 + 500 - 200, Play.Save.CurCredits);
        // The label must end on the saved credits, here 1,000,100 in the #,##0 format.
        Assert.Equal(Play.Save.CurCredits.ToString("#,##0"), Play.Label("Credits"));
    }

    [Fact]
    public void LinePay_WildStandsInAndMultiplies_BrokenRunPaysNothing_WildsAlonePay()
    {
        Play.Start();

        // symbol_09, wild x2, symbol_09, symbol_09: pays[1] = 100, times 2, at the line bet of 10.
        Play.Supply(1);
        Play.Spin();
        Assert.Equal(2000UL, Singleton<UI_DoubleUpMode>.Instance.TotalWin);

        // symbol_07, symbol_07, symbol_03, symbol_07, symbol_07.
        Play.Supply(2);
        Play.Spin();
        // symbol_03 on the third reel breaks the run of symbol_07, so the win is 0.
        Assert.Equal(0UL, Singleton<UI_DoubleUpMode>.Instance.TotalWin);

        // Three wilds x2 before a scatter: the wild's pays[0] = 50 times 8 on the middle line, and
        // six lines where the wilds stand in for the symbol beside them (340 together).
        Play.Supply(3);
        Play.Spin();
        // The three x2 wilds multiply to 8, so 50 times 8 times 10 is 4,000; with 340 times 10,
        // which is 3,400, the total is 7,400.
        Assert.Equal(7400UL, Singleton<UI_DoubleUpMode>.Instance.TotalWin);
    }

    [Fact]
    public void PressDuringSpin_SnapsTheReels()
    {
        Play.Start();
        Play.Supply(2);
        float full = Play.StopTime(() => { });

        Play.Supply(2);
        float begin = Time.time;
        bool snapped = false;
        Assert.True(Play.StopTime(() =>
        {
            if (false == snapped && Time.time - begin >= 0.5f)
            {
                // A second click half a simulated second into the round snaps the reels instead of
                // starting a new round.
                Play.Click("Spin");
                snapped = true;
                Assert.Equal(UI_Button_Spin.Button_State.snap, Singleton<UI_Button_Spin>.Instance.GetState);
            }
        }) < full - 0.5f);
        // Only two rounds are counted, so the snap click did not start a third.
        Assert.Equal(2UL, Play.Save.TotalSpinCount);
        // The middle row of reel 2 still shows entry 2's symbol_03, so snapping keeps the result.
        Assert.Equal("symbol_03", Play.Window()[1, 2]);
    }

    [Fact]
    public void TooFewCredits_NoSpin_AlarmOpensTheShop()
    {
        Play.Start();
        Play.Save.CurCredits = 100;
        Play.Click("Spin");
        Assert.False(Play.Slot.IsPlayingSlotMachine);
        Assert.Equal(0UL, Play.Save.TotalSpinCount);
        Assert.Equal(UI_Popup.PopupState.Shop_Alarm, Singleton<UI_Popup>.Instance.CurPopupState);

        Play.Click("AlarmShop");
        Assert.Equal(UI_Popup.PopupState.Shop, Singleton<UI_Popup>.Instance.CurPopupState);
    }

    [Fact]
    public void HoldSpin_AutoSpinsUntilPressedAgain()
    {
        Play.Start();
        Assert.Null(Program.Command("press", "Spin"));
        Engine.Run(1.2f);
        Assert.Null(Program.Command("release", "Spin"));
        Assert.True(Play.Slot.IsAutoSpin);
        Assert.Equal(UI_Button_Spin.Button_State.auto, Singleton<UI_Button_Spin>.Instance.GetState);

        Assert.True(Play.RunUntil(() => Play.Save.TotalSpinCount >= 3));
        // A click during auto spin turns it off, and no further spin is counted in the next eight
        // seconds.
        Play.Click("Spin");
        Assert.False(Play.Slot.IsAutoSpin);
        ulong spins = Play.Save.TotalSpinCount;
        Engine.Run(8.0f);
        Assert.Equal(spins, Play.Save.TotalSpinCount);
    }

    [Fact]
    public void BetButtons_StayInTheLevelsBets_LockAtTheEnds_AndWaitForTheRound()
    {
        Play.Start();
        // At the lowest bet BetPrev shows the lock sprite and is disabled.
        Assert.Equal("[BetPrev bot_buton_bet_lock (disabled)]", ButtonText("BetPrev"));

        Play.Click("BetNext");
        Assert.Equal("400", Play.Label("TotalBet"));
        Assert.Equal("[BetPrev bot_buton_bet_prev]", ButtonText("BetPrev"));

        Play.Click("BetMax");
        Assert.Equal("1,000", Play.Label("TotalBet"));
        Assert.Equal("[BetNext bot_buton_bet_lock (disabled)]", ButtonText("BetNext"));
        Assert.Equal("[BetMax bot_buton_bet_max (disabled)]", ButtonText("BetMax"));

        // From the maximum, BetPrev goes straight to 400, so the steps seen here are 200, 400 and
        // 1,000.
        Play.Click("BetPrev");
        Assert.Equal("400", Play.Label("TotalBet"));
        Play.Click("Spin");
        // During a round Program.Command returns a message instead of null for the disabled
        // buttons.
        Assert.Equal("BetPrev is disabled", Program.Command("click", "BetPrev"));
        Assert.Equal("BetNext is disabled", Program.Command("click", "BetNext"));
    }

    static string ButtonText(string name)
    {
        return ScreenText.ButtonText(ScreenText.FindButton(name));
    }

    [Fact]
    public void LevelUp_PaysReward_CarriesExp_ChangesPayTable_AndFromLevel40AsksForALike()
    {
        Play.Start();
        Play.Save.CurLevel = 2;
        Play.Save.CurExp = 9;
        Play.Click("BetMax");
        // At level 2 with 9 exp, one more spin, worth 1 exp as in the first test, reaches level 3.
        Play.Click("Spin");

        Assert.True(Play.RunUntil(() => Singleton<UI_Popup>.Instance.CurPopupState == UI_Popup.PopupState.levelup));
        Assert.Equal("3", Play.Label("NextLevel"));
        Assert.Equal("4,000", Play.Label("NextMaxBet"));
        Assert.Equal("20,000", Play.Label("Reward"));
        ulong credits = Play.Save.CurCredits;
        Assert.True(Play.RunUntil(() => false == Play.Slot.IsPlayingSlotMachine));

        Assert.Equal(3, Play.Save.CurLevel);
        // The exp past the level's need is carried over, not reset to 0.
        Assert.Equal(1UL, Play.Save.CurExp);
        Assert.True(Play.Save.CurCredits >= credits + 20000);
        Assert.Equal("B", Play.Slot.CurPayTableName());

        Play.Save.CurLevel = 39;
        Play.Save.CurExp = 79;
        Play.Click("BetMax");
        Play.Click("Spin");
        Assert.True(Play.RunUntil(() => Singleton<UI_Popup>.Instance.CurPopupState == UI_Popup.PopupState.LikeUs));
        Assert.Equal(40, Play.Save.CurLevel);
        Play.Click("Like");
        Assert.True(Popup_LikeUs.IsCompleteLikeUs());
        Assert.True(Play.Logged("EasyADS"));
    }
}
