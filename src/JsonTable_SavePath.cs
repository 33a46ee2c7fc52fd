/*
 * Holds one save object per type T, loaded on first use: Load reads persistentDataPath/T.json or
 * falls back to a new T, and Save writes the instance back to that same path.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The save, kept in persistentDataPath/&lt;T&gt;.json; a missing or unreadable file gives the defaults.
/// </summary>
public class JsonTable_SavePath<T> : JsonTable<T> where T : JsonTable_SavePath<T>, new()
{
    static T s_instance;

    public static T Instance
    {
        get
        {
            if (null == s_instance)
                Load();
            return s_instance;
        }
    }

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
    }

    public static T Load()
    {
        // Cleared first so that a file that fails to parse gives fresh defaults instead of the
        // previous instance.
        s_instance = null;
        if (File.Exists(FilePath))
            s_instance = Parse(File.ReadAllText(FilePath));
        if (null == s_instance)
            s_instance = new T();
        return s_instance;
    }

    public void Save()
    {
        SaveStreamPath((T)this, FilePath);
    }
}
