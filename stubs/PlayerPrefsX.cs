// Stand-in for the PlayerPrefsX add-on: int and float arrays stored as one PlayerPrefs value each.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join("|", values));
        return true;
    }

    /// <summary>An empty array when the key is missing.</summary>
    public static int[] GetIntArray(string key)
    {
        return Array.ConvertAll(Split(key), s => int.Parse(s, CultureInfo.InvariantCulture));
    }

    public static bool SetFloatArray(string key, float[] values)
    {
        PlayerPrefs.SetString(key, string.Join("|", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture))));
        return true;
    }

    public static float[] GetFloatArray(string key)
    {
        return Array.ConvertAll(Split(key), s => float.Parse(s, CultureInfo.InvariantCulture));
    }

    static string[] Split(string key)
    {
        string value = PlayerPrefs.GetString(key);
        return value.Length == 0 ? new string[0] : value.Split('|');
    }
}
