/*
 * Holds the level picked on the level-select screen. SetLevelStats stores its number and name and
 * shows the number and found chests, and PlayLevel loads that level through ButtonControle.
 * chosenLevel starts at 0, which matches no Level button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowLevelStatManager : MonoBehaviour
{
	public Text LevelNum;
	public Image firstChest;
	public Image secondChest;
	string LevelName;
	public int chosenLevel = 0;
	public static ShowLevelStatManager current;

    // Use this for initialization
    void Awake()
    {
		current = this;
    }

	public void SetLevelStats(int level, bool first, bool second, string levelname) {
		chosenLevel = level;
		LevelNum.text = "" + level;
		firstChest.enabled = first;
		secondChest.enabled = second;
		LevelName = levelname;
	}

	public void PlayLevel() {
		// Until a level is selected the name is null and the tap is ignored.
		if (LevelName != null) {
			ButtonControle.current.LoadLevel (LevelName);
		}
	}
}
