using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A table shared by the whole game, read once from StreamingAssets/&lt;row type&gt;.json.
/// </summary>
public abstract class JsonTable_DataPath<T> : JsonTable<T> where T : class, new()
{
    static T s_instance;

    public static T Instance
    {
        get
        {
            if (null == s_instance)
                s_instance = Read() ?? new T();
            return s_instance;
        }
    }

    static T Read()
    {
        // The file is named after the row type: Dictionary<string, ShopTable> reads ShopTable.json.
        Type[] args = typeof(T).GetGenericArguments();
        string name = args.Length > 0 ? args[args.Length - 1].Name : typeof(T).Name;
        string path = Path.Combine(Application.streamingAssetsPath, name + ".json");
        if (false == File.Exists(path))
        {
            Debug.LogErrorFormat("Not Found Table : {0}", path);
            return null;
        }
        return Parse(File.ReadAllText(path));
    }

    public abstract void CreateJsonFile(string path);
}
