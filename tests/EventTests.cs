/*
 * Plays whole rounds through Play to check the special-symbol events. Each test starts a fresh
 * game with fixed seeds. Play.Supply sets the tutorial count to 1 and picks a supplied-table
 * entry, so the next round's result comes from that entry. The tests then run simulated frames and
 * check reel states, frames, sounds, popups, save counters and the window that Play.Window reads
 * top row first.
 */
using System;
using System.Collections.Generic;
using Gokit;
using UnityEngine;
using Xunit;

public class EventTests
{
    [Fact]
    public void TwoScatters_LaterReelsWaitWithLightFrameAndSound()
    {
        Play.Start();
        bool light = false;
        // Collects reel 2's light frame state before every frame until all reels stop, so a frame
        // shown at any moment of the spin sets light.
        Action seeLight = () => light |= UI_SlotFrame.BOX(2).m_goLightFrame.activeSelf;
        Play.Supply(2);
        float plain = Play.StopTime(seeLight);
        Assert.False(light);
        // The sounds of the first round are taken and dropped, so only the second round's list is
        // searched below.
        AudioController.TakePlayed();

        // Scatters on reels 0 and 1: reels 2 to 4 spin WAIT_COUNT more symbols.
        Play.Supply(5);
        // The extra symbols make the reels stop over half a simulated second later than the
        // baseline round.
        Assert.True(Play.StopTime(seeLight) > plain + 0.5f);
        Assert.True(light);
        Assert.Contains("reel_more_spin", AudioController.TakePlayed());
        Assert.False(UI_SlotFrame.BOX(4).m_goLightFrame.activeSelf);
    }

    [Fact]
    public void ThreeScatters_StartFreeSpins_WithoutBet_AndShowTheirSum()
    {
        Play.Start();
        Play.Supply(4);
        // Click is used rather than Play.Spin, because the wait is for free spin mode, not for the
        // round's end.
        Play.Click("Spin");
        EventFreeSpinMode freeSpin = Play.Slot.eventFreeSpinMode;
        Assert.True(Play.RunUntil(() => freeSpin.IsFreeSpinMode));
        // The first of the five free spins has begun.
        Assert.Equal("4", Play.Label("FreeSpinCount"));
        Assert.Equal(1, Play.Save.TotalFreeSpinModeCount);
        Assert.Equal(UI_Button_Spin.Button_State.free, Singleton<UI_Button_Spin>.Instance.GetState);
        ulong credits = Play.Save.CurCredits;

        // The free spins run one after another; the next one is a supplied win of 500.
        Play.Supply(0);
        Assert.True(Play.RunUntil(() => Singleton<UI_Popup>.Instance.CurPopupState == UI_Popup.PopupState.freespinWin, 60.0f));
        // The spin that hit the scatters plus five free spins gives 6.
        Assert.Equal(6UL, Play.Save.TotalSpinCount);
        // Free spins take no bet, and their summed win waits in TotalWin instead of the credits.
        Assert.Equal(credits, Play.Save.CurCredits);
        // Entry 0 pays 500 at the default line bet of 10.
        Assert.True(Popup_Win_FreeSpin.s_total_win >= 500);
        Assert.Equal(Popup_Win_FreeSpin.s_total_win, Singleton<UI_DoubleUpMode>.Instance.TotalWin);

        Play.Click("Close");
        Assert.True(Play.RunUntil(() => false == Play.Slot.IsPlayingSlotMachine));
        Assert.False(freeSpin.IsFreeSpinMode);
        Play.Click("CashOut");
        Engine.Run(2.0f);
        Assert.Equal(credits + Popup_Win_FreeSpin.s_total_win, Play.Save.CurCredits);
    }

    [Fact]
    public void ThreeBonusSymbols_AskForTheBonusScene()
    {
        Play.Start();
        Play.Supply(6);
        Play.Spin();
        // Entry 6 has three bonus symbols, so the bonus scene is only logged and the scene stays
        // menu.
        Assert.True(Play.Logged("scene bonus_01 has no code here"));
        Assert.Equal("menu", Engine.SceneName);
    }

    [Fact]
    public void SkillSymbol_TurnsItsColumnIntoWilds_BeforeLinesArePaid()
    {
        Play.Start();
        Play.Supply(7);
        Play.Spin();

        string[,] window = Play.Window();
        for (int y = 0; y < 3; ++y)
            Assert.Equal("symbol_wild_small", window[y, 1]);
        Assert.True(Singleton<UI_DoubleUpMode>.Instance.TotalWin > 0);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void FreezingSymbol_HoldsItsReelThroughTheNextSpin()
    {
        Play.Start();
        Play.Supply(8);
        Play.Spin();
        Reel reel = Slot.Reel.GetReel(2);
        Assert.Equal(Reel.ReelState.Freezing, reel.CurState);
        Assert.True(UI_SlotFrame.BOX(2).m_goFreezFrame.activeSelf);

        // The list is copied so that the checks after later spins compare with the symbols as they
        // are now.
        var held = new List<Symbol>(Slot.ResultSymbolList(2));
        Play.Spin();
        Assert.Equal(held, Slot.ResultSymbolList(2));
        Assert.Equal(Reel.ReelState.Stop, reel.CurState);
        Assert.False(UI_SlotFrame.BOX(2).m_goFreezFrame.activeSelf);

        Play.Spin();
        // The hold lasts one spin, so the spin after it brings new symbols to reel 2.
        Assert.NotEqual(held, Slot.ResultSymbolList(2));
    }

    [Fact]
    public void TutorialCountRunsOut_ResultComesFromSuppliedTable_AndCountIsRolledAgain()
    {
        Play.Start();
        Play.Save.RemainTutorialCount = 2;
        Slot.g_iCurSuppliedKey = 2;
        // At count 2 the supplied table is not used yet, so the key stays 2 and the count drops to
        // 1.
        Play.Spin();
        Assert.Equal(2, Slot.g_iCurSuppliedKey);
        Assert.Equal(1, Play.Save.RemainTutorialCount);

        Play.Spin();
        // At count 1 entry 2 is used, as this window shows; then the key moves on to 3 and the
        // count is rolled again.
        Assert.Equal(new[,] { { "symbol_02", "symbol_05", "symbol_08", "symbol_04", "symbol_03" },
                              { "symbol_07", "symbol_07", "symbol_03", "symbol_07", "symbol_07" },
                              { "symbol_00", "symbol_03", "symbol_06", "symbol_09", "symbol_01" } }, Play.Window());
        Assert.Equal(3, Slot.g_iCurSuppliedKey);
        Assert.InRange(Play.Save.RemainTutorialCount, 20, 30);

        Play.Supply(8);
        Play.Spin();
        // After entry 8 the key comes back to 0 rather than going to 9.
        Assert.Equal(0, Slot.g_iCurSuppliedKey);
    }

    [Fact]
    public void GameModes_FromTheSettings_RunTheirRounds()
    {
        Play.Start();
        Assert.Equal(SlotDefine.GameMode.normal, SlotDefine.Instance.m_gameMode);
        Assert.Equal(5, SlotDefine.Instance.FREESPIN_COUNT);

        foreach (SlotDefine.GameMode mode in new[] { SlotDefine.GameMode.TetrisMode, SlotDefine.GameMode.CopySymbol, SlotDefine.GameMode.ExpendWild })
        {
            SlotDefine.Instance.m_gameMode = mode;
            ulong spins = Play.Save.TotalSpinCount;
            Play.Spin();
            Assert.Equal(spins + 1, Play.Save.TotalSpinCount);
            Assert.Equal(15, Play.Window().Length);
            Assert.DoesNotContain(Debug.Logged, e => e.type == LogType.Exception);
        }
    }
}
