// The menus, through the start's scenes and commands.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a new Play on the start screen and drives the menus with Scene.Method commands,
/// waits and direct PlayerPrefs or canvas changes.
/// </summary>
public class MenuTests
{
    [Fact]
    public void FirstRunSeedsDefaultsOnceAndLaterStartsKeepChanges()
    {
        // The first start writes the defaults: 300 coins, unlockLevel 18 and level 1. Sound starts
        // on, with sound1 and soundImage at 0 and the Sound button on texture index 1.
        var play = new Play();
        Assert.Equal(300, PlayerPrefs.GetInt("Total_Coin"));
        Assert.Equal(18, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2500, PlayerPrefs.GetInt("1price"));
        Assert.Equal(1, PlayerPrefs.GetInt("0UnLock"));
        Assert.Equal(10, PlayerPrefs.GetInt("CarUnlock2"));
        Assert.Equal(12345, PlayerPrefs.GetInt("FirstTimeInstall"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound1"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundImage"));
        Assert.Equal(1, PlayerPrefs.GetInt("allSound"));
        Assert.Equal("SoundT[1]", Play.Texture("Sound"));
        Assert.True(Play.Get<AudioSource>("BackGroundSound").isPlaying);

        // A restart must keep values written after the first start rather than seed them again:
        // the 999 coins, music off and the tilt choice.
        PlayerPrefs.SetInt("Total_Coin", 999);
        play.Run("Splace.musicOnOff", "Splace.Tilt_Click");
        play.Restart();
        Assert.Equal(999, PlayerPrefs.GetInt("Total_Coin"));
        Assert.Equal("999", Play.Get<Text>("CoinBox").text);
        Assert.Equal("SoundT[0]", Play.Texture("Sound"));
        Assert.Equal("M_OnoffT[0]", Play.Texture("M_OnOff"));
        Assert.Equal("TiltT[1]", Play.Texture("Tilt_Button"));
        Assert.Equal("SterringT[0]", Play.Texture("Sterring_Button"));
    }

    [Fact]
    public void CoinLabelsShowTheTotalOnEveryMenuScreen()
    {
        var play = new Play();
        PlayerPrefs.SetInt("Total_Coin", 1234);
        // The coin label picks up a direct PlayerPrefs change within 0.02 seconds, and the mode
        // and level screens show the same total.
        play.Run("wait 0.02");
        Assert.Equal("1234", Play.Get<Text>("CoinBox").text);
        play.Run("Splace.play_click");
        Assert.Equal("1234", Play.Get<Text>("CoinBox").text);
        play.Run("ChooseMode.Deluxe_Mode");
        Assert.Equal("1234", Play.Get<Text>("CoinBox").text);
    }

    [Fact]
    public void MusicToggleStopsAndStartsTheMenuMusic()
    {
        var play = new Play();
        // Each toggle flips sound1 and soundImage between 0 and 1, where 1 means off, and flips
        // the Sound texture index the other way.
        play.Run("Splace.musicOnOff");
        Assert.False(Play.Get<AudioSource>("BackGroundSound").isPlaying);
        Assert.Equal("SoundT[0]", Play.Texture("Sound"));
        Assert.Equal("M_OnoffT[0]", Play.Texture("M_OnOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound1"));
        Assert.Equal(1, PlayerPrefs.GetInt("soundImage"));
        play.Run("Splace.musicOnOff");
        Assert.True(Play.Get<AudioSource>("BackGroundSound").isPlaying);
        Assert.Equal("SoundT[1]", Play.Texture("Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound1"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundImage"));
    }

    /// <summary>
    /// The columns are the button method, the stored Controller code (steering 0, arrow 1, tilt 2),
    /// the button object and its texture set.
    /// </summary>
    [Theory]
    [InlineData("Arrow_Click", 1, "Arrow_Button", "ArrowT")]
    [InlineData("Sterring_Click", 0, "Sterring_Button", "SterringT")]
    [InlineData("Tilt_Click", 2, "Tilt_Button", "TiltT")]
    public void ControlChoiceIsShownAndSaved(string tap, int code, string button, string textures)
    {
        var play = new Play();
        play.Run("Splace." + tap);
        Assert.Equal(code, PlayerPrefs.GetInt("Controller"));
        // Only the chosen button takes texture index 1 and the others take 0. Tilt_Click gives
        // TiltT[1], ArrowT[0] and SterringT[0], and the restart keeps the choice.
        foreach (string other in new[] { "Arrow", "Sterring", "Tilt" })
            Assert.Equal(other + "T[" + (other + "T" == textures ? 1 : 0) + "]", Play.Texture(other + "_Button"));
        play.Restart();
        Assert.Equal(textures + "[1]", Play.Texture(button));
    }

    [Fact]
    public void PanelsOpenAndClose()
    {
        var play = new Play();
        // Each row holds the opening method, the closing method and the panel's canvas name.
        string[][] splace =
        {
            new[] { "setting_Click", "Close_Setting", "setting" }, new[] { "Lan_Click", "Close_Lan", "LanguageC" },
            new[] { "fb_Click", "close_FB", "FaceBookC" }, new[] { "Exit_Click", "No_Click", "ExitC" },
            new[] { "FRee_Coin", "Close_Free", "Free_Coin" },
        };
        foreach (string[] p in splace)
        {
            play.Run("Splace." + p[0]);
            // The method name is the assertion message, so a failure names its step.
            Assert.True(Play.On(p[2]), p[0]);
            play.Run("Splace." + p[1]);
            Assert.False(Play.On(p[2]), p[1]);
        }
        // NO_Internet is enabled by hand so its OK button can be checked on both screens.
        Play.Get<Canvas>("NO_Internet").enabled = true;
        play.Run("Splace.Ok_NoINter");
        Assert.False(Play.On("NO_Internet"));

        play.Run("Splace.play_click", "ChooseMode.FRee_Coin");
        Assert.True(Play.On("Free_Coin"));
        play.Run("ChooseMode.Close_Free");
        Assert.False(Play.On("Free_Coin"));
        Play.Get<Canvas>("NO_Internet").enabled = true;
        play.Run("ChooseMode.Ok_NoINter");
        Assert.False(Play.On("NO_Internet"));
    }

    [Fact]
    public void YesExitSavesThePrefsAndEndsTheStart()
    {
        var play = new Play();
        // The steering choice stores Controller=0, and Yes_Exit both ends the run and leaves the
        // saved prefs file holding that value.
        play.Run("Splace.Sterring_Click", "Splace.Yes_Exit");
        Assert.True(play.Reader.Quit);
        Assert.Contains("Controller=0", System.IO.File.ReadAllText(PlayerPrefs.FileName));
    }

    [Fact]
    public void PrivacyPolicyOpensItsAddress()
    {
        var play = new Play();
        // Taking the output first leaves only the click's lines for the check.
        play.Take();
        play.Run("Splace.PrivacyPolicyClick");
        Assert.Contains("Open URL: http://privacy.example/VR_Reality_Games_Privacy_policy.php", play.Take());
    }

    [Fact]
    public void FreeCoinVideoWithoutConnectionOpensTheNoInternetPanel()
    {
        var play = new Play();
        // Without a connection the video closes the free-coin panel and opens NO_Internet. It asks
        // for no ad and leaves the coins and the button as they were.
        play.Run("Splace.FRee_Coin", "Splace.Watch_Video_Click", "wait 0.1");
        Assert.False(Play.On("Free_Coin"));
        Assert.True(Play.On("NO_Internet"));
        Assert.DoesNotContain("rewarded", play.Take());
        Assert.Equal(300, PlayerPrefs.GetInt("Total_Coin"));
        Assert.True(Play.Get<Button>("FreeButton").interactable);
    }

    [Theory]
    [InlineData("Splace")]
    [InlineData("ChooseMode")]
    public void FreeCoinVideoWithConnectionGivesItsCoinsAndLocksTheButtonTenSeconds(string screen)
    {
        var play = new Play();
        if (screen == "ChooseMode") play.Run("Splace.play_click");
        // The connection covers only the three commands inside the using block.
        using (new Connection())
            play.Run(screen + ".FRee_Coin", screen + ".Watch_Video_Click", "wait 0.1");
        Assert.False(Play.On("Free_Coin"));
        Assert.False(Play.On("NO_Internet"));
        Assert.Contains("Ad: rewarded video asked for", play.Take());
        // The video adds 200 to the 300 coins. The button is still locked at 9.6 seconds and free
        // again at 10.2.
        Assert.Equal(500, PlayerPrefs.GetInt("Total_Coin"));
        Assert.Equal("500", Play.Get<Text>("CoinBox").text);
        Assert.False(Play.Get<Button>("FreeButton").interactable);
        play.Run("wait 9.5");
        Assert.False(Play.Get<Button>("FreeButton").interactable);
        play.Run("wait 0.6");
        Assert.True(Play.Get<Button>("FreeButton").interactable);
    }

    [Fact]
    public void BannersHideOnTheMenuAndShowOnModeAndLevelScreens()
    {
        var play = new Play();
        // The banner hides within 0.1 seconds of the start, not during it. The mode and
        // level-choice screens show it, and opening a level hides it again.
        Assert.DoesNotContain("banner hidden", play.Take());
        play.Run("wait 0.1");
        Assert.Contains("Ad: banner hidden", play.Take());
        play.Run("Splace.More_Game");
        Assert.Contains("Ad: more games opened", play.Take());
        play.Run("Splace.play_click");
        Assert.Contains("Ad: banner shown", play.Take());
        play.Run("ChooseMode.Deluxe_Mode");
        Assert.Contains("Ad: banner shown", play.Take());
        play.Run("Chooselevel.LevelClick 1");
        Assert.Contains("Ad: banner hidden", play.Take());
    }

    /// <summary>
    /// Back returns one scene; Kids mode stores Mode 2 and Deluxe stores 1.
    /// </summary>
    [Fact]
    public void ModeScreenStoresTheModeAndGoesBack()
    {
        var play = new Play();
        play.Run("Splace.play_click");
        Assert.Equal("Choose_Mode", Play.Scene);
        play.Run("ChooseMode.Back_Click");
        Assert.Equal("Splace", Play.Scene);
        play.Run("Splace.play_click", "ChooseMode.Kids_Mode");
        Assert.Equal(2, PlayerPrefs.GetInt("Mode"));
        Assert.Equal("Choose_Level", Play.Scene);
        play.Run("Chooselevel.Back_Button");
        Assert.Equal("Choose_Mode", Play.Scene);
        play.Run("ChooseMode.Deluxe_Mode");
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
    }

    [Fact]
    public void LevelScreenShowsLocksAndStarsAndOpensOnlyUnlockedLevels()
    {
        var play = new Play();
        // unlockLevel 3 opens levels 1 to 3, so the zero-based Lock[2] of level 3 is off and
        // Lock[3] of level 4 is on. StarImg takes texture index stars - 1: 3 stars show
        // StarTex[2], 1 star shows StarTex[0], and no stars leave no texture.
        PlayerPrefs.SetInt("unlockLevel", 3);
        PlayerPrefs.SetInt("LevelStar_1", 3);
        PlayerPrefs.SetInt("LevelStar_2", 1);
        play.Run("Splace.play_click", "ChooseMode.Deluxe_Mode");
        Assert.False(Play.Get<RawImage>("Lock[2]").enabled);
        Assert.True(Play.Get<RawImage>("Lock[3]").enabled);
        Assert.Equal("StarTex[2]", Play.Texture("StarImg[0]"));
        Assert.Equal("StarTex[0]", Play.Texture("StarImg[1]"));
        Assert.Null(Play.Get<RawImage>("StarImg[2]").texture);

        // A click on locked level 4 stays on the level screen and leaves Level at 1, while level 3
        // loads and is stored.
        play.Run("Chooselevel.LevelClick 4");
        Assert.Equal("Choose_Level", Play.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        play.Run("Chooselevel.LevelClick 3");
        Assert.Equal("Loading...", Play.Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
    }

    /// <summary>
    /// The columns are the mode, the level and the TargetTime stored for it; Kids mode stores 0.
    /// </summary>
    [Theory]
    [InlineData("Deluxe_Mode", 1, 145)]
    [InlineData("Deluxe_Mode", 2, 280)]
    [InlineData("Kids_Mode", 1, 0)]
    public void LoadingCountsToAHundredThenOpensTheLevel(string mode, int level, int targetTime)
    {
        var play = new Play();
        play.Run("Splace.play_click", "ChooseMode." + mode, "Chooselevel.LevelClick " + level, "wait 1");
        Assert.Equal(targetTime, PlayerPrefs.GetInt("TargetTime"));
        Assert.Equal("Loading...", Play.Scene);
        float fill = Play.Get<Image>("LevelSCR").fillAmount;
        // Halfway through the two seconds of loading the bar is near 0.5. The counter shows fill *
        // 100 with a percent sign, so 0.5 gives 50%.
        Assert.InRange(fill, 0.45f, 0.55f);
        Assert.Equal(fill * 100 + "%", Play.Get<Text>("countertxt").text);
        play.Run("wait 1");
        Assert.Equal("Transport mapNew", Play.Scene);
    }

    /// <summary>
    /// Four bad commands each return false and print one line: an unknown command, an unknown
    /// button, a level click while still on the start screen and an unknown move target. Later
    /// commands still work.
    /// </summary>
    [Fact]
    public void MistakesPrintOneLineAndTheStartGoesOn()
    {
        var play = new Play();
        play.Take();
        Assert.False(play.Reader.Execute("fly away"));
        Assert.False(play.Reader.Execute("Splace.NoSuchButton"));
        Assert.False(play.Reader.Execute("Chooselevel.LevelClick 2"));
        Assert.False(play.Reader.Execute("move Player Nowhere"));
        Assert.Equal(4, play.Take().Trim().Split('\n').Length);
        play.Run("Splace.play_click");
        Assert.Equal("Choose_Mode", Play.Scene);
    }
}
