/*
 * Checks scene changes driven by ButtonControle, the loading screen, texts that follow the saved
 * language, the rate-us panel and several small scene components. Each test builds the objects it
 * needs with the SceneTest helpers, sends engine messages such as trigger enters directly with
 * SendMessage, and advances frames so that time-driven behaviour runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Moving between scenes, the loading screen, languages, rate-us and the scene props.
/// </summary>
public class SceneTests : SceneTest
{
    [Fact]
    public void ScenesWithAWideTwinOpenTheOneThatFitsTheScreen()
    {
        // At 2340 by 1080 each scene with a wide version opens that version; LoadLevel also saves
        // the level under nextLevel, which LoadLevelFromLoading then opens. At 720 by 1280 the
        // plain scenes open.
        SetScreen(2340, 1080);
        Assert.Equal("MenuWide", Through(b => b.Loadscene("Menu")));
        Assert.Equal("LevelSelectionWide", Through(b => b.Loadscene("LevelSelection1")));
        Assert.Equal("SpecialSelectionWide", Through(b => b.LoadLevel("Level3")));
        Assert.Equal("Level3", PlayerPrefs.GetString("nextLevel"));
        Assert.Equal("Level3", Through(b => b.LoadLevelFromLoading()));

        SetScreen(720, 1280);
        Assert.Equal("Menu", Through(b => b.Loadscene("Menu")));
        Assert.Equal("LevelSelection1", Through(b => b.Loadscene("LevelSelection1")));
        Assert.Equal("SpecialSelection", Through(b => b.LoadLevel("Level3")));
    }

    [Fact]
    public void SceneChangesOnlyOnceTheFadeIsBlack()
    {
        var buttons = Buttons();
        // The fade animator is shown with the fadeout trigger, but the scene waits: at alpha 0.99
        // ten frames change nothing, and the scene changes only once the black image is fully
        // opaque.
        buttons.LoadSceneForCutScene("CutScene");
        Assert.True(buttons.anim.gameObject.activeSelf);
        Assert.Contains("fadeout", buttons.anim.triggers);

        buttons.black.color = new Color(0f, 0f, 0f, 0.99f);
        Frames(10);
        Assert.Equal("Test", Scene);

        FadeEnds(buttons);
        Assert.Equal("CutScene", Scene);

        buttons = Buttons();
        // FadeScene shows the black screen and SetFadeOff hides it.
        buttons.FadeScene();
        Assert.True(buttons.blackScreen.activeSelf);
        buttons.SetFadeOff();
        Assert.False(buttons.blackScreen.activeSelf);
    }

    [Fact]
    public void LoadingScreenFillsItsBarAndEndsInTheStoredLevel()
    {
        Assert.Equal("LoadingScreen", Through(b => b.LoadSceneLoading("Level3")));
        // The loader fills its bar over frames: after two frames the value lies between 0.1 and
        // 0.9 and the scene is unchanged; after two more the bar is full and the saved level is
        // open.
        var loader = Add<AsyncSceneLoader>(Wire);
        Frames(2);
        Assert.True(loader.SliderLoad.activeSelf);
        Assert.InRange(loader.Slider.value, 0.1f, 0.9f);
        Assert.Equal("LoadingScreen", Scene);

        Frames(2);
        Assert.Equal(1f, loader.Slider.value);
        Assert.Equal("Level3", Scene);
    }

    [Theory]
    [InlineData("RUS", @"^[\p{IsCyrillic} ?!.]+$")]
    [InlineData("ENG", @"^[A-Za-z ?!.]+$")]
    public void LoadingTipIsInTheSavedLanguage(string language, string pattern)
    {
        PlayerPrefs.SetString("Language", language);
        var go = Obj(false);
        var text = go.AddComponent<Text>();
        go.AddComponent<LoadingScreenAdvice>();
        go.SetActive(true);
        Frames();
        Assert.Matches(pattern, text.text);
    }

    [Fact]
    public void LabelsFollowTheLanguageAgainOnEnable()
    {
        PlayerPrefs.SetString("Language", "RUS");
        var en = Add<Text>();
        var ru = Add<Text>();
        var bundle = Add<BundleLanguages>(l => { l.texts = new[] { en }; l.textsRus = new[] { ru }; });
        Frames();
        Assert.True(ru.enabled);
        Assert.False(en.enabled);

        // The language is read again each time the object is enabled, not only at start.
        bundle.gameObject.SetActive(false);
        PlayerPrefs.SetString("Language", "ENG");
        bundle.gameObject.SetActive(true);
        Assert.True(en.enabled);
        Assert.False(ru.enabled);
    }

    [Fact]
    public void BubbleShowsInTheSavedLanguageOnlyWhileThePlayerIsInside()
    {
        var go = Obj(false);
        var sprite = go.AddComponent<SpriteRenderer>();
        var bubble = go.AddComponent<MessageLangController>();
        GameObject ru = Obj(), en = Obj();
        SetField(bubble, "RUS", ru);
        SetField(bubble, "EN", en);
        go.SetActive(true);
        // Until the player enters, the bubble and both language versions stay hidden.
        Frames();
        Assert.False(sprite.enabled || ru.activeSelf || en.activeSelf);

        var enemy = Add<BoxCollider2D>(tag: "Enemy");
        var player = Add<BoxCollider2D>(tag: "Player");
        // Trigger enters and exits from an enemy are ignored; the player's entry shows the bubble
        // with the version for the saved language, and the player's exit hides all of them.
        go.SendMessage("OnTriggerEnter2D", enemy);
        Assert.False(sprite.enabled);

        PlayerPrefs.SetString("Language", "RUS");
        go.SendMessage("OnTriggerEnter2D", player);
        Assert.True(sprite.enabled && ru.activeSelf && !en.activeSelf);
        go.SendMessage("OnTriggerExit2D", enemy);
        Assert.True(sprite.enabled);
        go.SendMessage("OnTriggerExit2D", player);
        Assert.False(sprite.enabled || ru.activeSelf || en.activeSelf);
    }

    [Fact]
    public void RateFiveOpensTheStoreAndLowerRatesThankThenCloseInRealTime()
    {
        var rate = Add<RateUsController>(Wire);
        // Opening stops the game clock; five stars opens a store link containing "details?id=" and
        // closes the panel with the clock running again.
        rate.OpenRate();
        Assert.True(rate.rateGUI.activeSelf && rate.BlackScreen.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        rate.Rate5();
        Assert.Contains("details?id=", Application.openedURL);
        Assert.False(rate.rateGUI.activeSelf || rate.BlackScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        PlayerPrefs.SetString("Language", "RUS");
        rate.OpenRate();
        // A lower rating shows the thanks in the saved language and hides the other texts; the
        // panel still closes between 45 and 55 frames later although the time scale was 0 while it
        // was open.
        rate.Rate14();
        Assert.Equal("Спасибо за отзыв!", rate.descriptionRus.text);
        Assert.Equal("", rate.description.text);
        Assert.False(rate.description1.enabled || rate.description2.enabled || rate.description1Rus.enabled);
        Frames(45);
        Assert.True(rate.rateGUI.activeSelf);
        Frames(10);
        Assert.False(rate.rateGUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpringLetsOnlyThePlayerThroughWhileInside()
    {
        var platform = Add<EdgeCollider2D>();
        var spring = Add<TempSpring>(s => s.PlatformChild = platform.gameObject);
        Frames();
        // An enemy leaves the platform's collider on; the player turns it off on entering and back
        // on when leaving.
        spring.gameObject.SendMessage("OnTriggerEnter2D", Add<BoxCollider2D>(tag: "Enemy"));
        Assert.True(platform.enabled);

        var player = Add<BoxCollider2D>(tag: "Player");
        spring.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.False(platform.enabled);
        spring.gameObject.SendMessage("OnTriggerExit2D", player);
        Assert.True(platform.enabled);
    }

    [Fact]
    public void OverlaysHideThemselves()
    {
        var go = Obj(false);
        var image = go.AddComponent<Image>();
        go.AddComponent<AlphaActiveFalse>();
        go.SetActive(true);
        // The overlay hides itself only once its image alpha reaches 0; at 0.01 it stays shown.
        image.color = new Color(0f, 0f, 0f, 0.01f);
        Frames();
        Assert.True(go.activeSelf);
        image.color = new Color(0f, 0f, 0f, 0f);
        Frames();
        Assert.False(go.activeSelf);

        var overlay = Add<PressToStart>();
        overlay.Close();
        Assert.False(overlay.gameObject.activeSelf);
    }

    [Fact]
    public void CameraAndButtonAnimationsSetTheirTriggers()
    {
        var go = Obj(false);
        var anim = go.AddComponent<Animator>();
        var camera = go.AddComponent<CameraAnimation>();
        go.AddComponent<ArrowsControll>();
        go.AddComponent<LevelJumpButtons>();
        camera.LeftButtons = new[] { Obj() };
        camera.RightButtons = new[] { Obj() };
        go.SetActive(true);
        Frames();

        // Triggers are compared sorted, so call order does not matter: RightScroll sets Drag and
        // Right, LeftScroll adds Left and clears Drag, ShowLeft does not set Drag and ShowRight
        // does.
        camera.RightScroll();
        Assert.Equal(new[] { "Drag", "Right" }, anim.triggers.Order());
        camera.LeftScroll();
        Assert.Equal(new[] { "Left", "Right" }, anim.triggers.Order());
        camera.HideLeft();
        camera.HideRight();
        Assert.False(camera.LeftButtons[0].activeSelf || camera.RightButtons[0].activeSelf);
        camera.ShowLeft();
        Assert.True(camera.LeftButtons[0].activeSelf);
        Assert.DoesNotContain("Drag", anim.triggers);
        camera.ShowRight();
        Assert.True(camera.RightButtons[0].activeSelf);
        Assert.Contains("Drag", anim.triggers);

        // The triggers are cleared so that only the arrow taps and the jump button count.
        anim.triggers.Clear();
        go.GetComponent<ArrowsControll>().TapDown();
        go.GetComponent<ArrowsControll>().TapUp();
        go.GetComponent<LevelJumpButtons>().Play();
        Assert.Equal(new[] { "Down", "Jump", "Up" }, anim.triggers.Order());
    }
}
