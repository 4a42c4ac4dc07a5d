using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A list of strings kept under one PlayerPrefs key, one entry a line.
/// </summary>
public static class PlayerPrefsArray
{
    public static string[] GetStringArray(string key)
    {
        string values = PlayerPrefs.GetString(key);
        return values == "" ? new string[0] : values.Split('\n');
    }

    public static void Add<T>(string key, T value)
    {
        Set(key, GetStringArray(key).Append(value.ToString()));
    }

    public static void Remove(string key, string value)
    {
        Set(key, GetStringArray(key).Where(v => v != value));
    }

    private static void Set(string key, IEnumerable<string> values)
    {
        PlayerPrefs.SetString(key, string.Join("\n", values));
    }
}
