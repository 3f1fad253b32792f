/*
 * Drives the menu scene through scripted clicks, typing and waits, then reads back what the menu
 * left behind: player prefs, the prefs file, database entries, the loaded scene and the quit
 * request. The waits are split around each delay so every test sees the state both just before and
 * just after it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ANameOfThreeOrMoreCharactersIsStoredOnTheDeviceAndInTheDatabase()
    {
        // The name is cleared first so the two-letter "Al" can be seen to store nothing, while the
        // three-letter "Cat" reaches prefs, the prefs file and the user's database node.
        PlayerPrefs.SetString("DisplayName", string.Empty);
        Run("type NameInput Al");
        Assert.Equal(string.Empty, PlayerPrefs.GetString("DisplayName"));
        Assert.Null(Stored("vipusers"));

        Run("type NameInput Cat");
        Assert.Equal("Cat", PlayerPrefs.GetString("DisplayName"));
        Assert.Contains("\"DisplayName\":\"Cat\"", File.ReadAllText(PrefsFile));
        Assert.Equal("Cat", Stored("vipusers/" + UIdb.FBUSERID + "/DisplayName"));
    }

    [Theory]
    [InlineData("Play")]
    [InlineData("Online")]
    public void NoSceneLoadsWithoutAName(string button)
    {
        PlayerPrefs.SetString("DisplayName", string.Empty);
        // Two seconds is longer than Play's one-second delay, so a load would already have
        // happened; instead the scene stays Menu and the prompt is shown.
        Run("click " + button, "wait 2");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal("Please Enter Your Name", Shown("LoadingText"));
    }

    [Fact]
    public void WithANamePlayShowsLoadingThenLoadsTheGameASecondLater()
    {
        Run("click Play");
        Assert.Equal("Loading...", Shown("LoadingText"));
        // 0.9 and then 0.2 seconds bracket the one-second delay: at 0.9 the scene is still Menu,
        // at 1.1 it is Game.
        Run("wait 0.9");
        Assert.Equal("Menu", Engine.SceneName);
        Run("wait 0.2");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void QuitRaisesDeleteRoomAndQuitsOneAndAHalfSecondsLater()
    {
        Run("click Quit");
        Assert.True(DiceScriptOnline.deleteRoom);
        // 1.4 and then 0.2 seconds bracket the 1.5-second delay before the quit request.
        Run("wait 1.4");
        Assert.False(Engine.QuitRequested);
        Run("wait 0.2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsFlipsItsPanelAndTheStoreLinkIsOpened()
    {
        Run("click Settings");
        Assert.NotNull(GameObject.Find("SettingsText"));
        Run("click Settings");
        Assert.Null(GameObject.Find("SettingsText"));

        // The link's opening is seen only as printed output, so the console is captured and
        // restored in finally even if the click throws.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run("click StoreLink");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", printed.ToString());
    }
}
