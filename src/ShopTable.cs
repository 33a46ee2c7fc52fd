/*
 * Shop items loaded as a dictionary keyed by item id, each with a title, credit value and price
 * string. GetTable logs unknown ids and returns null for them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopTable : JsonTable_DataPath<Dictionary<string, ShopTable>>
{
    public string title;
    public ulong value;
    public string price;

    public new static ShopTable GetTable(string id)
    {
        if (false == Instance.ContainsKey(id))
        {
            Debug.LogError("Not Contain Key Table : " + id);
            return null;
        }
        return Instance[id];
    }

    public override void CreateJsonFile(string path)
    {
        var table = new Dictionary<string, ShopTable>();
 
        var item = new ShopTable();
        item.value = 1000000;
        // The sample entry has an empty price, which Popup_Shop_Content treats as not purchasable.
        item.price = String.Empty;
        table.Add("ITEM_001", item);

        JsonTable<Dictionary<string, ShopTable>>.SaveStreamPath(table, path);
    }
}
