using UnityEngine;

public class ControllsPopup : MonoBehaviour
{
    public GameObject settingsGUI;

    public void OpenSettings()
    {
        settingsGUI.SetActive(true);
    }

    /// <summary>
    /// 0 reverse, 1 arrows, 2 joystick; ControllsController reads it in the level.
    /// </summary>
    public void ChooseControlls(int type)
    {
        PlayerPrefs.SetInt("ControllsType", type);
        PlayerPrefs.Save();
        settingsGUI.SetActive(false);
    }
}
