/*
 * Builds the power selection scene through Open and checks its starting values, choosing and
 * paying for a power, the video offered when spells run short, the scene it moves to next and the
 * controls chosen in its popup. Open keeps the popup and the watch-ad controller in fields so that
 * tests can drive them after the scene is built.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerSelectionTests : SceneTest
{
    ControllsPopup popup;
    WatchAdController watch;

    /// <summary>
    /// The power selection scene, one frame after it opened.
    /// </summary>
    PowerUpSceneManager Open()
    {
        // On a fresh install the controls popup is open at start; the watch-ad panel starts
        // hidden.
        popup = Add<ControllsPopup>(Wire);
        Add<AdsManager>();
        Add<DoubleSpellsHandler>();
        watch = Add<WatchAdController>(Wire, active: false);
        var buttons = Buttons();
        var manager = Add<PowerUpSceneManager>(m =>
        {
            m.WatchAD = watch.gameObject;
            m.but = buttons;
            m.PlayButton = Obj();
            // Each card starts at scale 1.8; the chosen card grows past that over the following
            // frames.
            m.left = Card();
            m.center = Card();
            m.right = Card();
            Wire(m);
        });
        Frames();
        return manager;
    }

    static RectTransform Card() => Add<RectTransform>(r => r.localScale = new Vector3(1.8f, 1.8f, 1f));

    [Fact]
    public void OnAFreshInstallTheScreenShowsTheStartingPowers()
    {
        Preferences.AddSpell(9);
        var manager = Open();
        Assert.True(popup.settingsGUI.activeSelf);
        Assert.Equal("9", manager.text.text);
        Assert.Equal("0", manager.goldText.text);
        // Each power starts at level 1, priced 5 for invulnerability, 7 for break-enemy and 4 for
        // restore-health, and the play button stays hidden until a power is chosen.
        Assert.Equal("1", manager.invLevel.text);
        Assert.Equal("5", manager.invPrice.text);
        Assert.Equal("1", manager.breakLevel.text);
        Assert.Equal("7", manager.breakPrice.text);
        Assert.Equal("1", manager.healLevel.text);
        Assert.Equal("4", manager.healPrice.text);
        Assert.False(manager.PlayButton.activeSelf);
    }

    [Fact]
    public void ChoosingShowsTheDescriptionAndGrowsTheCard()
    {
        PlayerPrefs.SetString("Language", "RUS");
        var manager = Open();
        // Power 2 is restore-health; after 30 frames the right card has grown past 1.84 while the
        // left stays at 1.8, and choosing power 0 then grows the left card and shrinks the right
        // back below 1.81.
        manager.ChoosePowerUp(2);
        Assert.Equal("Восстанавливает все жизни", manager.description.text);
        Assert.True(manager.PlayButton.activeSelf);
        Frames(30);
        Assert.True(manager.right.localScale.x > 1.84f);
        Assert.Equal(1.8f, manager.left.localScale.x);

        PlayerPrefs.SetString("Language", "ENG");
        manager.ChoosePowerUp(0);
        Assert.Equal("Nothing can hurt you for five seconds", manager.description.text);
        Frames(30);
        Assert.True(manager.left.localScale.x > 1.84f);
        Assert.True(manager.right.localScale.x < 1.81f);
    }

    [Fact]
    public void PlayWithNothingChosenAsksForAPower()
    {
        Preferences.AddSpell(20);
        var manager = Open();
        // Play with no power chosen shows the prompt, spends nothing and stays in the scene.
        manager.Play();
        Assert.Equal("YOU MUST BUY ONE OF THE POWER-UPS", manager.description.text);
        Assert.Equal(20, Preferences.GetSpells());
        Assert.Equal("Test", Scene);
    }

    [Fact]
    public void PlayWithoutEnoughSpellsOffersSpellsForAVideoWatchedToTheEnd()
    {
        Preferences.AddSpell(1);
        PlayerPrefs.SetString("Language", "RUS");
        var manager = Open();
        // Break-enemy costs 7 but only 1 spell is held, so nothing is charged and the watch-ad
        // panel opens.
        manager.ChoosePowerUp(1);
        manager.Play();
        Assert.Equal(1, Preferences.GetSpells());
        Assert.Equal("недостаточно эликсиров", manager.description.text);
        Assert.True(watch.gameObject.activeSelf && watch.watchButton.activeSelf);

        // A video watched to the end adds the panel's reward to the spells and to the shown count
        // and closes the panel; one closed early adds nothing but closes the panel too.
        watch.WatchAd();
        VideoEnds();
        Assert.Equal(1 + watch.reward, Preferences.GetSpells());
        Assert.Equal("" + (1 + watch.reward), manager.text.text);
        Assert.False(watch.gameObject.activeSelf);

        Appodeal.closesEarly = true;
        manager.ChoosePowerUp(1);
        manager.Play();
        Assert.Equal(1 + watch.reward, Preferences.GetSpells());
        watch.WatchAd();
        VideoEnds();
        Assert.Equal(1 + watch.reward, Preferences.GetSpells());
        Assert.False(watch.gameObject.activeSelf);
    }

    [Fact]
    public void PlayChargesThePowerThenShowsTheCutsceneFirstAndAnAdLater()
    {
        Preferences.AddSpell(20);
        PlayerPrefs.SetString("nextLevel", "Level4");
        var manager = Open();
        // Power 0 costs 5, so 20 leaves 15, and the first play goes to the cutscene; the second
        // play, of power 2 at 4, leaves 11, uses up the interstitial, saves power 2 only one frame
        // later and goes to the loading screen.
        manager.ChoosePowerUp(0);
        manager.Play();
        Assert.Equal(15, Preferences.GetSpells());
        Assert.Equal(0, Preferences.GetSpecialPower());
        FadeEnds(manager.but);
        Assert.Equal("CutScene", Scene);

        manager = Open();
        manager.ChoosePowerUp(2);
        manager.Play();
        Assert.Equal(11, Preferences.GetSpells());
        Assert.False(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
        Assert.Equal(0, Preferences.GetSpecialPower());
        Frames();
        Assert.Equal(2, Preferences.GetSpecialPower());
        FadeEnds(manager.but);
        Assert.Equal("LoadingScreen", Scene);

        // The loading screen then opens the level saved under nextLevel.
        Add<AsyncSceneLoader>(Wire);
        Frames(4);
        Assert.Equal("Level4", Scene);
    }

    [Theory]
    [InlineData(0, true, false, false)]
    [InlineData(1, false, true, false)]
    [InlineData(2, false, false, true)]
    [InlineData(null, false, true, false)]
    public void TheLevelShowsOnlyTheChosenControls(int? type, bool reverse, bool arrows, bool joystick)
    {
        // A null type skips the popup, and the level then shows the two arrows.
        if (type != null)
        {
            Open();
            popup.ChooseControlls(type.Value);
            Assert.False(popup.settingsGUI.activeSelf);
        }
        var go = Obj(false);
        var controls = go.AddComponent<ControllsController>();
        GameObject[] shown = { Obj(), Obj(), Obj(), Obj() };
        // The controller's references are private, so they are set before its object is activated.
        SetField(controls, "reverse", shown[0]);
        SetField(controls, "leftArrow", shown[1]);
        SetField(controls, "rightArrow", shown[2]);
        SetField(controls, "joystick", shown[3]);
        go.SetActive(true);
        Frames();
        Assert.Equal(new[] { reverse, arrows, arrows, joystick }, System.Array.ConvertAll(shown, s => s.activeSelf));
    }
}
