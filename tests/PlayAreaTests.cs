// Damage, health and time bought back, the timer, pause, cameras, gear and horn.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts level 1 in Deluxe mode and hits City twice, with a move to Arrow in between. A Deluxe hit
/// leaves the bar at 0.5 (see the theory below), so two hits take it to 0. The game-over canvas
/// must be showing before the play is returned.
/// </summary>
public class PlayAreaTests
{
    /// <summary>
    /// Fill amount of the level's health bar: 1 is full and 0 is empty.
    /// </summary>
    static float Life { get { return Play.Area.carlife.fillAmount; } }

    static Play GameOver()
    {
        var play = Play.Level(1);
        play.Run("move Player City", "move Player Arrow", "move Player City");
        Assert.True(Play.Get<Canvas>("GameOverC").enabled);
        return play;
    }

    /// <summary>
    /// Each row gives the level, the mode, the object moved, what it is moved into, the bar fill
    /// after that one hit and the sound that must play, or null for none. A Deluxe hit leaves 0.5
    /// and a Kids hit leaves 0.8. On level 2 the trailer does the hitting. A single hit never opens
    /// GameOverC.
    /// </summary>
    [Theory]
    [InlineData(1, "Deluxe_Mode", "Player", "City", 0.5f, null)]
    [InlineData(1, "Kids_Mode", "Player", "City", 0.8f, null)]
    [InlineData(1, "Deluxe_Mode", "Player", "Male", 0.5f, "ManHit")]
    [InlineData(1, "Deluxe_Mode", "Player", "Female", 0.5f, "GirlHit")]
    [InlineData(1, "Kids_Mode", "Player", "AI_Car", 0.8f, null)]
    [InlineData(2, "Deluxe_Mode", "trailer", "City", 0.5f, null)]
    [InlineData(2, "Kids_Mode", "trailer", "Female", 0.8f, "GirlHit")]
    public void HitsCostLifeByModeAndPedestriansCry(int level, string mode, string mover, string target, float life, string sound)
    {
        var play = Play.Level(level, mode);
        play.Run("move " + mover + " " + target);
        // Compared to three decimal places, since fill amounts are floats.
        Assert.Equal(life, Life, 3);
        if (sound != null) Assert.True(Play.Get<AudioSource>(sound).isPlaying);
        Assert.False(Play.Get<Canvas>("GameOverC").enabled);
    }

    [Fact]
    public void LifeAtATenthOrLessEndsTheGameAndStopsTheTimer()
    {
        var play = GameOver();
        Assert.Equal(0, Life, 3);
        // The timer text is captured at game over and must read the same two seconds later, so the
        // clock is stopped.
        string time = Play.Get<Text>("Timer").text;
        play.Run("wait 2");
        Assert.Equal(time, Play.Get<Text>("Timer").text);
        // Without setting Total_Coin, tapping first_health and taking another hit must still leave
        // the bar at exactly 0 with GameOverC showing.
        play.Run("Play_Area.first_health", "move Player Arrow", "move Player City");
        Assert.Equal(0, Life);
        Assert.True(Play.Get<Canvas>("GameOverC").enabled);
    }

    /// <summary>
    /// Rows give the button, the coins held, the bar fill expected and the coins left. For example,
    /// first_health with 300 coins spends 150 and leaves 0.25. second_Health spends all 300 and
    /// leaves 0.5. With 149 or 299 coins, one short of each price, nothing is spent and the bar
    /// stays at 0.
    /// </summary>
    [Theory]
    [InlineData("first_health", 300, 0.25f, 150)]
    [InlineData("second_Health", 300, 0.5f, 0)]
    [InlineData("first_health", 149, 0f, 149)]
    [InlineData("second_Health", 299, 0f, 299)]
    public void HealthIsBoughtWithCoinsOrRefused(string tap, int coins, float life, int left)
    {
        var play = GameOver();
        PlayerPrefs.SetInt("Total_Coin", coins);
        play.Run("Play_Area." + tap);
        Assert.Equal(left, PlayerPrefs.GetInt("Total_Coin"));
        Assert.Equal(life, Life, 3);
        // A purchase shows up only as a change in the coin count, so rows where coins equal left
        // are refusals.
        bool bought = coins != left;
        Assert.Equal(!bought, Play.Get<Canvas>("GameOverC").enabled);
        Assert.Equal(!bought, Play.Get<Canvas>("NoMoreCoin").enabled);
        // The timer text moves during the next 1.1 s only if health was bought. No_Coin_Click
        // closes NoMoreCoin either way.
        string time = Play.Get<Text>("Timer").text;
        play.Run("wait 1.1", "Play_Area.No_Coin_Click");
        Assert.Equal(bought, time != Play.Get<Text>("Timer").text);
        Assert.False(Play.Get<Canvas>("NoMoreCoin").enabled);
    }

    [Fact]
    public void FullHealthNeedsAConnectionThenTheVideoGivesItAll()
    {
        var play = GameOver();
        // Play's constructor points the default proxy at a closed port, so asking for full health
        // opens NO_Internet instead of a video.
        play.Run("Play_Area.full_health");
        Assert.True(Play.Get<Canvas>("NO_Internet").enabled);
        play.Run("Play_Area.Ok_oninter");
        Assert.False(Play.Get<Canvas>("NO_Internet").enabled);
        play.Take();
        // The loopback Connection answers only inside this using block, so the 0.1 s wait runs
        // while it is still listening.
        using (new Connection()) play.Run("Play_Area.full_health", "wait 0.1");
        Assert.Contains("Ad: rewarded video asked for", play.Take());
        // GameOverWatch is disabled right after the video and enabled again within ten seconds.
        // Meanwhile the bar is full and the timer runs.
        Assert.False(Play.Get<Button>("GameOverWatch").interactable);
        Assert.Equal(1, Life);
        Assert.False(Play.Get<Canvas>("GameOverC").enabled);
        string time = Play.Get<Text>("Timer").text;
        play.Run("wait 10");
        Assert.NotEqual(time, Play.Get<Text>("Timer").text);
        Assert.True(Play.Get<Button>("GameOverWatch").interactable);
    }

    /// <summary>
    /// Rows give the button, the coins held and the coins left. First_Time costs 150 and
    /// second_time costs 300. With 299 coins, one short of 300, nothing is spent.
    /// </summary>
    [Theory]
    [InlineData("First_Time", 300, 150)]
    [InlineData("second_time", 300, 0)]
    [InlineData("second_time", 299, 299)]
    public void TimeUpStopsTheGameUntilTimeIsBought(string tap, int coins, int left)
    {
        var play = Play.Level(1);
        RCC_CarControllerV3 engine = Play.Truck.GetComponent<RCC_CarControllerV3>();
        // After 30 s of play, Time_Up opens TimeUpC and stops the truck's engine.
        play.Run("wait 30", "Play_Area.Time_Up");
        Assert.True(Play.Get<Canvas>("TimeUpC").enabled);
        Assert.False(engine.engineRunning);
        // One more second must leave the timer at 00:30, so the clock is stopped while time is up.
        play.Run("wait 1");
        Assert.Equal("00:30", Play.Get<Text>("Timer").text);
        PlayerPrefs.SetInt("Total_Coin", coins);
        play.Run("Play_Area." + tap);
        Assert.Equal(left, PlayerPrefs.GetInt("Total_Coin"));
        bool bought = coins != left;
        Assert.Equal(!bought, Play.Get<Canvas>("TimeUpC").enabled);
        Assert.Equal(!bought, Play.Get<Canvas>("NoMoreCoin").enabled);
        Assert.Equal(bought, engine.engineRunning);
        // A purchase restarts the engine and the timer shows 00:20. A refusal leaves the engine
        // off and the timer at 00:30.
        Assert.Equal(bought ? "00:20" : "00:30", Play.Get<Text>("Timer").text);
    }

    [Fact]
    public void FullTimeAsksForTheVideoThenGivesTheTimeBack()
    {
        // Time_Up is called straight away. Without a connection full_time opens NO_Internet; with
        // the loopback Connection a rewarded video is asked for and TimeWatch is disabled.
        var play = Play.Level(1);
        play.Run("Play_Area.Time_Up", "Play_Area.full_time");
        Assert.True(Play.Get<Canvas>("NO_Internet").enabled);
        play.Take();
        using (new Connection()) play.Run("Play_Area.full_time", "wait 0.1");
        Assert.Contains("Ad: rewarded video asked for", play.Take());
        Assert.False(Play.Get<Button>("TimeWatch").interactable);
        // One second later TimeUpC is closed, the engine runs and TimerB reads 00:01.
        play.Run("wait 1");
        Assert.False(Play.Get<Canvas>("TimeUpC").enabled);
        Assert.True(Play.Truck.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal("00:01", Play.Get<Text>("TimerB").text);
    }

    [Fact]
    public void TimersShowMinutesAndSeconds()
    {
        var play = Play.Level(1);
        // 61.2 s reads 01:01: 61 whole seconds are one minute and one second. The 0.2 s stays
        // below the next second.
        play.Run("wait 61.2");
        Assert.Equal("01:01", Play.Get<Text>("Timer").text);
        Assert.Equal("01:01", Play.Get<Text>("TimerB").text);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeBringsThemBack()
    {
        var play = Play.Level(1);
        // While paused, two seconds pass with the timer still at 00:00.
        play.Run("Play_Area.Puase_Click", "wait 2");
        Assert.True(Play.Get<Canvas>("PuaseC").enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        // `show` prints listener volume and time scale on consecutive lines, so the pause is
        // checked through both the engine values and the printed state.
        Assert.Contains("listener volume 0\ntime scale 0\n", play.Show());
        Assert.Equal("00:00", Play.Get<Text>("Timer").text);
        play.Run("Play_Area.Resume_Click", "wait 1.1");
        Assert.False(Play.Get<Canvas>("PuaseC").enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("listener volume 1\ntime scale 1\n", play.Show());
        Assert.Equal("00:01", Play.Get<Text>("Timer").text);
    }

    [Fact]
    public void HomeOpensTheMenuWithAnInterstitialAndRestartReloadsTheLevel()
    {
        var play = Play.Level(1);
        // Restart goes through the Loading... scene and reaches the level again after 2.1 s.
        play.Run("Play_Area.Restart_Click");
        Assert.Equal("Loading...", Play.Scene);
        play.Run("wait 2.1");
        Assert.Equal("Transport mapNew", Play.Scene);
        play.Take();
        // Home is pressed while paused, so reaching Splace with time scale 1 shows that leaving
        // undoes the pause's time scale of 0.
        play.Run("Play_Area.Puase_Click", "Play_Area.Home_click");
        Assert.Equal("Splace", Play.Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Ad: interstitial shown", play.Take());
    }

    [Fact]
    public void CameraButtonCyclesTheModes()
    {
        var play = Play.Level(1);
        RCC_Camera cam = Play.Lvl.Rcc_Cam;
        // Each Cam_Click moves to the next mode, in the order FPS, TOP, TPS from the mode the
        // level opens with.
        foreach (var mode in new[] { RCC_Camera.CameraMode.FPS, RCC_Camera.CameraMode.TOP, RCC_Camera.CameraMode.TPS })
        {
            play.Run("Play_Area.Cam_Click");
            Assert.Equal(mode, cam.cameraMode);
            Assert.Contains("rcc camera RCCCamera: " + mode, play.Show());
        }
    }

    /// <summary>
    /// Rows give the level, the view button, the index of the angle image that turns green, the
    /// follow distance and height, and whether the truck's own camera is on afterwards. Level 2
    /// uses other numbers, for example a top view at height 8 rather than 12.
    /// </summary>
    [Theory]
    [InlineData(1, "TopViewClick", 0, 0f, 12f, false)]
    [InlineData(1, "DownViewClick", 1, 8f, 4f, false)]
    [InlineData(1, "LeftViewClick", 2, 8f, 4f, false)]
    [InlineData(1, "UpViewClick", 3, 8f, 4f, false)]
    [InlineData(1, "RightViewClick", 4, 8f, 4f, false)]
    [InlineData(2, "TopViewClick", 0, 0f, 8f, true)]
    [InlineData(2, "DownViewClick", 1, 6.3f, 3.2f, false)]
    [InlineData(1, "Child_Cam", 5, 11f, 5f, true)]
    public void ViewButtonsSetTheFollowViewAndLightTheirImage(int level, string view, int image, float distance, float height, bool truckCamera)
    {
        var play = Play.Level(level);
        BRAVELINSmoothCamera follow = Play.Main.GetComponent<BRAVELINSmoothCamera>();
        Camera own = Play.Truck.GetComponentInChildren<Camera>();
        // The truck camera is switched on before every view but Child_Cam. So the other rows show
        // their button turning it off, and Child_Cam shows it turning back on.
        own.enabled = view != "Child_Cam";
        play.Run("BRAVELINSmoothCamera." + view);
        // Only the image at the row's index shows the green sprite; the other five show the black
        // one.
        for (int i = 0; i < 6; i++)
            Assert.Equal((i == image ? "GreenAngleSpr[" : "BlackAngleSpr[") + i + "]", follow.AngleImage[i].texture.name);
        Assert.Equal(truckCamera, own.enabled);
        Assert.Contains("camera TruckCam " + (truckCamera ? "on" : "off"), play.Show());
        Assert.Equal(distance, follow.distance);
        Assert.Equal(height, follow.height);
        Vector3 gap = follow.transform.position - Play.Truck.transform.position;
        // The camera's distance from the truck, with y left out, must match the follow distance to
        // two places. For the top view that distance is 0, so the camera is straight above the
        // truck.
        Assert.Equal(distance, new Vector2(gap.x, gap.z).Magnitude(), 2);
    }

    [Fact]
    public void GearButtonSwitchesReverseAndForwardAndTheHornSounds()
    {
        var play = Play.Level(1);
        RCC_CarControllerV3 car = Play.Truck.GetComponent<RCC_CarControllerV3>();
        RectTransform button = (RectTransform)Play.Area.GearButton.transform;
        // Gear_Click switches between gear -1 and gear 0. Each switch swaps the GearBack texture
        // and moves the button's pivot y between 1.28 and -0.2.
        play.Run("Play_Area.Gear_Click");
        Assert.Equal(-1, car.currentGear);
        Assert.Equal("GearBT[0]", Play.Texture("GearBack"));
        Assert.Equal(1.28f, button.pivot.y);
        play.Run("Play_Area.Gear_Click");
        Assert.Equal(0, car.currentGear);
        Assert.Equal("GearBT[1]", Play.Texture("GearBack"));
        Assert.Equal(-0.2f, button.pivot.y);
        play.Run("Play_Area.Horn_Click");
        Assert.True(Play.Get<AudioSource>("Horn").isPlaying);
        play.Run("Play_Area.Stop_Horn");
        Assert.False(Play.Get<AudioSource>("Horn").isPlaying);
    }
}

static class VectorMath
{
    /// <summary>
    /// Length of a 2D vector as the square root of x² + y². For example, (3, 4) gives 5.
    /// </summary>
    public static float Magnitude(this Vector2 v) { return (float)System.Math.Sqrt(v.x * v.x + v.y * v.y); }
}
