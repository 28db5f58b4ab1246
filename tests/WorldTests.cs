// Changing truck, the lift, doors, traffic, pedestrians, sound and the helpers.
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Theory]
    [InlineData(1, "Truck2")]
    [InlineData(3, "Truck0")]
    public void ChangeTruckShowsTheNextTruckAndReloadsTheLevel(int stored, string next)
    {
        var play = Play.Level(1);
        // Controller is set to 2 here and is read back after the reload.
        PlayerPrefs.SetInt("Controller", 2);
        PlayerPrefs.SetInt("MyTruck", stored);
        int loads = Engine.SceneLoads;
        play.Take();
        // Rows give the stored truck index and the truck expected next: index 1 leads to Truck2
        // and index 3 to Truck0. The output must start with that truck's engine starting, and
        // exactly one scene load must be added while the scene stays the level.
        play.Run("BRAVELINSmoothCamera.Change_Truck");
        Assert.StartsWith(next + ": engine started", play.Take());
        Assert.Equal(loads + 1, Engine.SceneLoads);
        Assert.Equal("Transport mapNew", Play.Scene);
        play.Run("BRAVELINSmoothCamera.Controller");
        Assert.Equal(2, PlayerPrefs.GetInt("Controller"));
    }

    [Fact]
    public void LiftPlaysForwardAndBackAndStopsAtTheStopTriggerOnlyWhenPaused()
    {
        var play = Play.Level(1);
        Animation lift = Play.Area.LiftAnim;
        // Forword plays the lift clip at speed 0.8 and revears at -0.8. MoveLift.ReverseAnim sets
        // -1 and Resume sets 1.
        play.Run("Play_Area.Forword");
        Assert.Equal("Take 001", lift.playingClip);
        Assert.Equal(0.8f, lift["Take 001"].speed);
        play.Run("Play_Area.revears");
        Assert.Equal(-0.8f, lift["Take 001"].speed);
        play.Run("MoveLift.ReverseAnim");
        Assert.Equal(-1, lift["Take 001"].speed);
        // Entering StopAnim after Resume leaves the speed at 1. After leaving to Arrow and calling
        // pauseAnim, entering it leaves the speed at 0.
        play.Run("MoveLift.Resume", "move LiftDeck StopAnim");
        Assert.Equal(1, lift["Take 001"].speed);
        play.Run("move LiftDeck Arrow", "MoveLift.pauseAnim", "move LiftDeck StopAnim");
        Assert.Equal(0, lift["Take 001"].speed);
    }

    [Fact]
    public void AVehicleWithFourWheelsOnTheLiftRidesWithIt()
    {
        var play = Play.Level(1);
        // Car_Park moved onto the deck becomes its child. Once the deck is in StopAnim, the car's
        // position equals the deck's. After parking, the player on the deck is parented the same
        // way.
        play.Run("move Car_Park LiftDeck");
        Transform car = GameObject.Find("Car_Park").transform, deck = GameObject.Find("LiftDeck").transform;
        Assert.Equal(deck, car.parent);
        play.Run("move LiftDeck StopAnim");
        Assert.Equal(deck.position, car.position);
        play.Park();
        play.Run("move Car_Park Arrow", "move Player LiftDeck");
        Assert.Equal(deck, Play.Player.transform.parent);
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(1, false)]
    public void ABikeOnTheCarparkShowsTheLiftOnTruckTwoLevels(int level, bool shown)
    {
        // The lift starts hidden. After parking, moving the player into Carpark shows it on level
        // 3 but not on level 1, and leaving to Arrow hides it again.
        var play = Play.Level(level);
        GameObject lift = Play.Area.Lift;
        Assert.False(lift.activeSelf);
        play.Park();
        play.Run("move Player Carpark");
        Assert.Equal(shown, lift.activeSelf);
        play.Run("move Player Arrow");
        Assert.False(lift.activeSelf);
    }

    [Fact]
    public void TruckOneOpensItsDoorsThreeSecondsApartAndClosesTheOneTheItemSays()
    {
        var play = Play.Level(1);
        Animation doors = Play.Truck.GetComponentInChildren<Animation>();
        // Doors open in the order 3, 2, 1, three seconds apart. CloSe_Door closes door 3 at first,
        // but door 1 once the player has been at BikeParkT after parking.
        play.Run("Cardriver.DoorAnim");
        Assert.Equal("Door3T2", doors.playingClip);
        play.Run("wait 3");
        Assert.Equal("Door2T2", doors.playingClip);
        play.Run("wait 3");
        Assert.Equal("Door1T2", doors.playingClip);
        play.Run("Cardriver.CloSe_Door");
        Assert.Equal("Door3T2Close", doors.playingClip);
        play.Park();
        play.Run("move Player BikeParkT", "Cardriver.CloSe_Door");
        Assert.Equal("Door1T2Close", doors.playingClip);
    }

    [Fact]
    public void OtherTrucksHaveNoDoors()
    {
        var play = Play.Level(2);
        play.Run("Cardriver.DoorAnim", "Cardriver.CloSe_Door");
        Assert.False(Play.Truck.GetComponentInChildren<Animation>().isPlaying);
    }

    [Theory]
    [InlineData("Car_Park")]
    [InlineData("Bike")]
    public void ParkLiftFreezesTheVehicleAfterTwoSecondsAndPinsTheLift(string vehicle)
    {
        var play = Play.Level(1);
        // Finds the active component whose type name is the row's vehicle. Its rigidbody is made
        // non-kinematic and its controller is enabled, so ParkLift's changes can be seen.
        Component script = Engine.Components.First(c => c.GetType().Name == vehicle && c.gameObject.activeInHierarchy);
        script.GetComponent<Rigidbody>().isKinematic = false;
        script.GetComponent<RCC_CarControllerV3>().enabled = true;
        GameObject deck = GameObject.Find("LiftDeck");
        // At 1.9 s the deck still has no rigidbody. By 2.0 s the vehicle is kinematic with its
        // controller off, and the deck has a kinematic rigidbody.
        play.Run(vehicle + ".ParkLift", "wait 1.9");
        Assert.Null(deck.GetComponent<Rigidbody>());
        play.Run("wait 0.1");
        Assert.True(script.GetComponent<Rigidbody>().isKinematic);
        Assert.False(script.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(deck.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TrafficCarSteersDrivesBrakesTakesPointsAndGoesBackWhenStuck()
    {
        var play = Play.Level(1);
        AI_Car ai = GameObject.Find("AI_Car").GetComponent<AI_Car>();
        Vector3 start = ai.transform.position;
        // After 0.1 s the front wheel drives with motor torque 20 and no brake. At 10 units/s
        // along z, a single 0.02 s step gives wheel 1 no motor and brake torque 500.
        play.Run("wait 0.1");
        Assert.Equal(20, ai.WheelColliders[0].motorTorque);
        Assert.Equal(0, ai.WheelColliders[0].brakeTorque);
        ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        play.Run("wait 0.02");
        Assert.Equal(0, ai.WheelColliders[1].motorTorque);
        Assert.Equal(500, ai.WheelColliders[1].brakeTorque);
        ai.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // AIPath resets curentObj to 0, and reaching Point0 moves it on to 1.
        play.Run("move AI_Car AIPath");
        Assert.Equal(0, ai.curentObj);
        play.Run("move AI_Car Point0");
        Assert.Equal(1, ai.curentObj);
        play.Run("move AI_Car Resetpoints");
        Assert.InRange(ai.WheelColliders[0].steerAngle, 10, 50);
        // The pattern allows steer values from 10 to 49.x, which matches the 10 to 50 range above.
        Assert.Matches("vehicle AI_Car: dynamic, constraints None, wheel steer [1-4][0-9][.0-9]* motor 20 brake 0\n", play.Show());
        // After 20.5 s the car's position equals its starting position.
        play.Run("wait 20.5");
        Assert.Equal(start, ai.transform.position);
        // With IsRunnable false, BreakCar brakes with 90000 and cuts the motor.
        ai.IsRunnable = false;
        play.Run("AI_Car.BreakCar");
        Assert.Equal(90000, ai.WheelColliders[0].brakeTorque);
        Assert.Equal(0, ai.WheelColliders[0].motorTorque);
    }

    [Theory]
    [InlineData(1, "Player")]
    [InlineData(1, "Pedestrian")]
    [InlineData(2, "trailer")]
    public void TheAccidentTriggerStopsTheTrafficCarUntilTheWayIsClear(int level, string mover)
    {
        var play = Play.Level(level);
        AI_Car ai = GameObject.Find("AI_Car").GetComponent<AI_Car>();
        play.Run("move " + mover + " Acci_Check");
        Assert.False(ai.IsRunnable);
        Assert.Equal(90000, ai.WheelColliders[0].brakeTorque);
        Assert.Contains("vehicle AI_Car: dynamic, constraints None, wheel steer 0 motor 0 brake 90000", play.Show());
        play.Run("move " + mover + " City");
        Assert.True(ai.IsRunnable);
        Assert.Contains("vehicle AI_Car: dynamic, constraints None, wheel steer 0 motor 20 brake 0", play.Show());
    }

    [Fact]
    public void APedestrianWalksItsPathDiesWhenHitAndComesBackWhenThePlayerIsFar()
    {
        var play = Play.Level(1);
        CharacterWalking walker = GameObject.Find("Pedestrian").GetComponent<CharacterWalking>();
        float z = walker.transform.position.z;
        play.Run("wait 1");
        // In one second z grows by 1.9 to 2.1, which is about 2 units per second.
        Assert.InRange(walker.transform.position.z - z, 1.9f, 2.1f);
        play.Run("move Player Male");
        Assert.False(walker.Walk);
        Assert.Equal("Death", walker.GetComponent<Animation>().playingClip);
        Assert.False(walker.GetComponent<CapsuleCollider>().enabled);
        Assert.False(walker.transform.Find("Trigger").gameObject.activeSelf);
        // Once the player is at Arrow the pedestrian walks again, is tagged Character_Male, has z
        // 450 and has its collider back on.
        play.Run("move Player Arrow");
        Assert.True(walker.Walk);
        Assert.Equal("Character_Male", walker.tag);
        Assert.Equal(450, walker.transform.position.z, 3);
        Assert.True(walker.GetComponent<CapsuleCollider>().enabled);
        play.Run("move Pedestrian PedestrianPath");
        Assert.Equal(0, walker.curentObj);
    }

    [Fact]
    public void APedestrianStopsForACarInFrontAndModesChangeItsGait()
    {
        var play = Play.Level(1);
        CharacterWalking walker = GameObject.Find("Pedestrian").GetComponent<CharacterWalking>();
        // A traffic car in the pedestrian's trigger stops it on Idle, and it walks again when the
        // car leaves. Mode 3 plays Run at speed 3. After mode 0 the pedestrian stays stopped on
        // Idle when the car leaves.
        play.Run("move AI_Car Trigger");
        Assert.False(walker.Walk);
        Assert.Equal("Idle", walker.GetComponent<Animation>().playingClip);
        play.Run("move AI_Car City");
        Assert.True(walker.Walk);
        play.Run("CharacterWalking.CheckMode 3");
        Assert.Equal("Run", walker.GetComponent<Animation>().playingClip);
        Assert.Equal(3, walker.speed);
        play.Run("CharacterWalking.CheckMode 0", "move AI_Car Trigger", "move AI_Car City");
        Assert.False(walker.Walk);
        Assert.Equal("Idle", walker.GetComponent<Animation>().playingClip);
    }

    [Theory]
    [InlineData(7, "Charac_Point")]
    [InlineData(6, "P")]
    public void GoingIntoOrOffTheBusWalksToThePointAndVanishes(int mode, string point)
    {
        var play = Play.Level(1);
        CharacterWalking walker = GameObject.Find("Pedestrian").GetComponent<CharacterWalking>();
        play.Run("CharacterWalking.CheckMode " + mode);
        GameObject target = mode == 7 ? walker.Take : walker.Drop;
        Assert.EndsWith(point, target.tag);
        play.Run("wait 10");
        Assert.False(walker.gameObject.activeSelf);
        Assert.InRange(Vector3.Distance(walker.transform.position, target.transform.position), 0, 2.5f);
    }

    [Fact]
    public void OneBackgroundSoundLastsAcrossScenes()
    {
        var play = Play.Level(1);
        // Going from the level to the menu and back through the mode screen must leave a single
        // BGSound and a single GogleDemo.
        play.Run("Play_Area.Home_click", "Splace.play_click", "ChooseMode.Back_Click");
        Assert.Single(Object.FindObjectsOfType<BGSound>());
        Assert.Single(Object.FindObjectsOfType<GogleDemo>());
    }

    [Theory]
    [InlineData("BTEffect", "BTSound")]
    [InlineData("Coin_S", "Coin")]
    [InlineData("Man_Hit", "ManHit")]
    [InlineData("Girl_Hit", "GirlHit")]
    [InlineData("HornC", "Horn")]
    public void SoundButtonsPlayTheirSound(string tap, string source)
    {
        // A bare Play never enters a level, so these sounds are checked from the opening scene.
        var play = new Play();
        play.Run("BGSound." + tap);
        Assert.True(Play.Get<AudioSource>(source).isPlaying);
        if (tap == "HornC")
        {
            play.Run("BGSound.SHorn");
            Assert.False(Play.Get<AudioSource>(source).isPlaying);
        }
    }

    [Fact]
    public void HelpersScaleTurnWheelsAndDrawThePath()
    {
        var play = Play.Level(1);
        Assert.Equal(new Vector2(100, 50).ToString(), ((RectTransform)GameObject.Find("ScaledButton").transform).sizeDelta.ToString());
        WheelAlignment wheel = GameObject.Find("WheelMesh").GetComponent<WheelAlignment>();
        wheel.correspondingCollider.rpm = 10;
        // At 10 rpm a wheel turns 10 × 360 = 3600 degrees a minute, which is 60 degrees a second.
        // So one second gives a rotation value of 60 to 62.
        play.Run("move AI_Car Resetpoints", "wait 1");
        Assert.InRange(wheel.rotationValue, 60, 62);
        float steer = wheel.correspondingCollider.steerAngle, yaw = wheel.transform.eulerAngles.y - wheel.correspondingCollider.transform.eulerAngles.y;
        // The yaw minus the steer angle is wrapped into -180 to 180. For example, yaw 350 and
        // steer -10 give 350 + 10 + 540 = 900, then 900 % 360 = 180, then 180 - 180 = 0.
        Assert.InRange((yaw - steer + 540) % 360 - 180, -0.5f, 0.5f);
        play.Take();
        play.Run("gizmos");
        string[] drawn = play.Take().Trim().Split('\n');
        // The gizmos output must draw the path as a line from (0, -47, 520) to (10, -47, 520) and
        // one on to (10, -47, 530), each once, plus two spheres.
        Assert.Equal(2, drawn.Count(l => l.StartsWith("Gizmo line (0, -47, 520) to (10, -47, 520)") || l.StartsWith("Gizmo line (10, -47, 520) to (10, -47, 530)")));
        Assert.Equal(2, drawn.Count(l => l.StartsWith("Gizmo sphere")));
    }
}
