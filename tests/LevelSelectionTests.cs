/*
 * Checks level selection against progress saved as JSON under the DarkCastle key:
 * LevelDataManager's per-level finish and chest flags, how level buttons open, mark and choose
 * levels from them, and Play's move to power selection. Objects come from the SceneTest helpers,
 * and frames run so that Start and coroutines act before each assert.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : SceneTest
{
    /// <summary>
    /// Separate sprite instances let Assert.Same tell the open, closed and gold images apart.
    /// </summary>
    readonly Sprite open = new Sprite(), closed = new Sprite(), gold = new Sprite();

    [Fact]
    public void ProgressIsKeptPerLevelAndChest()
    {
        var data = Add<LevelDataManager>();
        // A fresh manager should have saved 30 levels, each with two unfound chests.
        var arena = JsonUtility.FromJson<Arena>(PlayerPrefs.GetString("DarkCastle"));
        Assert.Equal(30, arena.levels.Length);
        Assert.All(arena.levels, l => Assert.Equal(new[] { false, false }, l.chest_id));

        data.MarkLevelAsFinished(2);
        data.ChestFound(3, 1);
        data.BuyChest(4);
        Assert.True(data.IsLevelFinishedBefore(2));
        Assert.False(data.IsLevelFinishedBefore(1) || data.IsLevelFinishedBefore(3));
        Assert.True(data.IsChestFound(3, 1));
        Assert.False(data.IsChestFound(3, 0) || data.IsChestFound(2, 1) || data.IsChestFound(4, 1));
        Assert.True(data.IsChestBought(4));
        Assert.False(data.IsChestBought(3) || data.IsChestBought(5));

        // The saved JSON is rewritten under the running manager, so finds must be read back from
        // PlayerPrefs and must still record into a null or empty chest array.
        arena = JsonUtility.FromJson<Arena>(PlayerPrefs.GetString("DarkCastle"));
        arena.levels[5].chest_id = null;
        arena.levels[6].chest_id = new bool[0];
        PlayerPrefs.SetString("DarkCastle", JsonUtility.ToJson(arena));
        Assert.False(data.IsChestFound(6, 1));
        data.ChestFound(6, 1);
        data.ChestFound(7, 0);
        Assert.True(data.IsChestFound(6, 1) && data.IsChestFound(7, 0));
        Assert.False(data.IsChestFound(6, 0) || data.IsChestFound(7, 1));

        Add<LevelDataManager>();
        Assert.True(LevelDataManager.current.IsLevelFinishedBefore(2));
    }

    [Fact]
    public void ButtonsOpenAfterAFinishAndTheFurthestLevelIsChosen()
    {
        // Levels 1 and 2 are finished, so level 3 is the furthest open one; level 3 has a null
        // chest array and level 4 an empty one.
        var arena = new Arena { levels = new LevelStats[30] };
        for (int i = 0; i < 30; i++)
        {
            arena.levels[i] = new LevelStats { chest_id = new bool[2] };
        }
        arena.levels[0] = new LevelStats { IsLevelFinished = true, chest_id = new[] { true, true } };
        arena.levels[1] = new LevelStats { IsLevelFinished = true, chest_id = new[] { true, false } };
        arena.levels[2].chest_id = null;
        arena.levels[3].chest_id = new bool[0];
        PlayerPrefs.SetString("DarkCastle", JsonUtility.ToJson(arena));
        Add<LevelDataManager>();
        var stats = StatManager();
        var levels = new[] { Button(1), Button(2), Button(3), Button(4) };
        Frames(30);

        // Level 1, with both chests found, shows its stamp; level 2, missing its second chest,
        // does not.
        Assert.True(levels[0].Stamp.activeSelf);
        Assert.False(levels[1].Stamp.activeSelf);
        Assert.Equal(3, stats.chosenLevel);
        Assert.Equal("3", stats.LevelNum.text);
        Assert.False(stats.firstChest.enabled || stats.secondChest.enabled);
        Assert.Same(gold, Image(levels[2]).sprite);
        Assert.True(levels[2].transform.localScale.x > 1.15f);
        Assert.Same(open, Image(levels[1]).sprite);
        Assert.Equal(1f, levels[1].transform.localScale.x);

        // Level 4 follows an unfinished level, so it stays closed until SetOpenImage.
        Assert.Same(closed, Image(levels[3]).sprite);
        Assert.False(levels[3].GetComponent<Button>().enabled || levels[3].myText.enabled);
        levels[3].SetOpenImage();
        Assert.Same(open, Image(levels[3]).sprite);

        // Choosing level 2 moves the highlight: level 3 loses the gold sprite and shrinks back.
        levels[1].ClickOnLevel();
        Frames(30);
        Assert.Equal("2", stats.LevelNum.text);
        Assert.True(stats.firstChest.enabled);
        Assert.False(stats.secondChest.enabled);
        Assert.Same(open, Image(levels[2]).sprite);
        Assert.True(levels[2].transform.localScale.x < 1.05f);

        // IsDebug is static, so finally resets it for the other tests; with it on, level 5 opens
        // even though level 4 is unfinished.
        Level.IsDebug = true;
        try
        {
            var debug = Button(5);
            Frames();
            Assert.True(debug.GetComponent<Button>().enabled && debug.myText.enabled);
            Assert.Same(open, Image(debug).sprite);
        }
        finally
        {
            Level.IsDebug = false;
        }
    }

    [Fact]
    public void PlayOpensPowerSelectionOnceALevelIsChosen()
    {
        SetScreen(2340, 1080);
        Add<LevelDataManager>();
        var buttons = Buttons();
        var stats = StatManager();
        // With no level chosen, Play must not start the fade.
        stats.PlayLevel();
        Assert.False(buttons.anim.gameObject.activeSelf);

        Button(1);
        Frames();
        stats.PlayLevel();
        FadeEnds(buttons);
        Assert.Equal("Level1", PlayerPrefs.GetString("nextLevel"));
        Assert.Equal("SpecialSelectionWide", Scene);
    }

    static ShowLevelStatManager StatManager() => Add<ShowLevelStatManager>(Wire);

    static Image Image(Level level) => level.GetComponent<Image>();

    Level Button(int number)
    {
        // The object starts inactive so that the fields are set before SetActive(true) wakes its
        // components.
        var go = Obj(false);
        go.AddComponent<Image>().sprite = open;
        go.AddComponent<Button>();
        var level = go.AddComponent<Level>();
        level.LevelNumm = number;
        level.levelName = "Level" + number;
        level.closedSprite = closed;
        level.goldSprite = gold;
        level.Stamp = Obj(false);
        level.myText = Add<Text>();
        go.SetActive(true);
        return level;
    }
}
