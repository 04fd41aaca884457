/*
 * Shows a sprite and a language-specific message object only while an object tagged "Player" is
 * inside this trigger. Start hides all three so nothing shows before contact. Leaving the trigger
 * hides them again.
 */
using UnityEngine;

public class MessageLangController : MonoBehaviour
{
	[SerializeField]
	private GameObject RUS;
	[SerializeField]
	private GameObject EN;
	SpriteRenderer sr;

	// Use this for initialization
	void Start()
	{
		sr = GetComponent<SpriteRenderer>();
		sr.enabled = false;
		RUS.SetActive(false);
		EN.SetActive(false);
	}
	void OnTriggerEnter2D(Collider2D other)
    {
		if (other.tag.Equals("Player"))
		{
			sr.enabled = true;
			// The language is read on each entry, so a changed setting shows on the next contact.
			if (PlayerPrefs.GetString("Language").Equals("RUS"))
			{
				RUS.SetActive(true);
				EN.SetActive(false);
			}
			else
			{
				EN.SetActive(true);
				RUS.SetActive(false);
			}
		}
	}
	void OnTriggerExit2D(Collider2D other)
    {
		if (other.tag.Equals("Player"))
		{
			sr.enabled = false;
			EN.SetActive(false);
			RUS.SetActive(false);
		}
	}
}
