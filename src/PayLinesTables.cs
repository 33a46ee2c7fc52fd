/*
 * Holds pay-line definitions keyed by integer. Each line is a list of values indexed by column x
 * and read through y, and count is that list's length.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PayLinesTables : JsonTable_DataPaths<Dictionary<int, PayLinesTables>>
{
    public int y(int x)
    {
        // Indices outside 0..count-1 are logged and answered with -1, so callers must treat -1 as
        // no position.
        if (x < 0 || x >= columns.Count)
        {
            Debug.LogErrorFormat("Out of Bound - {0}", x);
            return -1;
        }
        return columns[x];
    }

    public List<int> columns = new List<int>();

    public int count { get { return columns.Count; } } 

    public override void CreateJsonFile(string path)
    {
        var dic = new Dictionary<int, PayLinesTables>();

        var table = new PayLinesTables();
        table.columns.Add(1);
        table.columns.Add(1);
        table.columns.Add(1);
        dic.Add(0, table);


        JsonTable<Dictionary<int, PayLinesTables>>.SaveStreamPath(dic, path);

    }
}
