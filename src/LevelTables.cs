/*
 * Describes one row of a per-level table that is loaded from JSON as a list. Each row holds the
 * level's experience, reward and allowed bet amounts. The bet property reads the saved bet index
 * from the save slot and clamps it into the bets list. It then writes the clamped index back, so
 * later reads see a valid index.
 */
using System;
using System.Collections.Generic;

public class LevelTables : JsonTable_DataPaths<List<LevelTables>> 
{
    public string pay;
    public int level;
    public ulong exp;
    public int reward;

    public List<ulong> bets;

    [Newtonsoft.Json.JsonIgnore]
    public ulong max_bet { get{ return bets[max]; } }
    [Newtonsoft.Json.JsonIgnore]
    public int max
    { get{
            if (bets.Count == 0)
                return 0;
            return bets.Count - 1;
    } }
    [Newtonsoft.Json.JsonIgnore]
    public ulong bet
    {
        get
        {
            // Example: with two bets and a saved index of 5, the index becomes 1 and bets[1] (2000
            // in the sample file) is returned.
            int betIndex = JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex;

            if (betIndex < 0)
                betIndex = 0;
            else if (betIndex >= bets.Count)
                betIndex = bets.Count - 1;
            JsonTable_SavePath<SaveSlotTable>.Instance.BetIndex = betIndex;

            return bets[betIndex];
        }
    }

    public override void CreateJsonFile(string path)
    {
        LevelTables table = new LevelTables();
        table.pay = "A";
        table.level = 1;
        table.exp = 500;
        table.reward = 100000;
        table.bets = new List<ulong>();
        table.bets.Add(1000);
        table.bets.Add(2000);

        JsonTable<List<LevelTables>>.SaveStreamPath(new List<LevelTables>() { table }, path);
    }
}
