/*
 * Sets each screen size, then checks the opened scene, the saved aspectratio flag and appversion
 * 2.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Theory]
    [InlineData(2340, 1080, "MenuWide", 1)]
    [InlineData(1280, 720, "Menu", 0)]
    public void FirstSceneOpensTheMenuThatFitsTheScreen(int width, int height, string menu, int wide)
    {
        SetScreen(width, height);

        Assert.Equal(menu, Scene);
        Assert.Equal(wide, PlayerPrefs.GetInt("aspectratio"));
        Assert.Equal(2, SPlayerPrefs.GetInt("appversion", 0));
    }
}
