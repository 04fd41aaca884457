/*
 * Switches between paired English and Russian Text components by the Language preference "RUS".
 * Entries pair by index, so textsRus needs at least as many elements as texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class BundleLanguages : MonoBehaviour
{

    public Text[] texts;
    public Text[] textsRus;

    void Start()
    {
        for (int i = 0; i < texts.Length; i++)
        {
            if (PlayerPrefs.GetString("Language").Equals("RUS"))
            {
                textsRus[i].enabled = true;
                texts[i].enabled = false;
            }
            else
            {
                textsRus[i].enabled = false;
                texts[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// Runs on every enable as well, so a language change shows when the object is reactivated.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < texts.Length; i++)
        {
            if (PlayerPrefs.GetString("Language").Equals("RUS"))
            {
                textsRus[i].enabled = true;
                texts[i].enabled = false;
            }
            else
            {
                textsRus[i].enabled = false;
                texts[i].enabled = true;
            }
        }
    }
}
