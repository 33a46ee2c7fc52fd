/*
 * xUnit tests drive the slot game through the Engine and Play helpers and check save handling,
 * value limits and table data. The first test starts from an empty save folder. It runs main to
 * the intro, checks the menu's default labels, then spins once and cashes out. It restarts with
 * the save kept to confirm that credits and spin count carried over. The other tests check the
 * limits on the save's credits, bet and daily bonus, plus table parsing and each table's sample
 * JSON round trip.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_ShowsIntroThenSlotMachine_AndNextRunShowsTheSave()
    {
        string path = Path.Combine(Path.GetTempPath(), "slot-tests", "start");
        // Removing leftovers from an earlier run keeps the default labels below from being
        // affected by an old save.
        if (Directory.Exists(path))
            Directory.Delete(path, true);
        // Set before main is created, so the save is read from and written to the temp folder.
        Application.persistentDataPath = path;
        Engine.Reset();
        new GameObject("main").AddComponent<main>();
        Engine.Run(1.0f);
        Assert.Equal("intro", Engine.SceneName);

        Play.Start(keepSave: true);
        Assert.Equal("menu", Engine.SceneName);
        Assert.Equal("1", Play.Label("Level"));
        Assert.Equal("200", Play.Label("TotalBet"));
        Assert.Equal("1,000,000", Play.Label("Credits"));
        Assert.Equal("0", Play.Label("TotalSpins"));
        Assert.Equal("C.1.0", Play.Label("InfoRelease"));
        Assert.Equal(15, Play.Window().Length);

        // After one supplied spin and a cash-out, the restart below must show 300 credits above
        // the starting 1,000,000 and one spin.
        Play.Supply(0);
        Play.Spin();
        Play.Click("CashOut");
        Engine.Run(2.0f);

        Play.Start(keepSave: true);
        Assert.Equal("1,000,300", Play.Label("Credits"));
        Assert.Equal("1", Play.Label("TotalSpins"));
    }

    [Fact]
    public void Save_CreditsAndBetIndex_StayInRange()
    {
        Play.Start();
        SaveSlotTable save = Play.Save;

        save.CurCredits = 100;
        // A debit larger than the balance fails, and so does a debit of zero; both leave the 100
        // credits unchanged.
        Assert.False(save.DecreaseCredits(200));
        Assert.False(save.DecreaseCredits(0));
        Assert.Equal(100UL, save.CurCredits);

        save.CurCredits = SlotDefine.MAX_CREDITS - 10;
        // Adding ulong.MaxValue to MAX_CREDITS - 10 caps at MAX_CREDITS instead of wrapping
        // around.
        save.IncreaseCredits(ulong.MaxValue);
        Assert.Equal(SlotDefine.MAX_CREDITS, save.CurCredits);

        // Index 7 is cut back to 2, which is bet 50, and -3 selects the 10 bet.
        save.BetIndex = 7;
        Assert.Equal(50UL, LevelManager.cur_level_table.bet);
        Assert.Equal(2, save.BetIndex);
        save.BetIndex = -3;
        Assert.Equal(10UL, LevelManager.cur_level_table.bet);

        // The bonus can be claimed once, after which the cooldown reads just under two hours.
        Assert.True(save.DailyBonusGame());
        Assert.False(save.DailyBonusGame());
        Assert.StartsWith("1h:59m:", save.RemainTime_DailyBounsGame());
    }

    [Fact]
    public void Tables_Load_AndWriteTheirSamples()
    {
        Play.Start();
        // Malformed JSON makes Load return null rather than throw.
        Assert.Null(new LevelTables().Load("{ not json"));
        Assert.Equal(5, new LevelTables().Load(Resources.Load<TextAsset>("LevelTable").text).Count);

        Assert.True(StageTable.IsOpenNewGame(5));
        Assert.False(StageTable.IsOpenNewGame(10));
        Assert.Null(StageTable.GetTable("none"));
        Assert.Equal("$0.99", ShopTable.GetTable("ITEM_001").price);
        Assert.Null(ShopTable.GetTable("none"));
        Assert.Equal("Playing 20 lines - Good Luck!", LocalizationTable.Text("INFO_001"));
        Assert.Equal(string.Empty, LocalizationTable.Text("none"));

        // Every table overwrites the same sample.json, and each result is read back before the
        // next table writes to it.
        string path = Path.Combine(Application.persistentDataPath, "sample.json");
        new LevelTables().CreateJsonFile(path);
        Assert.Equal("A", new LevelTables().Load(File.ReadAllText(path))[0].pay);
        new PayLinesTables().CreateJsonFile(path);
        Assert.Equal(3, new PayLinesTables().Load(File.ReadAllText(path))[0].count);
        new PayOutTables().CreateJsonFile(path);
        Assert.Equal(100, new PayOutTables().Load(File.ReadAllText(path))["Q"].GetFrequncy_Normal(0));
        new SuppliedTables().CreateJsonFile(path);
        Assert.Equal(9, new SuppliedTables().Load(File.ReadAllText(path))[0].Supplieds.Count);
        new ShopTable().CreateJsonFile(path);
        Assert.Equal(1000000UL, JsonTable<Dictionary<string, ShopTable>>.Parse(File.ReadAllText(path))["ITEM_001"].value);
        new StageTable().CreateJsonFile(path);
        Assert.Equal(10, JsonTable<Dictionary<string, StageTable>>.Parse(File.ReadAllText(path))["ITEM_001"].level);
        new LocalizationTable().CreateJsonFile(path);
        // The sample's text differs from the loaded resource's text for INFO_001.
        Assert.Equal("Playing50 lines - Good Luck!", JsonTable<Dictionary<string, LocalizationTable>>.Parse(File.ReadAllText(path))["INFO_001"].msg);
    }
}
