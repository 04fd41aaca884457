/*
 * Stores the music and sound flags as PlayerPrefs ints, where only a stored 1 reads as on. Each
 * setter writes through Set.
 */
using UnityEngine;

/// <summary>
/// Music and sound settings, both on until turned off.
/// </summary>
public static class MusicController
{
    public static bool IsMusicOn()
    {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }

    public static bool IsSoundOn()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static void SetMusicOn()
    {
        Set("Music", 1);
    }

    public static void SetMusicOff()
    {
        Set("Music", 0);
    }

    public static void SetSoundOn()
    {
        Set("Sound", 1);
    }

    public static void SetSoundOff()
    {
        Set("Sound", 0);
    }

    /// <summary>
    /// Saving right after each write keeps the choice even if the game stops before any other save.
    /// </summary>
    static void Set(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
