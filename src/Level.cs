/*
 * Each level button on a level-select screen reads its saved stats from LevelDataManager in Start.
 * It locks itself with the closed sprite unless the previous level is finished, and it shows a
 * stamp when both chests are found and the level is done. It selects itself through ClickOnLevel
 * when it is the next level to play, which passes its number, chest flags and name to
 * ShowLevelStatManager. FixedUpdate compares ShowLevelStatManager.chosenLevel with LevelNumm each
 * physics step to grow the chosen button with the gold sprite and ease the others back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	public static bool IsDebug = false;
	bool first = false;
	bool second = false;
	public int LevelNumm;
	public string levelName;
	public Sprite closedSprite;
	public GameObject Stamp;
	public Sprite goldSprite;
	Sprite baseSprite;
	Button myButton;
	Image myImage;
	public Text myText;

	Vector3 oldScale = new Vector3(1.0f,1.0f,1.0f);
	Vector3 newScale = new Vector3 (1.2f,1.2f,1.0f);
	float speed = 4.0f;

    // Use this for initialization
    void Start()
    {
		baseSprite = GetComponent<Image> ().sprite;
		myImage = GetComponent<Image> ();
		myButton = GetComponent<Button> ();
		LevelStats level = LevelDataManager.current.GetLevel (LevelNumm);
		// GetLevel parses a fresh copy on every call, so this padding only affects the local
		// object and is never saved.
		if (level.chest_id == null || level.chest_id.Length < 2) {
			level.chest_id = new bool[2];
			level.chest_id [0] = false;
			level.chest_id [1] = false;
		}
		if (level.chest_id [0]) {
			first = true;
		}
		if (level.chest_id [1]) {
			second = true;
		}
		LevelStats prevLevel = null;
		// Level 1 has no predecessor and is always enabled; its text keeps whatever state the
		// scene gives it.
		if (LevelNumm > 1) {
			prevLevel = LevelDataManager.current.GetLevel (LevelNumm - 1);
		} else {
			myButton.enabled = true;
		}


		if (prevLevel != null ) {
			if (prevLevel.IsLevelFinished) {
				myButton.enabled = true;
				myText.enabled = true;
			} else {
				myButton.enabled = false;
				myText.enabled = false;
				myImage.sprite = closedSprite;
			}
		}
		LevelStats nextLevel = null;
		// Example: with levels 1–4 finished, level 5 sees its predecessor finished and itself and
		// level 6 unfinished, so it selects itself. Level 30 selects itself whenever 29 is
		// finished, even if 30 is finished too.
		if (LevelNumm < 30 && LevelNumm > 1) {
			nextLevel= LevelDataManager.current.GetLevel (LevelNumm + 1);
			if (!nextLevel.IsLevelFinished && prevLevel.IsLevelFinished &&!level.IsLevelFinished) {
				ClickOnLevel ();
			}
		} else if (LevelNumm == 30) {
			if (prevLevel.IsLevelFinished ) {
				ClickOnLevel ();
			}
		} else if(LevelNumm == 1) {
			nextLevel = LevelDataManager.current.GetLevel (LevelNumm + 1);
			if (!nextLevel.IsLevelFinished &&!level.IsLevelFinished) {
				ClickOnLevel ();
			}
		}
		if (first && second && level.IsLevelFinished) {
			Stamp.SetActive (true);
		}
		// Debug mode runs after every check and unlocks the button whatever the saved progress
		// says.
		if (IsDebug) {
			myButton.enabled = true;
			myText.enabled = true;

			myImage.sprite = baseSprite;
		}
    }
	public void ClickOnLevel() {
		ShowLevelStatManager.current.SetLevelStats (LevelNumm,first,second, levelName);
	
}

	public void SetOpenImage() {
		myImage.sprite = baseSprite;
	}

	/// <summary>
	/// Each step the Lerp covers speed × deltaTime of the remaining gap, so the scale eases toward
	/// 1.2 or back to 1.0. Locked buttons have their text disabled, so they skip the reset and keep
	/// the closed sprite.
	/// </summary>
	void FixedUpdate () {
		if (ShowLevelStatManager.current.chosenLevel == LevelNumm) {
			GetComponent<Image> ().sprite = goldSprite;
			transform.localScale = Vector3.Lerp(transform.localScale, newScale , speed  * Time.deltaTime);
		} else if (myText.enabled) {
			GetComponent<Image> ().sprite = baseSprite;
			transform.localScale = Vector3.Lerp(transform.localScale, oldScale, speed  * Time.deltaTime);
		}
	}
		

}
