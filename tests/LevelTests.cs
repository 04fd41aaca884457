/*
 * Builds one level scene in the constructor and checks pausing, the revive screen with its spell
 * and video payments, the ad manager, the three special powers, the player's run and the pickup
 * sounds. The constructor leaves the player with one life out of three hearts, ten spells, a
 * revive price of 4 and a checkpoint centred at (5, 2), and every test starts from that state.
 * ReviveScreen opens the revive panel on this state, and AssertRevived checks what a successful
 * revive must produce from it. Scene changes and video endings are driven through the SceneTest
 * helpers Frames, FadeEnds and VideoEnds.
 */
using System;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A level scene: pause, revive, ads, the special powers, the player and the pickup sounds.
/// </summary>
public class LevelTests : SceneTest
{
    readonly Player player;
    readonly ButtonControle buttons;
    readonly LevelController level;
    readonly AudioSource music;
    readonly ReviveContoller revive;
    /// <summary>
    /// Listed in RenewBrokenPlatform's platforms and created inactive; AssertRevived expects it
    /// active again, so a revive must renew it.
    /// </summary>
    readonly GameObject platform;

    public LevelTests()
    {
        music = Music();
        platform = Obj(false);
        // The hero stays inactive until its Player, the ButtonControle's sprite renderer and its
        // collider are all added, and is activated only then, so none of its components runs
        // before the others exist.
        var hero = Obj(false);
        player = hero.AddComponent<Player>();
        buttons = Buttons(player, hero.AddComponent<SpriteRenderer>());
        hero.AddComponent<BoxCollider2D>();
        hero.SetActive(true);
        Add<HeroStats>(h => h.Health = 3);
        // Checkpoint collider 1 by 2, centred at (5, 2); AssertRevived expects the revived player
        // at (5, 1.5).
        var checkpoint = Add<BoxCollider2D>(c => c.size = new Vector2(1f, 2f));
        checkpoint.transform.position = new Vector3(5f, 2f, 0f);
        level = Add<LevelController>(l =>
        {
            l.Player = hero;
            // Only the first of three hearts is shown, matching one life; a revive or the
            // restore-health power must show all three and set lives to 3.
            l.hearts = new[] { Obj(), Obj(false), Obj(false) };
            l.lifes = new SecureInt(1);
            l.lastCheckpoint = checkpoint.gameObject;
        });
        Add<RenewBrokenPlatform>(r => r.platforms = new[] { platform });
        // Three of four spells and one of two ingots collected; the pause screen shows these as
        // bars scaled 0.75 and 0.5 and as "3/4" and "1/2".
        Add<LevelSuccessHandler>(s => { s.allSpells = 4; s.currentSpells = 3; s.allIngots = 2; s.currentIngots = 1; });
        Add<AdsManager>();
        // Ten spells to start: a spell revive at price 4 leaves 6, and a video revive leaves 10.
        Preferences.AddSpell(10);
        // Added inactive; ReviveScreen activates it before calling OpenRevive.
        revive = Add<ReviveContoller>(r =>
        {
            r.price = 4;
            // Wire fills the remaining references; the spell option is moved to x 2 so that its
            // position differs from the video option's and tests can tell from the cursor's
            // position which payment is selected.
            Wire(r);
            r.spell.AddComponent<Image>();
            r.vid.AddComponent<Image>();
            r.spell.transform.position = new Vector3(2f, 0f, 0f);
        }, active: false);
        // One frame passes so that the start-up code of every added component has run before a
        // test acts.
        Frames();
    }

    static AudioSource Music()
    {
        var go = Obj(false);
        var source = go.AddComponent<AudioSource>();
        go.AddComponent<MusicLevelManager>();
        go.SetActive(true);
        return source;
    }

    /// <summary>
    /// The pause panel is the component's own object, created inactive; the music and sound buttons
    /// get sprites so that the switches have something to swap with the crossed sprites.
    /// </summary>
    static PauseActivities Pause() => Add<PauseActivities>(p =>
    {
        p.pauseGUI = p.gameObject;
        Wire(p);
        p.Music.AddComponent<Image>().sprite = new Sprite();
        p.Sound.AddComponent<Image>().sprite = new Sprite();
    }, active: false);

    void ReviveScreen()
    {
        revive.gameObject.SetActive(true);
        revive.OpenRevive();
    }

    /// <summary>
    /// State every successful revive must produce: three lives, all hearts, the platform and player
    /// active, the player at the checkpoint and not running, the revive panel closed, one revive
    /// counted and time running again.
    /// </summary>
    void AssertRevived()
    {
        Assert.Equal(3, (int)level.lifes);
        Assert.True(Array.TrueForAll(level.hearts, h => h.activeSelf) && platform.activeSelf && player.gameObject.activeSelf);
        Assert.Equal(new Vector3(5f, 1.5f, 0f), player.transform.position);
        Assert.False(player.isStarted || player.clicked || revive.ReviveGUI.activeSelf);
        Assert.Equal(1, level.RevivesNum);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseShowsTheCollectedShareAndFreezesTime()
    {
        var pause = Pause();
        pause.OpenPause();
        Assert.True(pause.pauseGUI.activeSelf && buttons.blackScreen.activeSelf);
        // Opening the pause stops the game clock and the level music; closing restores both.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(music.isPlaying);
        // 0.75 is 3 collected of 4 spells and 0.5 is 1 of 2 ingots.
        Assert.Equal(0.75f, pause.spellBar.transform.localScale.x);
        Assert.Equal(0.5f, pause.goldBar.transform.localScale.x);
        Assert.Equal("3/4", pause.spellCount.text);
        Assert.Equal("1/2", pause.goldCount.text);

        pause.ClosePause();
        Assert.False(pause.pauseGUI.activeSelf || buttons.blackScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreKeptForTheNextScene()
    {
        var pause = Pause();
        pause.OpenPause();
        Frames();
        pause.ChangeMusicSetup();
        pause.ChangeSoundSetup();
        Assert.Same(pause.crossedMusic, pause.Music.GetComponent<Image>().sprite);
        Assert.Same(pause.crossedSound, pause.Sound.GetComponent<Image>().sprite);
        pause.ClosePause();
        // Closing the pause does not restart music that was switched off.
        Assert.False(music.isPlaying);
        pause.LoadMenu();
        FadeEnds(buttons);
        Assert.StartsWith("Menu", Scene);

        // Objects built anew after the scene change must read the saved switches: the music stays
        // silent, the sound stays off and the music button shows the crossed sprite until it is
        // pressed again.
        Buttons();
        var nextMusic = Music();
        pause = Pause();
        pause.OpenPause();
        Frames();
        Assert.False(nextMusic.isPlaying || MusicController.IsSoundOn());
        Assert.Same(pause.crossedMusic, pause.Music.GetComponent<Image>().sprite);
        pause.ChangeMusicSetup();
        Assert.True(nextMusic.isPlaying);
        Assert.NotSame(pause.crossedMusic, pause.Music.GetComponent<Image>().sprite);
    }

    [Fact]
    public void GoingToTheBackgroundOpensThePauseUnlessAScreenIsUp()
    {
        // Pauser built with a pause, the shared revive controller, an inactive finish screen and a
        // shop panel that is shown.
        var pauser = Add<Pauser>(p =>
        {
            p.pas = Pause();
            p.rev = revive;
            p.finish = Add<FinishGUIController>(active: false);
            Wire(p);
            p.shop.shopGUI = Obj();
        });
        // Returning from the background (false) changes nothing.
        pauser.gameObject.SendMessage("OnApplicationPause", false);
        Assert.True(pauser.shop.shopGUI.activeSelf);
        Assert.False(pauser.pas.pauseGUI.activeSelf);

        // Going to the background hides the shop and the watch-ad button and opens the pause.
        pauser.gameObject.SendMessage("OnApplicationPause", true);
        Assert.False(pauser.shop.shopGUI.activeSelf || pauser.watchAd.gameObject.activeSelf);
        Assert.True(pauser.pas.pauseGUI.activeSelf);

        pauser.pas.ClosePause();
        pauser.shop.shopGUI.SetActive(true);
        // With the finish screen up, and then with the revive screen up, going to the background
        // neither opens the pause nor hides the shop.
        pauser.finish.gameObject.SetActive(true);
        pauser.gameObject.SendMessage("OnApplicationPause", true);
        pauser.finish.gameObject.SetActive(false);
        revive.gameObject.SetActive(true);
        pauser.gameObject.SendMessage("OnApplicationPause", true);
        Assert.True(pauser.shop.shopGUI.activeSelf);
        Assert.False(pauser.pas.pauseGUI.activeSelf);
    }

    [Fact]
    public void ReviveOffersTheVideoOnlineAndSpellsOfflineWhenAffordable()
    {
        // Online, the cursor starts on the video option and the game clock stops.
        ReviveScreen();
        Assert.Equal(revive.video.transform.position, revive.Cursor.transform.position);
        Assert.True(revive.Cursor.activeSelf && revive.ReviveGUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // Offline, the cursor moves to the spell option and the video label's red channel drops to
        // 0.5.
        Application.internetReachability = NetworkReachability.NotReachable;
        revive.OpenRevive();
        Assert.Equal(revive.spell.transform.position, revive.Cursor.transform.position);
        Assert.Equal(0.5f, revive.vidText.color.r);

        // 10 - 7 leaves 3 spells, below the price of 4, so no option is selected and paying spends
        // nothing and counts no revive.
        Preferences.AddSpell(-7);
        revive.OpenRevive();
        Assert.False(revive.Cursor.activeSelf);
        revive.Pay();
        Assert.Equal(3, Preferences.GetSpells());
        Assert.Equal(0, level.RevivesNum);
    }

    [Fact]
    public void WithNoVideoLoadedTheFirstReviveHasNothingChosenToPay()
    {
        Appodeal.loaded = 0;
        ReviveScreen();
        revive.Pay();
        Frames();
        // No video was asked for, so none is loaded again.
        Assert.Equal(0, Appodeal.loaded);
    }

    [Fact]
    public void PayingWithSpellsRevivesOnTheLastCheckpoint()
    {
        // The player is moved away, marked running and hidden, so AssertRevived can see each of
        // these undone.
        player.transform.position = new Vector3(9f, -4f, 0f);
        player.clicked = player.isStarted = true;
        player.gameObject.SetActive(false);
        ReviveScreen();
        // Choice 1 pays with spells: 10 - 4 leaves 6.
        revive.ChooseType(1);
        revive.Pay();
        Assert.Equal(6, Preferences.GetSpells());
        AssertRevived();
        Assert.True(revive.blackStartScreen.activeSelf);
    }

    [Fact]
    public void PayingWithTheVideoRevivesWhenWatchedAndGoesToTheMenuWhenClosedEarly()
    {
        ReviveScreen();
        revive.Pay();
        // A video watched to the end revives without spending spells, so 10 remain.
        VideoEnds();
        Assert.Equal(10, Preferences.GetSpells());
        AssertRevived();

        // A video closed early sends the game to the menu and leaves the revive count at 1.
        Appodeal.closesEarly = true;
        revive.OpenRevive();
        revive.Pay();
        VideoEnds();
        FadeEnds(buttons);
        Assert.StartsWith("Menu", Scene);
        Assert.Equal(1, level.RevivesNum);
    }

    [Fact]
    public void WithoutACheckpointTheSceneReloads()
    {
        // With no checkpoint the panel stays closed, and paying reloads the current scene, which
        // destroys the level controller, so Unity's object check reads it as false.
        level.lastCheckpoint = null;
        ReviveScreen();
        Assert.False(revive.ReviveGUI.activeSelf);
        revive.ChooseType(1);
        revive.Pay();
        Assert.Equal("Test", Scene);
        Assert.False(level);
    }

    [Fact]
    public void WithAdsRemovedTheReviveIsFreeAndAtOnce()
    {
        // The flag set through PlayerPrefs still shows the panel; only after SPlayerPrefs is set
        // does the next OpenRevive revive at once without spending spells.
        PlayerPrefs.SetInt("IsAdsRemoved", 1);
        ReviveScreen();
        Assert.True(revive.ReviveGUI.activeSelf);

        SPlayerPrefs.SetInt("IsAdsRemoved", 1);
        revive.OpenRevive();
        Assert.Equal(10, Preferences.GetSpells());
        AssertRevived();
    }

    [Fact]
    public void AdsKeepOneManagerAndLoadAgainAfterShowing()
    {
        var first = AdsManager.current;
        // A second AdsManager removes its own component but keeps its object, and current stays on
        // the first manager.
        var second = Add<AdsManager>();
        Assert.False(second);
        Assert.True(second.gameObject);
        Assert.Same(first, AdsManager.current);
        Assert.True(first.isAdsLoaded() && first.isAdsIntLoaded());

        // Showing each ad clears its loaded flag, and one frame later both are loaded again.
        first.ShowAds();
        first.ShowInterstitialAds();
        Assert.False(first.isAdsLoaded() || first.isAdsIntLoaded());
        Frames();
        Assert.True(first.isAdsLoaded() && first.isAdsIntLoaded());
    }

    /// <summary>
    /// Saves the bought power index, builds the power bar and checks that after one frame only the
    /// button at that index is shown.
    /// </summary>
    SpecialPower Powers(int bought)
    {
        Preferences.SetSpecialPower(bought);
        var powers = Add<SpecialPower>(s => s.powerButtons = new[] { Obj(), Obj(), Obj() });
        Frames();
        Assert.Equal(new[] { bought == 0, bought == 1, bought == 2 }, Array.ConvertAll(powers.powerButtons, b => b.activeSelf));
        return powers;
    }

    [Fact]
    public void RestoreHealthAndBreakEnemyWorkOnce()
    {
        var powers = Powers(2);
        // Restore-health from one life brings back three lives and all hearts, and its button
        // hides so it works only once.
        buttons.EnableRestoreHealth();
        Assert.Equal(3, (int)level.lifes);
        Assert.True(Array.TrueForAll(level.hearts, h => h.activeSelf));
        Assert.False(powers.powerButtons[2].activeSelf);

        powers = Powers(1);
        // An object tagged Enemy is hidden by break-enemy, while the untagged level controller
        // stays active.
        var enemy = Obj();
        enemy.tag = "Enemy";
        buttons.EnableBreakEnemy();
        Assert.False(enemy.activeSelf || powers.powerButtons[1].activeSelf);
        Assert.True(level.gameObject.activeSelf);
    }

    [Fact]
    public void InvulnerabilityHoldsForItsSeconds()
    {
        var powers = Powers(0);
        // With 0.1 seconds set, invulnerability is still on after three frames and off five frames
        // later.
        powers.invulnerableSeconds = 0.1f;
        buttons.EnableInvulnerability();
        Assert.False(powers.powerButtons[0].activeSelf);
        Frames(3);
        Assert.True(powers.isInvulnerable);
        Frames(5);
        Assert.False(powers.isInvulnerable);
    }

    [Fact]
    public void ATapStartsTheRunAndEachReverseTurnsIt()
    {
        // Reversing before the first tap only flips the sprite; the player stays at x 0.
        buttons.RevertPlayer();
        Frames(5);
        Assert.True(buttons.sr.flipX);
        Assert.Equal(0f, player.transform.position.x);

        // After the tap the player runs right; a second reverse unflips the sprite and turns the
        // player back left.
        buttons.GlobalClick();
        Frames(5);
        float right = player.transform.position.x;
        Assert.True(right > 0f);

        buttons.RevertPlayer();
        Frames(5);
        Assert.False(buttons.sr.flipX);
        Assert.True(player.transform.position.x < right);
    }

    [Fact]
    public void EachPickupPlaysItsOwnClipWhileSoundIsOn()
    {
        var go = Obj(false);
        var source = go.AddComponent<AudioSource>();
        var sounds = go.AddComponent<AllCollectableMusicParticles>();
        go.SetActive(true);
        Frames();
        // Before Wire the clips are unset, so nothing starts playing.
        sounds.PlayBombSound();
        Assert.False(source.isPlaying);

        Wire(sounds);
        // Each play method must load its own clip into the shared AudioSource.
        var plays = new (Action play, AudioClip clip)[]
        {
            (sounds.PlaySpellParticle, sounds.spellSound),
            (sounds.PlayGoldParticle, sounds.goldSound),
            (sounds.PlayPowerParticle, sounds.powerSound),
            (sounds.PlayHeartParticle, sounds.heartSound),
            (sounds.PlayChainSound, sounds.chainSound),
            (sounds.PlayBombSound, sounds.bombSound),
        };
        foreach (var (play, clip) in plays)
        {
            play();
            Assert.Same(clip, source.clip);
        }
        Assert.True(source.isPlaying);

        source.Stop();
        // With sound switched off, a pickup plays nothing.
        MusicController.SetSoundOff();
        sounds.PlayBombSound();
        Assert.False(source.isPlaying);
    }
}
