/*
 * Chooses between normal and wide variants of the menu, level selection and special selection
 * scenes from the screen shape, then opens the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AspectRatioSetter : MonoBehaviour
{
    const float RATIO_9_16 = 0.56f;
    /// <summary>
    /// Static, so the choice made here lasts across later scene loads; before any Awake it is false
    /// and the wide scenes load.
    /// </summary>
    static bool ratioB = false;

    void Awake()
    {
        var width = Screen.width;
        var height = Screen.height;

        float aspectRatio = (float)height / width;

        // Height over width below 0.56 counts as wide: a 2340 wide by 1080 high screen gives 0.46,
        // so MenuWide, while 1080 by 1920 gives 1.78, so Menu.
        if (aspectRatio < RATIO_9_16)
        {
            PlayerPrefs.SetInt("aspectratio", 1);
            PlayerPrefs.Save();
            ratioB = false;
        }
        else
        {
            PlayerPrefs.SetInt("aspectratio", 0);
            PlayerPrefs.Save();
            ratioB = true;
        }

            SPlayerPrefs.SetInt("appversion", 2);
            SPlayerPrefs.Save();

        LoadMenu();
    }

    public static void LoadMenu()
    {
        if (ratioB)
        {
            SceneManager.LoadScene("Menu");
        }
        else
        {
            SceneManager.LoadScene("MenuWide");
        }
    }

    public static void LoadLevelSelection()
    {
        if (ratioB)
        {
            SceneManager.LoadScene("LevelSelection1");
        }
        else
        {
            SceneManager.LoadScene("LevelSelectionWide");
        }
    }

    public static void LoadSpecialPower()
    {
        if (ratioB)
        {
            SceneManager.LoadScene("SpecialSelection");
        }
        else
        {
            SceneManager.LoadScene("SpecialSelectionWide");
        }
    }
}
