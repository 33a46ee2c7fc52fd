/*
 * Holds lists of integers keyed by int. Supplieds returns the stored list itself, so changes a
 * caller makes to it alter the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuppliedTables : JsonTable_DataPaths<Dictionary<int, SuppliedTables>>
{
    public List<int> suppileds = new List<int>();

    public List<int> Supplieds
    {
        get
        {
            return suppileds;
        }
    }

    public override void CreateJsonFile(string path)
    {
        var dic = new Dictionary<int, SuppliedTables>();

        // The sample table holds three 1s, three 2s and three 3s under key 0.
        var table = new SuppliedTables();
        table.suppileds.Add(1);
        table.suppileds.Add(1);
        table.suppileds.Add(1);
        table.suppileds.Add(2);
        table.suppileds.Add(2);
        table.suppileds.Add(2);
        table.suppileds.Add(3);
        table.suppileds.Add(3);
        table.suppileds.Add(3);
        dic.Add(0, table);

        JsonTable<Dictionary<int, SuppliedTables>>.SaveStreamPath(dic, path);
    }
}
