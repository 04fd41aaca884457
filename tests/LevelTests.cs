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
    readonly SpriteRenderer playerSprite;
    readonly ButtonControle buttons;
    readonly LevelController level;
    readonly AudioSource music;
    readonly ReviveContoller revive;
    readonly GameObject platform = Obj(false);
    readonly GameObject checkpoint;

    public LevelTests()
    {
        var hero = Obj(false);
        player = hero.AddComponent<Player>();
        playerSprite = hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<BoxCollider2D>();
        hero.SetActive(true);
        buttons = Buttons(player, playerSprite);
        Add<HeroStats>(h => h.Health = 3);
        checkpoint = Add<BoxCollider2D>(c =>
        {
            c.size = new Vector2(1f, 2f);
            c.transform.position = new Vector3(5f, 2f, 0f);
        }).gameObject;
        level = Add<LevelController>(l =>
        {
            l.Player = hero;
            l.hearts = new[] { Obj(), Obj(false), Obj(false) };
            l.lifes = new SecureInt(1);
            l.lastCheckpoint = checkpoint;
        });
        Add<RenewBrokenPlatform>(r => r.platforms = new[] { platform });
        Add<LevelSuccessHandler>(s =>
        {
            s.allSpells = 4;
            s.currentSpells = 3;
            s.allIngots = 2;
            s.currentIngots = 1;
        });
        music = Music();
        Add<AdsManager>();
        Preferences.AddSpell(10);
        revive = Add<ReviveContoller>(r =>
        {
            r.price = 4;
            r.blackStartScreen = Obj(false);
            r.ReviveGUI = Obj(false);
            r.Cursor = Obj(false);
            r.video = Obj();
            r.video.transform.position = new Vector3(1f, 0f, 0f);
            r.spell = Add<Image>().gameObject;
            r.spell.transform.position = new Vector3(2f, 0f, 0f);
            r.priceText = Add<Text>();
            r.vid = Add<Image>().gameObject;
            r.vidText = Add<Text>();
        }, active: false);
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

    void ReviveScreen()
    {
        revive.gameObject.SetActive(true);
        revive.OpenRevive();
    }

    void AssertRevived(int revives)
    {
        Assert.Equal(3, (int)level.lifes);
        Assert.True(Array.TrueForAll(level.hearts, h => h.activeSelf));
        Assert.True(platform.activeSelf);
        Assert.Equal(new Vector3(5f, 1.5f, 0f), player.transform.position);
        Assert.False(player.isStarted || player.clicked);
        Assert.Equal(revives, level.RevivesNum);
        Assert.False(revive.ReviveGUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    PauseActivities Pause() => Add<PauseActivities>(p =>
    {
        p.pauseGUI = p.gameObject;
        p.spellBar = Obj();
        p.goldBar = Obj();
        p.spellCount = Add<Text>();
        p.goldCount = Add<Text>();
        p.Music = Add<Image>(i => i.sprite = new Sprite()).gameObject;
        p.Sound = Add<Image>(i => i.sprite = new Sprite()).gameObject;
        p.crossedMusic = new Sprite();
        p.crossedSound = new Sprite();
    }, active: false);

    [Fact]
    public void PauseShowsTheCollectedShareAndFreezesTime()
    {
        var pause = Pause();
        pause.OpenPause();
        Assert.True(pause.pauseGUI.activeSelf && buttons.blackScreen.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(music.isPlaying);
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
        Assert.False(MusicController.IsMusicOn() || MusicController.IsSoundOn());
        Assert.Same(pause.crossedMusic, pause.Music.GetComponent<Image>().sprite);
        Assert.Same(pause.crossedSound, pause.Sound.GetComponent<Image>().sprite);
        pause.ClosePause();
        Assert.False(music.isPlaying);

        pause.LoadMenu();
        FadeEnds(buttons);
        Assert.StartsWith("Menu", Scene);

        Buttons();
        var nextMusic = Music();
        var nextPause = Pause();
        nextPause.OpenPause();
        Frames();
        Assert.False(nextMusic.isPlaying);
        Assert.Same(nextPause.crossedMusic, nextPause.Music.GetComponent<Image>().sprite);
        Assert.Same(nextPause.crossedSound, nextPause.Sound.GetComponent<Image>().sprite);
        nextPause.ChangeMusicSetup();
        Assert.True(MusicController.IsMusicOn() && nextMusic.isPlaying);
        Assert.NotSame(nextPause.crossedMusic, nextPause.Music.GetComponent<Image>().sprite);
    }

    [Fact]
    public void GoingToTheBackgroundOpensThePauseUnlessAScreenIsUp()
    {
        var finish = Add<FinishGUIController>(active: false);
        var shop = Add<ShopActivivities>(s => s.shopGUI = Obj());
        var watch = Add<WatchAdController>();
        var pause = Pause();
        var pauser = Add<Pauser>(p =>
        {
            p.pas = pause;
            p.shop = shop;
            p.finish = finish;
            p.rev = revive;
            p.watchAd = watch;
        });
        pauser.gameObject.SendMessage("OnApplicationPause", false);
        Assert.True(shop.shopGUI.activeSelf && watch.gameObject.activeSelf);
        Assert.False(pause.pauseGUI.activeSelf);

        pauser.gameObject.SendMessage("OnApplicationPause", true);
        Assert.False(shop.shopGUI.activeSelf || watch.gameObject.activeSelf);
        Assert.True(pause.pauseGUI.activeSelf);

        pause.ClosePause();
        shop.shopGUI.SetActive(true);
        finish.gameObject.SetActive(true);
        pauser.gameObject.SendMessage("OnApplicationPause", true);
        finish.gameObject.SetActive(false);
        revive.gameObject.SetActive(true);
        pauser.gameObject.SendMessage("OnApplicationPause", true);
        Assert.True(shop.shopGUI.activeSelf);
        Assert.False(pause.pauseGUI.activeSelf);
    }

    [Fact]
    public void ReviveOffersTheVideoOnlineAndSpellsOfflineWhenAffordable()
    {
        ReviveScreen();
        Assert.True(revive.Cursor.activeSelf);
        Assert.Equal(revive.video.transform.position, revive.Cursor.transform.position);
        Assert.True(revive.ReviveGUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Application.internetReachability = NetworkReachability.NotReachable;
        revive.OpenRevive();
        Assert.Equal(revive.spell.transform.position, revive.Cursor.transform.position);
        Assert.Equal(0.5f, revive.vidText.color.r);

        Preferences.AddSpell(-7);
        revive.OpenRevive();
        Assert.False(revive.Cursor.activeSelf);
        Assert.Equal(0.5f, revive.priceText.color.r);
        revive.Pay();
        Assert.Equal(3, Preferences.GetSpells());
        Assert.Equal(0, level.RevivesNum);
    }

    [Fact]
    public void PayingWithSpellsRevivesOnTheLastCheckpoint()
    {
        player.transform.position = new Vector3(9f, -4f, 0f);
        player.clicked = player.isStarted = true;
        player.gameObject.SetActive(false);
        ReviveScreen();
        revive.ChooseType(1);
        revive.Pay();
        Assert.Equal(6, Preferences.GetSpells());
        AssertRevived(1);
        Assert.True(player.gameObject.activeSelf && revive.blackStartScreen.activeSelf);
        revive.Pay();
        Assert.Equal(6, Preferences.GetSpells());
    }

    [Fact]
    public void PayingWithTheVideoRevivesWhenWatchedAndGoesToTheMenuWhenClosedEarly()
    {
        ReviveScreen();
        revive.Pay();
        Frames();
        Assert.Equal(10, Preferences.GetSpells());
        AssertRevived(1);

        Appodeal.closesEarly = true;
        revive.OpenRevive();
        revive.Pay();
        Frames();
        Assert.Equal(1, level.RevivesNum);
        FadeEnds(buttons);
        Assert.StartsWith("Menu", Scene);
    }

    [Fact]
    public void WithoutACheckpointTheSceneReloads()
    {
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
        PlayerPrefs.SetInt("IsAdsRemoved", 1);
        ReviveScreen();
        Assert.True(revive.ReviveGUI.activeSelf);

        SPlayerPrefs.SetInt("IsAdsRemoved", 1);
        revive.OpenRevive();
        Assert.Equal(10, Preferences.GetSpells());
        AssertRevived(1);
    }

    [Fact]
    public void AdsKeepOneManagerAndLoadAgainAfterShowing()
    {
        var first = AdsManager.current;
        var second = Add<AdsManager>();
        Assert.False(second);
        Assert.True(second.gameObject);
        Assert.Same(first, AdsManager.current);
        Assert.True(first.isAdsLoaded() && first.isAdsIntLoaded());

        bool? watched = null;
        first.ShowAds();
        first.StartCoroutine(first.WaitForEndOfVideo(w => watched = w));
        Assert.False(first.isAdsLoaded());
        Frames();
        Assert.True(watched);
        Assert.True(first.isAdsLoaded());

        Appodeal.closesEarly = true;
        first.ShowAds();
        first.StartCoroutine(first.WaitForEndOfVideo(w => watched = w));
        Frames();
        Assert.False(watched);

        first.ShowInterstitialAds();
        Assert.False(first.isAdsIntLoaded());
        Frames();
        Assert.True(first.isAdsIntLoaded());
    }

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
        buttons.EnableRestoreHealth();
        Assert.Equal(3, (int)level.lifes);
        Assert.True(Array.TrueForAll(level.hearts, h => h.activeSelf));
        Assert.False(powers.powerButtons[2].activeSelf);

        powers = Powers(1);
        var enemies = new[] { Obj(), Obj() };
        Array.ForEach(enemies, e => e.tag = "Enemy");
        var wall = Obj();
        buttons.EnableBreakEnemy();
        Assert.False(enemies[0].activeSelf || enemies[1].activeSelf || powers.powerButtons[1].activeSelf);
        Assert.True(wall.activeSelf);
    }

    [Fact]
    public void InvulnerabilityHoldsForItsSeconds()
    {
        var powers = Powers(0);
        powers.invulnerableSeconds = 0.1f;
        buttons.EnableInvulnerability();
        Assert.True(powers.isInvulnerable);
        Assert.False(powers.powerButtons[0].activeSelf);
        Frames(3);
        Assert.True(powers.isInvulnerable);
        Frames(5);
        Assert.False(powers.isInvulnerable);
    }

    [Fact]
    public void ATapStartsTheRunAndEachReverseTurnsIt()
    {
        buttons.RevertPlayer();
        Frames(5);
        Assert.True(playerSprite.flipX);
        Assert.Equal(0f, player.transform.position.x);

        buttons.GlobalClick();
        Frames(5);
        float right = player.transform.position.x;
        Assert.True(right > 0f);

        buttons.RevertPlayer();
        Frames(5);
        Assert.False(playerSprite.flipX);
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
        var plays = new (Action play, Action<AudioClip> set)[]
        {
            (sounds.PlaySpellParticle, c => sounds.spellSound = c),
            (sounds.PlayGoldParticle, c => sounds.goldSound = c),
            (sounds.PlayPowerParticle, c => sounds.powerSound = c),
            (sounds.PlayHeartParticle, c => sounds.heartSound = c),
            (sounds.PlayChainSound, c => sounds.chainSound = c),
            (sounds.PlayBombSound, c => sounds.bombSound = c),
        };
        foreach (var (play, set) in plays)
        {
            play();
            Assert.False(source.isPlaying);
            var clip = new AudioClip();
            set(clip);
            play();
            Assert.Same(clip, source.clip);
            Assert.True(source.isPlaying);
            source.Stop();
        }

        MusicController.SetSoundOff();
        sounds.PlayBombSound();
        Assert.False(source.isPlaying);
    }
}
