using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Base of the game's JSON tables; T is what one table file holds.
/// </summary>
public abstract class JsonTable<T>
{
    /// <summary>
    /// Text that does not parse logs an error and gives null.
    /// </summary>
    public static T Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogErrorFormat("Empty Table : {0}", typeof(T).Name);
            return default(T);
        }

        try
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
        catch (JsonException e)
        {
            Debug.LogErrorFormat("Failed Parse Table : {0} - {1}", typeof(T).Name, e.Message);
            return default(T);
        }
    }

    public static void SaveStreamPath(T data, string path)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
    }
}
