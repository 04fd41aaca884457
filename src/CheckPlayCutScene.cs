using UnityEngine;

/// <summary>
/// The cutscene plays before the first level played, once.
/// </summary>
public static class CheckPlayCutScene
{
    public static bool IsCutscenePlayedBefore()
    {
        return PlayerPrefs.GetInt("CutscenePlayed", 0) == 1;
    }

    public static void PlayCutscene()
    {
        PlayerPrefs.SetInt("CutscenePlayed", 1);
        PlayerPrefs.Save();
        ButtonControle.current.LoadSceneForCutScene("CutScene");
    }
}
