/*
 * Handles UI button actions: fading to scenes, flipping the player, and triggering special powers
 * through SpecialPower.current. The level flow runs LoadLevel, which stores nextLevel and opens
 * special selection. SelectPowerAndGo then saves the power and opens LoadingScreen. The stored
 * nextLevel is read later by AsyncSceneLoader or LoadLevelFromLoading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonControle : MonoBehaviour
{
    public Player Player;
    public SpriteRenderer sr;

    public Image black;
    public Animator anim;

    public Image blackForMenu;
    public Animator animForMenu;

    public static ButtonControle current;

    public GameObject blackScreen;

    private void Awake()
    {
        // Each new instance replaces the static reference, so it points at the most recently
        // awoken one.
        current = this;    
    }

    public void Loadscene(string sceneName)
    {
        StartCoroutine(Fading(sceneName));
    }

    public void LoadSceneForCutScene(string sceneName)
    {
        StartCoroutine(Fading(sceneName));        
    }

    public void LoadSceneLoading(string sceneName)
    {
        // Saved before the fade so the loading scene can read which level to open.
        PlayerPrefs.SetString("nextLevel", sceneName);
        PlayerPrefs.Save();
        StartCoroutine(Fading("LoadingScreen"));
    }

    public void LoadLevelFromLoading()
    {
        StartCoroutine(Fading(PlayerPrefs.GetString("nextLevel")));
    }

    public void LoadLevel(string sceneName)
    {
        PlayerPrefs.SetString("nextLevel", sceneName);
        PlayerPrefs.Save();
        StartCoroutine(Fading("SpecialSelection"));
    }

    public void SelectPowerAndGo(int powerNum)
    {
        Preferences.SetSpecialPower(powerNum);
        StartCoroutine(Fading("LoadingScreen"));
    }

    IEnumerator Fading(string sceneName)
    {
        anim.gameObject.SetActive(true);
        anim.SetTrigger("fadeout");

        // The fade animation must drive the black image's alpha to exactly 1, or the scene never
        // loads.
        yield return new WaitUntil(() => black.color.a == 1);
        switch (sceneName)
        {
            // These three names go through AspectRatioSetter so the wide variant loads on wide
            // screens; any other name loads as given.
            case "Menu":
                AspectRatioSetter.LoadMenu();
                break;
            case "LevelSelection1":
                AspectRatioSetter.LoadLevelSelection();
                break;
            case "SpecialSelection":
                AspectRatioSetter.LoadSpecialPower();
                break;
            default:
                SceneManager.LoadScene(sceneName);
                break;
        }
    }

    public void FadingWithoutChangeScene()
    {
        anim.gameObject.SetActive(true);
        // Triggers the menu fade on animForMenu without loading any scene.
        animForMenu.SetTrigger("fadeout");
    }

    public void NotFadingWithoutChangeScene()
    {
        anim.gameObject.SetActive(true);
        animForMenu.SetTrigger("fadein");
    }

    public void RevertPlayer()
    {
        // An unflipped sprite is flipped and the player moves right; a flipped one is unflipped
        // and moves left.
        if (!(sr.flipX))
        {
            sr.flipX = true;
            Player.SetDirectionalInput(new Vector2(1, 0));
        }
        else
        {
            sr.flipX = false;
            Player.SetDirectionalInput(new Vector2(-1, 0));
        }
    }

    public void FadeScene()
    {
        blackScreen.SetActive(true);
    }

    public void SetFadeOff()
    {
        blackScreen.SetActive(false);
    }

    public void GlobalClick()
    {
        Player.clicked = true;
    }

    public void EnableInvulnerability()
    {
        SpecialPower.current.BeInvulnerable();
    }

    public void EnableRestoreHealth()
    {
        SpecialPower.current.RestoreHealth();
    }

    public void EnableBreakEnemy()
    {
        SpecialPower.current.BreakEnemy();
    }
}
