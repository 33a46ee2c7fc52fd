/*
 * Loads a dictionary that maps message ids to localized text and looks up strings by id;
 * CreateJsonFile writes a one-entry sample file at the given path.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationTable : JsonTable_DataPath<Dictionary<string, LocalizationTable>>
{
    public string msg = string.Empty;

    public static string Text(string id)
    {
        // Unknown ids return an empty string instead of throwing.
        if(false == Instance.ContainsKey(id))
            return string.Empty;
        return Instance[id].msg;
    }

    public override void CreateJsonFile(string path)
    {
        var table = new Dictionary<string, LocalizationTable>();

        var item = new LocalizationTable();
        item.msg = "Playing50 lines - Good Luck!";
        table.Add("INFO_001", item);
        JsonTable<Dictionary<string, LocalizationTable>>.SaveStreamPath(table, path);
    }
}
