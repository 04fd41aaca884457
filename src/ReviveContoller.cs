/*
 * Offers a revive after death, paid for by a rewarded ad (type 0) or by spending spells (type 1).
 * OpenRevive preselects the ad when online with one loaded, otherwise preselects spells if
 * affordable, greys out options that cannot be used, and shows the panel with time frozen only
 * when a checkpoint exists. With ads removed it revives at once. Pay carries out the selected
 * type, and Revive restores lives, platforms and the player at the last checkpoint, or reloads the
 * scene when no checkpoint exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveContoller : MonoBehaviour
{
    public GameObject blackStartScreen;
	public GameObject ReviveGUI;
	public GameObject Cursor;
	public GameObject video;
	public GameObject spell;
	public Text priceText;
	/// <summary>
	/// -1 means nothing is selected, and Pay then does nothing.
	/// </summary>
	private int currentChosenType = -1;
	public int price = 0;
	public static ReviveContoller current;
	public GameObject vid;
	public Text vidText;

	// Use this for initialization
	void Awake()
	{
		current = this;
		priceText.text = ""+price;
		// Greys the spell option when the price exceeds the balance; OpenRevive repeats this check
		// because the balance changes during play.
		if (LevelController.current.GetSpells() < price)
		{
            priceText.color = new Color(0.5f,0.5f,0.5f);
			spell.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f);
		} else {
			priceText.color = new Color(1f,1f,1f);
			spell.GetComponent<Image>().color = new Color(1f,1f,1f);
		}
	}
	
	public void OpenRevive()
	{
		Cursor.SetActive(false);
		ChooseType(0);
		// Offline, the selection is cleared and the ad option greyed; spells are then selected if
		// affordable, so with 10 spells and price 5 the cursor moves to spells.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			ChooseType(-1);
			vidText.color = new Color(0.5f,0.5f,0.5f);
			vid.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f);
			if(LevelController.current.GetSpells() >= price){
				ChooseType(1);
			}
		}else{
			vidText.color = new Color(1f,1f,1f);
			vid.GetComponent<Image>().color = new Color(1f,1f,1f);
		}
		if (LevelController.current.GetSpells() < price)
		{
            priceText.color = new Color(0.5f,0.5f,0.5f);
			spell.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f);
		} else {
			priceText.color = new Color(1f,1f,1f);
			spell.GetComponent<Image>().color = new Color(1f,1f,1f);
		}
		
		// With no checkpoint the panel stays hidden and time keeps running.
		if (LevelController.current.lastCheckpoint != null) {
			ReviveGUI.SetActive(true);
			Time.timeScale = 0f;
		}
		// When the stored IsAdsRemoved flag is 1, the player is revived straight away at no
		// charge.
		if (SPlayerPrefs.GetInt("IsAdsRemoved", 0) == 1) {
			CloseRevive();
			Revive();
		}
	}

	public void CloseRevive()
	{
		ReviveGUI.SetActive(false);
		Time.timeScale = 1f;
	}

	public void LoadMenu()
	{
		ButtonControle.current.Loadscene("Menu");
	}
	public void ChooseType(int type)
	{
		switch (type) {
			case 0:
				if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork||Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
					if(AdsManager.current.isAdsLoaded()){
						Cursor.SetActive(true);
						Cursor.transform.position = video.transform.position;
						currentChosenType = type;
					}
				}
				break;
			case 1:
				if(LevelController.current.GetSpells() >= price)
				{
					Cursor.SetActive(true);
					Cursor.transform.position = spell.transform.position;
					currentChosenType = type;
				}
				break;
			default:
				//no money type
				Cursor.SetActive(false);
				currentChosenType = -1;
			break;
		}
	}
	public void Pay() {
		switch(currentChosenType)
		{
			case 0:
					Cursor.SetActive(false);
					currentChosenType = -1;
					AdsManager.current.ShowAds();
					// getReward receives whether the video finished; a skipped or failed video
					// sends the player to the menu.
					StartCoroutine( AdsManager.current.WaitForEndOfVideo(getReward));
					Cursor.transform.position = video.transform.position;
				break;
			case 1:
				Cursor.SetActive(false);
				currentChosenType = -1;
				LevelController.current.AddSpell(-price);
				CloseRevive();
				Revive();
				break;
		}
	}

	void getReward(bool finished) {
		if(finished) {
			CloseRevive();
			Revive();
		} else {
			ButtonControle.current.Loadscene("Menu");
		}
	}

	public void Revive() {
		if (LevelController.current.lastCheckpoint) {
			LevelController.current.lifes = new SecureInt(HeroStats.current.Health);
			LevelController.current.restoreLifes();
			RenewBrokenPlatform.current.RenewPlatforms();
			LevelController.current.Player.SetActive (true);
			LevelController.current.Player.GetComponent<Player>().isStarted = false;
			LevelController.current.Player.GetComponent<Player>().clicked = false;
			// Y is the bottom of the checkpoint collider plus half the player's height. Example:
			// checkpoint center 2 and height 2 give bottom 1; a player of height 1 is placed at
			// 1.5.
			LevelController.current.Player.transform.position = new Vector3 (
				LevelController.current.lastCheckpoint.transform.position.x, 
				(LevelController.current.lastCheckpoint.GetComponent<BoxCollider2D>().bounds.center.y - LevelController.current.lastCheckpoint.GetComponent<BoxCollider2D>().bounds.size.y / 2) + LevelController.current.Player.GetComponent<BoxCollider2D> ().bounds.size.y / 2,
				LevelController.current.Player.transform.position.z);
			LevelController.current.RevivesNum++;
            blackStartScreen.SetActive(true);
        } else {
			// Without a checkpoint the level restarts by reloading the active scene by name.
			UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		}
	}
	void OnEnable()
    {
        ButtonControle.current.FadingWithoutChangeScene();
        ButtonControle.current.blackScreen.SetActive(true);
    }

    void OnDisable()
    {
        ButtonControle.current.NotFadingWithoutChangeScene();
        ButtonControle.current.blackScreen.SetActive(false);
    }
}
