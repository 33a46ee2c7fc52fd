/*
 * Stage definitions keyed by id, each with an open flag, a level and a name. IsOpenNewGame reports
 * whether any open stage has exactly the given level.
 */
using UnityEngine;
using System.Collections.Generic;


public class StageTable : JsonTable_DataPath<Dictionary<string, StageTable>>
{
    public bool open;
    public int level;
    public string stageName;

    public new static StageTable GetTable(string id)
    {
        if (false == Instance.ContainsKey(id))
        {
            Debug.LogError("Not Contain Key Table : " + id);
            return null;
        }
        return Instance[id];
    }

    public static bool IsOpenNewGame(int level)
    {
        foreach (var item in StageTable.Instance)
        {
            // Matches on equality, so a higher level does not count; level 10 matches a stage at
            // level 10 only if that stage's open is true.
            if (StageTable.Instance[item.Key].level == level
                && StageTable.Instance[item.Key].open)
                return true;
        }
        return false;
    }

    public override void CreateJsonFile(string path)
    {
        var table = new Dictionary<string, StageTable>();

        var item = new StageTable();
        item.level = 10;
        item.stageName = "stage";
        table.Add("ITEM_001", item);

        JsonTable<Dictionary<string, StageTable>>.SaveStreamPath(table, path);
    }
}
