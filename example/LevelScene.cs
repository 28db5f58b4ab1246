// The level scene, "Transport mapNew": the objects that Level, Play_Area, BRAVELINSmoothCamera and
// the vehicle, traffic and helper scripts read. The ground's top is at y -47.9; every vehicle is a
// box on its own Rigidbody with wheel colliders under it; zones, checkpoints and the other extras
// sit where nothing overlaps at the start.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly Vector3 zero = Vector3.zero;

    /// <summary>
    /// Every object is built as an inactive root or as a child under one, the scripts' fields are
    /// wired, and the roots are activated only at the end, so each script's Awake and OnEnable run
    /// with its references already set. The Prefabs root is never activated, so the parking places,
    /// bikes and arrow signs under it stay inactive templates.
    /// </summary>
    static void Level()
    {
        // A centre at -48.9 with a height of 2 puts the top at -47.9, the height the lift and deck
        // are placed against.
        GameObject ground = Root("Ground", new Vector3(0, -48.9f, 0));
        Box<BoxCollider>(ground, 2000, 2, 2000);

        GameObject hud = Root("HUD", zero);
        Image life = Child(hud.transform, "Life", zero, true).AddComponent<Image>();
        GameObject parkLoading = Child(hud.transform, "ParkLoding", zero, true);
        Image parkFill = parkLoading.AddComponent<Image>();
        // The park-loading fill starts empty.
        parkFill.fillAmount = 0;
        GameObject truckButtons = Child(hud.transform, "PlayAreaTruck", zero, true);
        Canvas playAreaTruck = truckButtons.AddComponent<Canvas>();
        truckButtons.AddComponent<RCC_MobileButtons>();
        Canvas playAreaBike = Child(hud.transform, "PlayAreaBike", zero, true).AddComponent<Canvas>();

        GameObject rccCamera = Root("RCCCamera", zero);
        RCC_Camera rcc = rccCamera.AddComponent<RCC_Camera>();

        GameObject lift = Root("Lift", new Vector3(0, -47.9f, 420));
        Animation liftAnim = lift.AddComponent<Animation>();
        liftAnim.clip = "Take 001";
        // The deck's 0.4 height centred at -47.7 spans -47.9 to -47.5, so it rests on the ground
        // top under the lift.
        GameObject deck = Root("LiftDeck", new Vector3(0, -47.7f, 420));
        deck.tag = "Lift";
        Box<BoxCollider>(deck, 4, 0.4f, 6);
        MoveLift moveLift = deck.AddComponent<MoveLift>();
        moveLift.Anim = liftAnim;
        moveLift.CranePark = lift;
        deck.AddComponent<StopLiftAnimation>().move = moveLift;
        GameObject stopAnim = Root("StopAnim", new Vector3(0, -38, 420));
        stopAnim.tag = "StopAnim";
        Box<BoxCollider>(stopAnim, 4, 1, 6, true);
        // Kinematic, so the trigger box has a body that gravity does not move.
        stopAnim.AddComponent<Rigidbody>().isKinematic = true;

        // Prefabs sits at y -60, below the ground, and is left out of the activation list at the
        // end.
        GameObject prefabs = Root("Prefabs", new Vector3(0, -60, 0));
        GameObject parking = Child(prefabs.transform, "parkingplace", zero);
        parking.tag = "Parking";
        Box<BoxCollider>(parking, 10, 0.2f, 20);
        GameObject zoo = Child(prefabs.transform, "Zooparking", zero);
        zoo.tag = "Zoopark";
        Box<BoxCollider>(zoo, 10, 0.2f, 20);
        var bikes = new GameObject[5];
        for (int b = 0; b < 5; b++) bikes[b] = BikePrefab(prefabs.transform, b, deck);
        GameObject[] arrows = { Child(prefabs.transform, "ArrowSign0", zero), Child(prefabs.transform, "ArrowSign1", zero) };

        GameObject checkPoints = Root("CheckPoints", zero);
        var groups = new Transform[24];
        // Makes 24 groups in a row along x from -300 to 275 at z 200, each with three trigger
        // boxes 30 apart in z. Every group is left inactive, so no checkpoint is live at the
        // start.
        for (int g = 0; g < 24; g++)
        {
            GameObject group = Child(checkPoints.transform, "Level" + (g + 1) + "CheckPoints", new Vector3(-300 + 25 * g, -46, 200));
            for (int k = 0; k < 3; k++) Box<BoxCollider>(Child(group.transform, "CheckPoint", new Vector3(0, 0, 30 * k)), 6, 4, 2, true);
            group.SetActive(false);
            groups[g] = group.transform;
        }

        GameObject main = Root("MainCamera", new Vector3(0, -40, 0));
        main.tag = "MainCamera";
        // Level, Play_Area and the follow camera share the object tagged MainCamera, which the ad
        // stub's rewards reach by SendMessage.
        Level level = main.AddComponent<Level>();
        Play_Area playArea = main.AddComponent<Play_Area>();
        BRAVELINSmoothCamera follow = main.AddComponent<BRAVELINSmoothCamera>();

        var trucks = new GameObject[4];
        // Makes four trucks, 30 apart in x starting at -300, all tagged Player.
        for (int t = 0; t < 4; t++) trucks[t] = Truck(t, level, life, parkLoading, parkFill, lift);

        level.ParkingPlace = parking;
        level.Zoopark = zoo;
        level.Bike_Obj = bikes;
        level.Arrow_Obj = arrows;
        level.AllCheckPoints = groups;
        level.Rcc_Cam = rcc;
        level.PlayAreaBike = playAreaBike;
        level.PlayAreaTruck = playAreaTruck;
        playArea.Rcc_Cam = rcc;
        playArea.carlife = life;
        playArea.LiftAnim = liftAnim;
        playArea.Lift = lift;
        // Fill only fills UI fields that are still null, so the hand-set carlife keeps the HUD's
        // Life image and the remaining fields get placeholders under the HUD.
        Fill(playArea, hud.transform);
        follow.UserTruck = trucks;
        follow.Rcc_Cam = rcc;
        // These three arrays get six placeholders each instead of the default two.
        Fill(follow, hud.transform, "AngleImage", 6, "BlackAngleSpr", 6, "GreenAngleSpr", 6);

        GameObject arrow = Root("Arrow", new Vector3(0, -45, 150));
        arrow.AddComponent<Arrow>();
        GameObject city = Root("City", new Vector3(-100, -46, 520));
        city.tag = "City";
        Box<BoxCollider>(city, 10, 3.6f, 10);

        GameObject aiPath = Path("AIPath", new Vector3(40, -47.1f, 470), new Vector3(0, 0, 40), new Vector3(40, 0, 40), new Vector3(40, 0, 0));
        // The path's points lie at x and z (40, 510), (80, 510) and (80, 470), ahead of the car's
        // start at z 450.
        GameObject aiCar = Vehicle("AI_Car", new Vector3(40, -47.1f, 450), new Vector3(2, 1.5f, 4), 1.3f, out WheelCollider[] aiWheels);
        aiCar.tag = "AI_Car";
        AI_Car ai = aiCar.AddComponent<AI_Car>();
        ai.COM = Child(aiCar.transform, "COM", new Vector3(0, -0.3f, 0)).transform;
        // Only the front-left and front-right colliders are handed to AI_Car.
        ai.WheelColliders = new[] { aiWheels[0], aiWheels[1] };
        ai.pathGroup = aiPath.transform;
        ai.distance = 3;
        GameObject acci = Child(aiCar.transform, "Acci_Check", new Vector3(0, 0, 8));
        Box<BoxCollider>(acci, 2, 2, 4, true);
        acci.AddComponent<Acci_Check>();
        // Sits near the front-left collider, which for this 2 by 1.5 body is at (-0.9, -0.55,
        // 1.3).
        Child(aiCar.transform, "WheelMesh", new Vector3(-0.9f, -0.5f, 1.3f)).AddComponent<WheelAlignment>().correspondingCollider = aiWheels[0];

        GameObject walker = Pedestrian("Pedestrian", "Male", new Vector3(-40, -46.9f, 450), out GameObject walkPath);
        GameObject walkerF = Pedestrian("Pedestrian2", "Female", new Vector3(-70, -46.9f, 380), out GameObject walkPathF);
        GameObject[] busPoints =
        {
            Root("Charac_Point", new Vector3(-42, -46.9f, 450)), Root("1P", new Vector3(-38, -46.9f, 450)),
            Root("2P", new Vector3(-38, -46.9f, 447)), Root("3P", new Vector3(-42, -46.9f, 447)),
        };
        foreach (GameObject point in busPoints)
        {
            // Each bus point is tagged with its own name, for example "1P".
            point.tag = point.name;
            Box<BoxCollider>(point, 0.5f, 1.8f, 0.5f, true);
        }

        GameObject parked = Vehicle("Car_Park", new Vector3(80, -47.2f, 450), new Vector3(2, 1, 4), 1.3f, out WheelCollider[] parkedWheels);
        Car_Park carPark = parked.AddComponent<Car_Park>();
        SetWheels(carPark, parkedWheels);
        // Car_Park gets the lift deck, as the bikes do; the trucks' doors and Play_Area get the
        // lift root instead.
        carPark.LiftObject = deck;

        // Built directly rather than with Root so that it has a RectTransform that can be sized;
        // BTScale is handed it as parentsize.
        var panel = new GameObject("ScaledPanel", typeof(RectTransform));
        panel.SetActive(false);
        ((RectTransform)panel.transform).sizeDelta = new Vector2(516, 600);
        BTScale scale = Child(panel.transform, "ScaledButton", zero, true).AddComponent<BTScale>();
        scale.parentsize = (RectTransform)panel.transform;
        scale.realwidth = 200;
        scale.realheight = 100;

        GameObject resetPoints = Path("Resetpoints", new Vector3(0, -47, 520), zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10));
        resetPoints.AddComponent<Resetpoints>();

        // Roots are activated in this order with main last, so Level, Play_Area and the follow
        // camera wake after every object they point at is active.
        foreach (GameObject root in new[] { ground, hud, rccCamera, lift, deck, stopAnim, checkPoints, trucks[0], trucks[1], trucks[2], trucks[3],
            arrow, city, aiPath, aiCar, walkPath, walker, walkPathF, walkerF, busPoints[0], busPoints[1], busPoints[2], busPoints[3], parked, panel, resetPoints, main })
            root.SetActive(true);
    }

    /// <summary>A walking pedestrian (an inactive root, tagged Male or Female) on its own short path, with the Trigger in front of it.</summary>
    static GameObject Pedestrian(string name, string tag, Vector3 position, out GameObject walkPath)
    {
        // Path points are local to a root 10 ahead in z, so the walker heads for position + (0, 0,
        // 20) and then position + (-10, 0, 20).
        walkPath = Path(name + "Path", position + new Vector3(0, 0, 10), new Vector3(0, 0, 10), new Vector3(-10, 0, 10));
        GameObject walker = Root(name, position);
        walker.tag = tag;
        walker.AddComponent<Rigidbody>();
        CapsuleCollider capsule = walker.AddComponent<CapsuleCollider>();
        capsule.radius = 0.3f;
        capsule.height = 1.8f;
        walker.AddComponent<Animation>();
        CharacterWalking walking = walker.AddComponent<CharacterWalking>();
        walking.pathGroup = walkPath.transform;
        walking.distance = 1;
        walking.Current_Mode = CharacterWalking.Character_Mode.Walk;
        // Male follows the tag: "Pedestrian" is male and "Pedestrian2" is female.
        walking.Male = tag == "Male";
        GameObject front = Child(walker.transform, "Trigger", new Vector3(0, 0, 1.2f));
        Box<BoxCollider>(front, 1, 1.8f, 1.2f, true);
        front.AddComponent<TriggerAICharacter>();
        return walker;
    }

    /// <summary>A truck: body box, four wheels, gate animation, own camera, trailer, a deck with the
    /// BikeParkT trigger, five carried items, a slope, the Carpark box and the DoorTrriger.</summary>
    static GameObject Truck(int t, Level level, Image life, GameObject parkLoading, Image parkFill, GameObject lift)
    {
        // Truck t stands at x -300 + 30t, z 600, y -45. Its 2.5 by 2 by 8 body gets wheels at x
        // ±1.15, y -0.8 and z ±3.
        GameObject truck = Vehicle("Truck" + t, new Vector3(-300 + 30 * t, -45, 600), new Vector3(2.5f, 2, 8), 3, out WheelCollider[] wheels);
        truck.tag = "Player";
        Cardriver driver = truck.AddComponent<Cardriver>();
        SetWheels(driver, wheels);
        driver.Lvl = level;
        driver.CarLife = life;
        driver.ParkLoding = parkLoading;
        driver.ParklodingImg = parkFill;
        Child(truck.transform, "Gate", new Vector3(0, 0, -4)).AddComponent<Animation>();
        Child(truck.transform, "TruckCam", new Vector3(0, 1.5f, 2)).AddComponent<Camera>();
        GameObject trailer = Child(truck.transform, "Trailer", new Vector3(0, 0, -7));
        trailer.tag = "trailer";
        Box<BoxCollider>(trailer, 2.5f, 2, 4);
        // Only the first truck's trailer has a Rigidbody and a Trailar script.
        if (t == 0)
        {
            trailer.AddComponent<Rigidbody>();
            trailer.AddComponent<Trailar>().CarLife = life;
        }
        GameObject parkT = Child(Child(truck.transform, "TruckDeck", new Vector3(0, 0, -12)).transform, "BikeParkT", zero);
        parkT.tag = "BikeParkT";
        Box<BoxCollider>(parkT, 2, 2, 2, true);
        driver.ParkAnimalinTruck = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The items sit at z -7 to -3 along the truck and start hidden.
            driver.ParkAnimalinTruck[i] = Child(truck.transform, "Item" + i, new Vector3(0, 0.5f, -7 + i));
            driver.ParkAnimalinTruck[i].SetActive(false);
        }
        driver.Slop = Child(truck.transform, "Slope", new Vector3(0, -1, -10));
        driver.Slop.SetActive(false);
        driver.CarPark = Child(truck.transform, "Carpark", new Vector3(0, 0, -20));
        driver.CarPark.tag = "Carpark";
        Box<BoxCollider>(driver.CarPark, 3, 0.5f, 3);
        GameObject door = Child(truck.transform, "DoorTrriger", new Vector3(0, 0, -16));
        Box<BoxCollider>(door, 3, 3, 2, true);
        DoorTrriger doorTrigger = door.AddComponent<DoorTrriger>();
        doorTrigger.Truck = truck;
        doorTrigger.LiftObject = lift;
        return truck;
    }

    static GameObject BikePrefab(Transform holder, int b, GameObject deck)
    {
        GameObject loaded = Child(holder, "LoadedBike" + b, zero);
        // Made at the origin, then put under the inactive holder; SetActive(true) makes it active
        // in itself only, since its parent stays inactive.
        GameObject bike = Vehicle("Bike" + b, zero, new Vector3(0.8f, 0.8f, 2), 0.7f, out WheelCollider[] wheels);
        bike.transform.SetParent(holder);
        Bike script = bike.AddComponent<Bike>();
        SetWheels(script, wheels);
        script.prefab = loaded.transform;
        script.LiftObject = deck;
        bike.SetActive(true);
        return bike;
    }

    /// <summary>An inactive root with a Rigidbody, a body box, RCC_CarControllerV3 and four wheels (front left, front right, rear left, rear right).</summary>
    static GameObject Vehicle(string name, Vector3 position, Vector3 size, float axle, out WheelCollider[] wheels)
    {
        GameObject vehicle = Root(name, position);
        vehicle.AddComponent<Rigidbody>();
        Box<BoxCollider>(vehicle, size.x, size.y, size.z);
        vehicle.AddComponent<RCC_CarControllerV3>();
        // Wheels go 0.1 in from the sides and 0.2 up from the body's bottom: a 2 by 1.5 body gives
        // x ±0.9 and y -0.55.
        float side = size.x / 2 - 0.1f, down = -size.y / 2 + 0.2f;
        wheels = new WheelCollider[4];
        string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
        for (int w = 0; w < 4; w++)
            wheels[w] = Child(vehicle.transform, names[w], new Vector3(w % 2 == 0 ? -side : side, down, w < 2 ? axle : -axle)).AddComponent<WheelCollider>();
        return vehicle;
    }

    static void SetWheels(MonoBehaviour script, WheelCollider[] wheels)
    {
        string[] fields = { "FrontLeftWheel", "FrontRightWheel", "RearLeftWheel", "RearRightWheel" };
        // Each script passed in must declare these four public fields, filled in the FL, FR, RL,
        // RR order that Vehicle makes.
        for (int w = 0; w < 4; w++) script.GetType().GetField(fields[w]).SetValue(script, wheels[w]);
    }

    /// <summary>An inactive root with one child point per offset.</summary>
    static GameObject Path(string name, Vector3 position, params Vector3[] points)
    {
        GameObject path = Root(name, position);
        // Offsets are local to the root, and the children are named Point0, Point1 and so on in
        // offset order.
        for (int i = 0; i < points.Length; i++) Child(path.transform, "Point" + i, points[i]);
        return path;
    }
}
