using UnityEngine;

/// <summary>
/// PlayerPrefs ints saved beside a check value, so a value edited by hand reads as the default.
/// </summary>
public static class SPlayerPrefs
{
    public static int GetInt(string key, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(key, defaultValue);
        if (PlayerPrefs.GetInt(key + "_check", 0) == Check(key, value))
        {
            return value;
        }
        return defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetInt(key + "_check", Check(key, value));
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    static int Check(string key, int value)
    {
        int hash = value * 7919 + 17;
        foreach (char c in key)
        {
            hash = hash * 31 + c;
        }
        return hash;
    }
}
