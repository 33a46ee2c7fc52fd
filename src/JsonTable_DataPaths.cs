using Newtonsoft.Json;

/// <summary>
/// A table that each object loads from a text of its own (the slot's resources), so one type can
/// hold several tables, such as one per pay table.
/// </summary>
public abstract class JsonTable_DataPaths<T> : JsonTable<T>
{
    [JsonIgnore]
    public T Instance { get; protected set; }

    public T Load(string text)
    {
        Instance = Parse(text);
        return Instance;
    }

    public abstract void CreateJsonFile(string path);
}
