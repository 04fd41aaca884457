/*
 * Shows one random tip on the loading screen's Text when it starts. The Russian list is used when
 * the saved "Language" preference is "RUS", otherwise the English one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenAdvice : MonoBehaviour
{
	private Text text;
	string[] EN_Advice = {
		"Power helps you win easier",
		"Upgrade powers in menu",
		"What is this chicken doing here?",
		"You can climb the wall up",
		"Use a bomb to restore another one",
		"Find an item description in the menu"
	};
	string[] RUS_Advice = {
		"Способность делает прохождение легче",
		"Улучшай способности в меню",
		"Что эта курица здесь забыла?",
		"Ты можешь забраться по одной стене",
		"Используй бомбу чтоб поднять ещё одну",
		"Описание к предметам можно прочитать в меню"
	};

	// Use this for initialization
	void Start()
	{
		text = GetComponent<Text>();
		SetAdvice();
	}

    public void SetAdvice()
    {
		// The integer Range excludes its maximum, giving 0–5; both arrays must keep the same
		// length and order because the index comes from the English one.
		int ind = Random.Range(0, EN_Advice.Length);
		if (PlayerPrefs.GetString("Language").Equals("RUS")) {
            text.text = RUS_Advice[ind];
		} else {
            text.text = EN_Advice[ind];
		}
    }
}
