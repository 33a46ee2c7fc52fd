using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Base of the game's JSON tables; T is what one table file holds.
/// </summary>
public abstract class JsonTable<T>
{
    /// <summary>
    /// Values that can't be set, such as a count worked out from a list, are left out of the file.
    /// </summary>
    class SettableOnly : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.Ignored |= false == property.Writable;
            return property;
        }
    }

    static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings { ContractResolver = new SettableOnly() };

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
            return JsonConvert.DeserializeObject<T>(text, s_settings);
        }
        catch (JsonException e)
        {
            Debug.LogErrorFormat("Failed Parse Table : {0} - {1}", typeof(T).Name, e.Message);
            return default(T);
        }
    }

    public static void SaveStreamPath(T data, string path)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented, s_settings));
    }
}
