/*
 * GetData deserializes each table on first request and returns the same list object afterwards, so
 * changes to that list are seen by every later caller.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Data tables: Resources/Data/&lt;table&gt;, a JSON array of rows, read once and kept.
/// </summary>
public class DataFileManager
{
    private static DataFileManager _Instance;
    public static DataFileManager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new DataFileManager();
            return _Instance;
        }
    }

    /// <summary>
    /// Rows bind public fields as well as properties, match names ignoring case, and read enums
    /// written as their names.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        PropertyNameCaseInsensitive = true,
        Converters = { new JsonStringEnumConverter() },
    };

    private Dictionary<string, object> tables = new Dictionary<string, object>();

    public List<T> GetData<T>(string table)
    {
        object data;
        if (!tables.TryGetValue(table, out data))
        {
            data = JsonSerializer.Deserialize<List<T>>(Resources.Load<TextAsset>("Data/" + table).text, options);
            tables[table] = data;
        }
        // The cache is keyed by table name only, so asking for one table with two different T
        // fails this cast.
        return (List<T>)data;
    }
}
