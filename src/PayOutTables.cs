/*
 * Holds payout tables keyed by string, each with a pays list and two frequency lists, one for
 * normal play and one for free spins. The frequency getters fall back to 0 past the end of their
 * lists, while GetPays indexes pays directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PayOutTables : JsonTable_DataPaths<Dictionary<string , PayOutTables>>
{
    [HideInInspector] public string table_id = string.Empty;

    public List<int> pays = new List<int>();
    public List<int> frequncy_normal = new List<int>();
    public List<int> frequncy_freespin = new List<int>();

    public string descript = string.Empty;

    public int GetPays(int i)
    {
        return pays[i];
    }

    public int GetFrequncy_Normal(int x)
    {
        // Indices at or past Count yield 0, so a shorter frequency list behaves as if it were
        // padded with zeros.
        if (x >= frequncy_normal.Count)
            return 0;
        return frequncy_normal[x];
    }
    public int GetFrequncy_FreeSpin(int x)
    {
        if (x >= frequncy_freespin.Count)
            return 0;
        return frequncy_freespin[x];
    }

    public override void CreateJsonFile(string path)
    {
        var dic = new Dictionary<string, PayOutTables>();

        var table = new PayOutTables();
        table.pays.Add(1);
        table.pays.Add(1);
        table.pays.Add(1);
        table.frequncy_normal.Add(100);
        table.frequncy_freespin.Add(200);
        dic.Add("Q", table);

        JsonTable<Dictionary<string, PayOutTables>>.SaveStreamPath(dic, path);
    }
}
