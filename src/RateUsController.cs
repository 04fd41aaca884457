/*
 * Shows a rating dialog over a black screen and freezes time while it is open. Rate5 opens the
 * store page and closes the dialog. Rate14 shows a thank-you message in the saved language, hides
 * the other texts, and closes after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateUsController : MonoBehaviour
{
	public GameObject rateGUI;
	public GameObject BlackScreen;
	public Text description;
	public Text description1;
	public Text description2;
    public Text descriptionRus;
    public Text description1Rus;
    public static RateUsController current;

    void Awake()
    {
        current = this;
    }
    // Use this for initialization
    void Start()
	{
	}
	public void CloseRate()
	{
		BlackScreen.SetActive(false);
		rateGUI.SetActive(false);
		Time.timeScale = 1f;
	}
	public void OpenRate()
	{
		BlackScreen.SetActive(true);
		rateGUI.SetActive(true);
		Time.timeScale = 0f;
		
	}
	public void Rate5()
    {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.platformgame");
		CloseRate();
    }
	public void Rate14()
    {
		if (PlayerPrefs.GetString("Language").Equals("RUS"))
		{
			descriptionRus.text = "Спасибо за отзыв!";
		}
		else {
			description.text = "Thanks for review!";
		}
		
		description1.enabled = false;
		description2.enabled = false;
		description1Rus.enabled = false;
		StartCoroutine(close());
    }

	IEnumerator close() {
		// Real-time waiting is required because OpenRate set timeScale to 0, and a scaled wait
		// would never finish.
		yield return new WaitForSecondsRealtime(1f);
		CloseRate();
	}
}
