/*
 * Runs the in-level pause menu. OpenPause refreshes the spell and gold progress from
 * LevelSuccessHandler, shows the panel, sets Time.timeScale to 0 and pauses level music;
 * ClosePause undoes those steps. Start takes the editor sprites of the music and sound buttons as
 * their "on" images, and the toggle methods flip MusicController settings and swap between those
 * and the crossed sprites. Enabling or disabling this object also turns ButtonControle's fade and
 * black screen on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseActivities : MonoBehaviour
{
	public GameObject pauseGUI;
	public GameObject spellBar;
	public GameObject goldBar;
	public Text spellCount;
	public Text goldCount;
	public GameObject Music;
    public GameObject Sound;
    public Sprite crossedMusic;
    public Sprite crossedSound;
    Sprite MusicIM;
    Sprite SoundIM;
    public static PauseActivities current;

    // Use this for initialization
    void Awake()
	{
        current = this;
    }

    private void Start()
    {
        // These must be read before any swap, because the sprite assigned in the scene is treated
        // as the "on" image.
        MusicIM = Music.GetComponent<Image>().sprite;
        SoundIM = Sound.GetComponent<Image>().sprite;
		if (MusicController.IsMusicOn()) {
			Music.GetComponent<Image>().sprite = MusicIM;
		} else {
			Music.GetComponent<Image>().sprite = crossedMusic;
		}
		if(MusicController.IsSoundOn()) {
			Sound.GetComponent<Image>().sprite = SoundIM;
		} else {
			Sound.GetComponent<Image>().sprite = crossedSound;
		}
	}
    public void ClosePause()
	{
		pauseGUI.SetActive(false);
		Time.timeScale = 1f;
		MusicLevelManager.instance.Resume();
	}
	public void LoadMenu()
	{
		ButtonControle.current.Loadscene("Menu");
	}

	public void OpenPause()
	{
		CheckProgress();
		pauseGUI.SetActive(true);
		Time.timeScale = 0f;
		MusicLevelManager.instance.Pause();
	}
	void CheckProgress()
	{
		// The bar's X scale is the collected fraction, e.g. 3 of 4 gives 0.75.
		spellBar.transform.localScale = new Vector3((float)LevelSuccessHandler.current.GetCurrentSpells() / LevelSuccessHandler.current.allSpells,1,1);
		goldBar.transform.localScale = new Vector3((float)LevelSuccessHandler.current.GetCurrentIngots() / LevelSuccessHandler.current.allIngots,1,1);
		// Shows the counts as text, for example "3/4".
		spellCount.text = LevelSuccessHandler.current.GetCurrentSpells() + "/" + LevelSuccessHandler.current.allSpells;
		goldCount.text = LevelSuccessHandler.current.GetCurrentIngots() + "/" + LevelSuccessHandler.current.allIngots;
	}
	public void ChangeMusicSetup()
    {
        if (MusicController.IsMusicOn())
        {
			MusicController.SetMusicOff();
			// Turning music off stops it, and turning it on plays it, whereas ClosePause resumes
			// it; the sound toggle only changes the setting.
			MusicLevelManager.instance.Stop();
            Music.GetComponent<Image>().sprite = crossedMusic;
        } else
        {
			MusicController.SetMusicOn();
            MusicLevelManager.instance.Play();
            Music.GetComponent<Image>().sprite = MusicIM;
        }
    }
    public void ChangeSoundSetup()
    {
        if (MusicController.IsSoundOn())
        {
			MusicController.SetSoundOff();
            Sound.GetComponent<Image>().sprite = crossedSound;
        } else
        {
			MusicController.SetSoundOn();
            Sound.GetComponent<Image>().sprite = SoundIM;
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
