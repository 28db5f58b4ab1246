// A level's setup, checkpoints, parking, loading the bikes and the delivery.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens a level through Play.Level or a new Play, drives it with Run commands and waits,
/// and then checks the scene objects, PlayerPrefs and printed output.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Gives the signed angle from expected to the yaw, in [-180, 180): 359.95 against 0 gives
    /// -0.05, and 270 against -90 gives 0. The inner % can be negative in C#, so adding 540 keeps
    /// the value positive and shifts it by 180.
    /// </summary>
    static float Yaw(Transform t, float expected) { return ((t.eulerAngles.y - expected) % 360 + 540) % 360 - 180; }

    /// <summary>
    /// The columns are the level, the index of the chosen truck, its start x, its start yaw, the
    /// bike count and the count of spawned arrow signs. Level 24 is the only row with five bikes.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 132.34f, 90, 3, 0)] [InlineData(2, 0, 144.17f, 90, 3, 0)] [InlineData(3, 2, 216.31f, 127.11f, 3, 2)]
    [InlineData(4, 1, -366.94f, -90, 3, 0)] [InlineData(5, 0, -310.81f, 90, 3, 0)] [InlineData(6, 1, 109, -90, 3, 0)]
    [InlineData(7, 0, -219.85f, -90, 3, 0)] [InlineData(8, 2, 244.9f, 90, 3, 3)] [InlineData(9, 1, 144.8f, -90, 3, 0)]
    [InlineData(10, 0, 146.69f, -90, 3, 0)] [InlineData(11, 1, 164.8f, 180, 3, 0)] [InlineData(12, 0, -202.18f, 180, 3, 0)]
    [InlineData(13, 2, 273.2f, -25.29f, 3, 6)] [InlineData(14, 0, -86.9f, 180, 3, 0)] [InlineData(15, 1, -310.81f, 90, 3, 0)]
    [InlineData(16, 0, -366.94f, -90, 3, 0)] [InlineData(17, 1, -290.96f, 0, 3, 0)] [InlineData(18, 2, 211.95f, 110.72f, 3, 5)]
    [InlineData(19, 1, 170.97f, 0, 3, 0)] [InlineData(20, 0, 121.6f, -90, 3, 0)] [InlineData(21, 1, -8.23f, 0, 3, 0)]
    [InlineData(22, 0, -85.9f, -180, 3, 0)] [InlineData(23, 1, -178.2f, 90, 3, 0)] [InlineData(24, 2, 341.25f, -90, 5, 5)]
    public void EachLevelSetsUpItsTruckZonesBikesArrowsAndFirstCheckpoint(int level, int truck, float x, float yaw, int bikes, int arrows)
    {
        var play = Play.Level(level);
        Assert.Equal(truck, PlayerPrefs.GetInt("MyTruck"));
        GameObject[] trucks = Play.Main.GetComponent<BRAVELINSmoothCamera>().UserTruck;
        for (int t = 0; t < 4; t++) Assert.Equal(t == truck, trucks[t].activeSelf);
        Assert.Equal(Play.Truck, Play.Player);
        Assert.Equal(x, Play.Truck.transform.position.x, 2);
        Assert.InRange(Yaw(Play.Truck.transform, yaw), -0.1f, 0.1f);
        // Parking and zoo zones shrink with the truck index: 2.4 for truck 0, 2 for truck 1 and
        // 1.5 for truck 2.
        float scale = new[] { 2.4f, 2f, 1.5f }[truck];
        Assert.Equal(scale, GameObject.Find("parkingplace(Clone)").transform.localScale.x);
        Assert.Equal(scale, GameObject.Find("Zooparking(Clone)").transform.localScale.x);

        Assert.Equal(bikes, Play.Lvl.totalbike);
        Assert.Equal(bikes, Play.Lvl.Bikelist.Count);
        foreach (GameObject bike in Play.Lvl.Bikelist)
        {
            Assert.True(bike.GetComponent<Rigidbody>().isKinematic);
            Assert.False(bike.GetComponent<RCC_CarControllerV3>().enabled);
        }
        // Only objects ending in (Clone) count; levels 3, 8, 13, 18 and 24 spawn 2, 3, 6, 5 and 5
        // arrow signs.
        Assert.Equal(arrows, Engine.Objects.Count(o => o.name.StartsWith("ArrowSign") && o.name.EndsWith("(Clone)")));

        // The checkpoint group at index level - 1 is active, and of its three current checkpoints
        // only the first is shown.
        Assert.True(Play.Lvl.AllCheckPoints[level - 1].gameObject.activeSelf);
        Assert.Equal(3, Play.Lvl.CurrentCP.Count);
        Assert.Equal(new[] { true, false, false }, Play.Lvl.CurrentCP.Select(c => c.gameObject.activeSelf));
        Assert.Equal("CheckPoint", Play.Lvl.CurrentCP[0].tag);

        Assert.Equal(Play.Truck.transform, Play.Lvl.Rcc_Cam.playerCar);
        Assert.True(Play.Truck.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.True(Play.Get<AudioSource>("playarea1").isPlaying);
        Assert.False(Play.Get<AudioSource>("BackGroundSound").isPlaying);
        // After 1.1 seconds the timer shows whole elapsed seconds as mm:ss, and the life bar is
        // still full.
        play.Run("wait 1.1");
        Assert.Equal("00:01", Play.Get<Text>("Timer").text);
        Assert.Equal(1, Play.Area.carlife.fillAmount);
    }

    [Fact]
    public void LevelMusicStaysOffWhenTheSoundIsOff()
    {
        var play = new Play();
        // Music goes off before the level is chosen. 2.1 seconds is past the two seconds of
        // loading, so the level music must stay off along with the menu music.
        play.Run("Splace.musicOnOff", "Splace.play_click", "ChooseMode.Deluxe_Mode", "Chooselevel.LevelClick 1", "wait 2.1");
        Assert.False(Play.Get<AudioSource>("playarea1").isPlaying);
        Assert.False(Play.Get<AudioSource>("BackGroundSound").isPlaying);
    }

    [Fact]
    public void CheckpointsShowOneAfterAnotherAndTheArrowPointsAtTheCurrent()
    {
        var play = Play.Level(1);
        play.Run("move Player CheckPoint");
        Assert.Equal(new[] { false, true, false }, Play.Lvl.CurrentCP.Select(c => c.gameObject.activeSelf));
        Assert.Equal("CheckPoint", Play.Lvl.CurrentCP[1].tag);
        Transform arrow = GameObject.Find("Arrow").transform;
        Vector3 to = Play.Lvl.CurrentCP[1].position - arrow.position;
        // Atan2(x, z) measures the yaw from +z toward +x, so an offset of (1, 0, 1) means 45
        // degrees. The arrow must face the checkpoint within half a degree.
        Assert.InRange(Yaw(arrow, (float)(System.Math.Atan2(to.x, to.z) * 180 / System.Math.PI)), -0.5f, 0.5f);
    }

    [Fact]
    public void TrailerPassesACheckpointWithTheCoinSound()
    {
        var play = Play.Level(2);
        // The trailer counts as well as the player: the index goes to 1, the second checkpoint
        // shows and Coin plays.
        play.Run("move trailer CheckPoint");
        Assert.Equal(1, Play.Lvl.CurrentCheckPoint);
        Assert.True(Play.Lvl.CurrentCP[1].gameObject.activeSelf);
        Assert.True(Play.Get<AudioSource>("Coin").isPlaying);
    }

    /// <summary>
    /// Level 1's truck stays dynamic through parking, while level 3's is made kinematic.
    /// </summary>
    [Theory]
    [InlineData(1, false)]
    [InlineData(3, true)]
    public void ParkingFillsTheBarOpensTheGateAndHandsOverToTheLastBike(int level, bool frozen)
    {
        var play = Play.Level(level);
        Image bar = Play.Truck.GetComponent<Cardriver>().ParklodingImg;
        // One second on the parking place fills the bar to about 0.3, so it is full after about
        // 3.3 seconds. The next 2.4 seconds, 3.4 in all, pass that point.
        play.Run("move Player parkingplace(Clone)", "wait 1");
        Assert.InRange(bar.fillAmount, 0.28f, 0.32f);
        play.Run("wait 2.4");
        Assert.False(bar.gameObject.activeSelf);
        Assert.False(GameObject.Find("parkingplace(Clone)"));
        Assert.Equal("Main_GateOpen", Play.Truck.GetComponentInChildren<Animation>().playingClip);
        Assert.True(Play.Truck.transform.Find("Item0").gameObject.activeSelf);
        Assert.Equal(frozen, Play.Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("vehicle " + Play.Truck.name + ": " + (frozen ? "kinematic" : "dynamic"), play.Show());
        Assert.Equal(Play.Truck, Play.Player);

        // Three seconds later control passes to the last bike in Bikelist, index 2 of three. The
        // bike turns dynamic, its engine starts, the canvases swap and the camera follows it.
        play.Run("wait 3");
        GameObject bike = Play.Lvl.Bikelist[2];
        Assert.Equal(bike, Play.Player);
        Assert.False(bike.GetComponent<Rigidbody>().isKinematic);
        Assert.True(bike.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(bike.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Contains("canvas PlayAreaTruck off\ncanvas PlayAreaBike on\n", play.Show());
        Assert.Equal(bike.transform, Play.Lvl.Rcc_Cam.playerCar);
        // The truck's Slope appears within 0.2 seconds of the handover, not at once.
        Assert.False(Play.Truck.transform.Find("Slope").gameObject.activeSelf);
        play.Run("wait 0.2");
        Assert.True(Play.Truck.transform.Find("Slope").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1, "Trailer")]
    [InlineData(3, "TruckDeck")]
    public void BikesDriveUpOneByOneThenTheTruckTakesOverAndCloses(int level, string load)
    {
        var play = Play.Level(level);
        play.Park();
        GameObject first = Play.Player;
        // A bike reaching BikeParkT is hidden and reparented under the holder, Item0 gives way to
        // Item1, and control goes back one place in the list to Bikelist[1].
        play.Run("move Player BikeParkT");
        Assert.False(first.activeSelf);
        Transform holder = Play.Truck.transform.Find(load);
        Assert.Equal(holder, first.transform.parent);
        Assert.Single(Enumerable.Range(0, holder.childCount), i => holder.GetChild(i).name.StartsWith("LoadedBike"));
        Assert.False(Play.Truck.transform.Find("Item0").gameObject.activeSelf);
        Assert.True(Play.Truck.transform.Find("Item1").gameObject.activeSelf);
        Assert.Equal(Play.Lvl.Bikelist[1], Play.Player);

        // With all three bikes loaded, the truck regains player, camera, canvas and engine. The
        // gate stays open and closes within half a second.
        play.Run("move Player BikeParkT", "move Player BikeParkT");
        Assert.Equal(0, Play.Lvl.totalbike);
        Assert.Equal(Play.Truck, Play.Player);
        Assert.Equal(Play.Truck.transform, Play.Lvl.Rcc_Cam.playerCar);
        Assert.True(Play.Get<Canvas>("PlayAreaTruck").enabled);
        Assert.True(Play.Truck.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.False(Play.Truck.transform.Find("Slope").gameObject.activeSelf);
        Assert.Equal("Main_GateOpen", Play.Truck.GetComponentInChildren<Animation>().playingClip);
        play.Run("wait 0.5");
        Assert.Equal("Main_GateClose", Play.Truck.GetComponentInChildren<Animation>().playingClip);
    }

    [Fact]
    public void DoorTriggerPinsTheTruckUntilNoBikeIsLeft()
    {
        var play = Play.Level(1);
        play.Park();
        // The door trigger pins the truck, kinematic with only FreezePositionY. Loading the bikes
        // releases both within 0.1 seconds.
        play.Run("move Player DoorTrriger");
        Rigidbody truck = Play.Truck.GetComponent<Rigidbody>();
        Assert.True(truck.isKinematic);
        Assert.Equal(RigidbodyConstraints.FreezePositionY, truck.constraints);
        play.LoadBikes();
        play.Run("wait 0.1");
        Assert.False(truck.isKinematic);
        Assert.Equal(RigidbodyConstraints.None, truck.constraints);
    }

    /// <summary>
    /// The columns are level, mode, whether City is hit first, the stars and the next level. A hit
    /// or Kids mode gives 2 stars, and level 24 wraps the next level to 1.
    /// </summary>
    [Theory]
    [InlineData(1, "Deluxe_Mode", false, 3, 2)]
    [InlineData(1, "Deluxe_Mode", true, 2, 2)]
    [InlineData(1, "Kids_Mode", false, 2, 2)]
    [InlineData(18, "Deluxe_Mode", false, 3, 19)]
    [InlineData(24, "Deluxe_Mode", false, 3, 1)]
    public void DeliveringEveryBikeWinsWithStarsCoinsAndTheNextLevel(int level, string mode, bool hit, int stars, int next)
    {
        var play = Play.Level(level, mode);
        // With unlockLevel at 18, only winning level 18 raises it, to 19.
        PlayerPrefs.SetInt("unlockLevel", 18);
        if (hit) play.Run("move Player City");
        play.Deliver();
        Assert.True(Play.Get<Canvas>("GameWinC").enabled);
        Assert.Equal(stars, PlayerPrefs.GetInt("LevelStar_" + level));
        // With a hit the third star image is checked, otherwise the second. Only Deluxe mode
        // without a hit leaves that image with no texture.
        Assert.Equal(!hit && mode == "Deluxe_Mode" ? null : "StarT[0]", (hit ? Play.Area.ThierdStart : Play.Area.SecondStar).texture?.name);
        // 300 for the level plus a bonus of 100 make 400, so the 300 starting coins grow to 700.
        Assert.Equal(new[] { "300", "100", "400" }, new[] { "LevelTEXT", "BonusTEXt", "TotalTEXT" }.Select(t => Play.Get<Text>(t).text));
        Assert.Equal(700, PlayerPrefs.GetInt("Total_Coin"));
        Assert.Equal(next, PlayerPrefs.GetInt("Level"));
        Assert.Equal(level == 18 ? 19 : 18, PlayerPrefs.GetInt("unlockLevel"));
        // Taking the output here keeps earlier lines out of the check. The interstitial comes
        // after 1.4 seconds and by 1.6.
        play.Take();
        play.Run("wait 1.4");
        Assert.DoesNotContain("interstitial", play.Take());
        play.Run("wait 0.2");
        Assert.Contains("Ad: interstitial shown", play.Take());
    }

    [Fact]
    public void ABetterEarlierStarCountIsKept()
    {
        var play = Play.Level(1, "Kids_Mode");
        PlayerPrefs.SetInt("LevelStar_1", 3);
        // Kids mode earns 2 stars, but the stored 3 is not lowered.
        play.Deliver();
        Assert.True(Play.Get<Canvas>("GameWinC").enabled);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStar_1"));
    }

    [Fact]
    public void TheZooWithBikesLeftShowsTheNoBikePanelAndFreezesTheTruck()
    {
        var play = Play.Level(1);
        // Reaching the zoo before any bike is loaded opens the no-bike panel within 6 seconds,
        // freezes the truck and pays nothing.
        play.Run("move Player Zooparking(Clone)", "wait 6");
        Assert.True(Play.Get<Canvas>("No_BikeC").enabled);
        Assert.False(Play.Get<Canvas>("GameWinC").enabled);
        Assert.True(Play.Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(300, PlayerPrefs.GetInt("Total_Coin"));
    }
}
