/*
 * Drives the power-up choice screen before a level. Start loads three powers and shows each one's
 * level and price, where price is base price plus level, and it hides Play. ChoosePowerUp stores
 * index 0–2, shows Play and the localized description, and Update eases the chosen panel larger.
 * Play charges the price in spells once, then either shows an ad whose callback has ButtonControle
 * start with the chosen power, or on first run stores the power and plays the cutscene. Without
 * enough spells it opens the watch-ad offer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PowerUpSceneManager : MonoBehaviour
{
	public GameObject WatchAD;
	public ButtonControle but;
	public Text text;
	public Text goldText;
	public RectTransform left;
	public RectTransform center;
	public RectTransform right;
	public Text description;
	public Text invLevel;
	public Text invPrice;
	public Text breakLevel;
	public Text breakPrice;
	public Text healLevel;
	public Text healPrice;
	public GameObject PlayButton;
    /// <summary>
    /// Replaced in Start by the loaded array; indexes 0, 1 and 2 match the left, center and right
    /// panels and the inv, break and heal texts.
    /// </summary>
    PowerUp[] powerUPs = new PowerUp[3];
	/// <summary>
	/// -1 means nothing chosen, so Update leaves the panels alone and Play shows a prompt.
	/// </summary>
	int currentChosenPower = -1;
	/// <summary>
	/// Set once the chosen power is paid for, so a tap while the ad or scene change is pending pays
	/// nothing more.
	/// </summary>
	bool isPaid;

	public static PowerUpSceneManager current;
	Vector3 oldScale = new Vector3(1.8f,1.8f,1.0f);
	Vector3 newScale = new Vector3(1.85f,1.85f,1.0f);
	float speed = 4.0f;
    // Use this for initialization
    void Awake()
    {
		current = this;
	}

	public void MakePlayAvailable() {
		PlayButton.SetActive(true);
	}
	void Start()
	{
		FindObjectOfType<ControllsPopup>().OpenSettings();
		text.text = ""+Preferences.GetSpells();
		goldText.text = ""+Preferences.GetGold();
		// "InfoPowerUp" holds the saved powers; until they are saved, the three starting powers are read
		// from the shipped data.
		string json = PlayerPrefs.GetString ("InfoPowerUp", Resources.Load<TextAsset>("InfoPowerUp").text);
		PowerUpCollection powers = JsonUtility.FromJson<PowerUpCollection>(json);
		PlayButton.SetActive (false);
		powerUPs = powers.powerUps;
		invLevel.text = ""+powerUPs [0].level;
		// Example: base price 5 at level 2 shows 7, the same sum Play charges.
		invPrice.text =""+(powerUPs [0].price+powerUPs[0].level);
		breakLevel.text = ""+powerUPs [1].level;
		breakPrice.text = ""+(powerUPs [1].price+powerUPs[1].level);
		healLevel.text = ""+powerUPs [2].level;
		healPrice.text =""+(powerUPs [2].price + powerUPs[2].level);
	}
	/// <summary>
	/// Refreshed every physics step, so spending in Play or rewards granted elsewhere show without
	/// an explicit update.
	/// </summary>
	void FixedUpdate () {
		text.text = ""+Preferences.GetSpells();
		goldText.text = ""+Preferences.GetGold();
	}
	
	public void ChoosePowerUp(int power) {
		currentChosenPower = power;
		MakePlayAvailable();
		if (PlayerPrefs.GetString("Language").Equals("RUS"))
		{
			description.text = powerUPs [currentChosenPower].rusdescription;
		} else {
			description.text = powerUPs [currentChosenPower].description;
		}
		
	}

    private void Update()
    {
        // The chosen panel moves speed × deltaTime of the way toward 1.85 and the others toward
        // 1.8.
        switch (currentChosenPower){
            //Lerp transition is used
            case 0:
			left.transform.localScale = Vector3.Lerp(left.transform.localScale, newScale , speed  * Time.deltaTime);
			center.transform.localScale = Vector3.Lerp(center.transform.localScale, oldScale, speed  * Time.deltaTime);
			right.transform.localScale = Vector3.Lerp(right.transform.localScale, oldScale, speed  * Time.deltaTime);
                break;
            //Lerp transition is used
            case 1:
			center.transform.localScale = Vector3.Lerp(center.transform.localScale, newScale , speed  * Time.deltaTime);
			left.transform.localScale = Vector3.Lerp(left.transform.localScale, oldScale, speed  * Time.deltaTime);
			right.transform.localScale = Vector3.Lerp(right.transform.localScale, oldScale, speed  * Time.deltaTime);
                break;
            //Lerp transition is used
            case 2:
			right.transform.localScale = Vector3.Lerp(right.transform.localScale, newScale , speed  * Time.deltaTime);
			left.transform.localScale = Vector3.Lerp(left.transform.localScale, oldScale, speed  * Time.deltaTime);
			center.transform.localScale = Vector3.Lerp(center.transform.localScale, oldScale, speed  * Time.deltaTime);
                break;
        }
    }

    public void Play()
	{
		if (isPaid) {
			return;
		}
		if (currentChosenPower < 0 || currentChosenPower > 2)
		{
			if (PlayerPrefs.GetString("Language").Equals("RUS"))
			{
				description.text = "выберите одну из способностей";
			}
			else {
				description.text = "YOU MUST BUY ONE OF THE POWER-UPS";
			}
		} else {
			// Example: price 5, level 2 and 7 spells pays 7 and leaves 0.
			if (powerUPs [currentChosenPower].price + powerUPs[currentChosenPower].level <= Preferences.GetSpells ()) {
				Preferences.AddSpell (-(powerUPs [currentChosenPower].price + powerUPs [currentChosenPower].level));
				isPaid = true;
				// isPaid is never cleared, so later taps return early while the ad or cutscene is
				// pending.
				if (CheckPlayCutScene.IsCutscenePlayedBefore ()) {
					StartCoroutine(DoubleSpellsHandler.current.ShowAd(AdsCallback));
				} else {
					Preferences.SetSpecialPower (currentChosenPower);
					CheckPlayCutScene.PlayCutscene ();
				}
			} else if (powerUPs [currentChosenPower].price + powerUPs [currentChosenPower].level >= Preferences.GetSpells ()) {
				WatchAD.SetActive (true);
				WatchAD.GetComponent<WatchAdController> ().InitActivity ();
				if (PlayerPrefs.GetString ("Language").Equals ("RUS")) {
					description.text = "недостаточно эликсиров";
				} else {
					description.text = "YOU don't have ENOUGH SPELLS";
				}
			}
		}
	}

	/// <summary>
	/// Only passed to ShowAd in Play, after payment.
	/// </summary>
	void AdsCallback()
    {
		but.SelectPowerAndGo(currentChosenPower);
	}
}
