/*
 * Sets up one level of a truck-and-bike driving scene and hands player control between a truck and
 * a queue of bikes. On Awake, setlevel reads the saved "Level" number and stores which truck to
 * use under "MyTruck". It then scales the parking and zoo templates for that truck, places the
 * truck, spawns parking and zoo copies, activates that level's checkpoint group and spawns the
 * bikes. Active_Bike gives control to the last bike in Bikelist, and each change_Bike call moves
 * control one bike toward the front until the count hits zero and control returns to the truck.
 * ShowNextPoint walks the level's checkpoint list one step at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using UnityEngine.UI;
using ArabicSupport;

/// <summary>
/// Needs a BRAVELINSmoothCamera on the same GameObject: its UserTruck array, indexed by the saved
/// "MyTruck" value (0, 1 or 2), supplies the truck that setlevel places and that change_Bike and
/// Active_Bike hand control to or from.
/// </summary>
public class Level : MonoBehaviour {

	/// <summary>
	/// ParkingPlace and Zoopark are templates copied by VehiclePosition; SetParkingPlaceScale
	/// changes their scale first, so every copy spawned afterwards inherits the scale chosen for
	/// the current truck.
	/// </summary>
	public GameObject ParkingPlace, Zoopark, Carparking;
	/// <summary>
	/// Bike templates; setlevel uses indexes 0 through 4, so this array needs at least five
	/// entries.
	/// </summary>
	public GameObject[] Bike_Obj;

	/// <summary>
	/// One checkpoint group per level, looked up at index Level - 1, so level 1 uses entry 0 and
	/// the 24 levels handled in setlevel need 24 entries.
	/// </summary>
	public Transform[] AllCheckPoints;
	/// <summary>
	/// The group chosen for the current level; CheckPoint searches its hierarchy.
	/// </summary>
	public Transform LevelCheckPoints;
	/// <summary>
	/// The level's objects named exactly "CheckPoint", in the order CheckPoint collected them; this
	/// order is the order ShowNextPoint reveals them.
	/// </summary>
	public List<Transform> CurrentCP;
	/// <summary>
	/// Index into CurrentCP of the visible checkpoint. CheckPoint shows whatever value it holds
	/// when setlevel runs, and ShowNextPoint raises it by one per call, up to CurrentCP.Count after
	/// the last checkpoint.
	/// </summary>
	public int CurrentCheckPoint;
	/// <summary>
	/// Bikes spawned by setlevel, in the order added; they are driven from the last entry backward,
	/// always at index totalbike - 1.
	/// </summary>
	public List<GameObject> Bikelist=new List<GameObject>();
	public List<GameObject> ArrowSine=new List<GameObject>();
	/// <summary>
	/// Camera whose target (playerCar) and third-person height and distance are switched whenever
	/// control moves between truck and bike.
	/// </summary>
	public RCC_Camera Rcc_Cam;
	/// <summary>
	/// In the shown methods exactly one of these is enabled: the truck canvas at start and after
	/// the last bike, the bike canvas from Active_Bike on.
	/// </summary>
	public Canvas PlayAreaBike, PlayAreaTruck;
	/// <summary>
	/// Bikes left to drive, counting the one under control, which is Bikelist[totalbike - 1].
	/// setlevel sets it to 3, or 5 in level 24; a level with no case keeps the inspector value.
	/// </summary>
	public int totalbike;
	/// <summary>
	/// Arrow markers; only indexes 0 and 1 are used, and the copies are not stored anywhere.
	/// </summary>
	public GameObject[] Arrow_Obj;
	/// <summary>
	/// The canvases are set before setlevel so every level starts with the truck controls showing.
	/// </summary>
	void Awake(){
		
		PlayAreaTruck.enabled = true;
		PlayAreaBike.enabled = false;
		setlevel ();

	}

	/// <summary>
	/// Width and depth scale per truck index; any other value leaves both scales as they were.
	/// Example: truck 2 gets 1.5 by 0.5, narrower than truck 0's 2.4 by 0.4.
	/// </summary>
	void SetParkingPlaceScale (int TruckNo){
		if (TruckNo == 0) {
			ParkingPlace.transform.localScale=new Vector3(2.4f, 1, 0.4f);
			Zoopark.transform.localScale=new Vector3(2.4f, 1, 0.4f);
		} else if (TruckNo == 1) {
			ParkingPlace.transform.localScale=new Vector3(2f, 1, 0.4f);
			Zoopark.transform.localScale=new Vector3(2f, 1, 0.4f);
		} else if (TruckNo == 2) {
			ParkingPlace.transform.localScale=new Vector3(1.5f, 1, 0.5f);
			Zoopark.transform.localScale=new Vector3(1.5f, 1, 0.5f);
		}
	}


	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Every case follows the same order: save MyTruck, scale templates, place truck, parking and
	/// zoo with VehiclePosition (which also sets up checkpoints), then spawn bikes and sometimes
	/// arrows. A Level value outside 1 to 24 matches no case, so nothing is placed, MyTruck keeps
	/// its previously saved value and CheckPoint never runs.
	/// </summary>
	public void setlevel(){
		switch (PlayerPrefs.GetInt("Level")) {
		case 1:

			// MyTruck is written before anything else because SetParkingPlaceScale,
			// VehiclePosition, change_Bike and Active_Bike all read it back from PlayerPrefs.
			PlayerPrefs.SetInt ("MyTruck", 1);

			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			// VehiclePos1 is the truck's start, P1 the parking copy, Zoo1 the zoo copy; the number
			// after each position in the call is its Y rotation in degrees.
			Vector3 VehiclePos1 = new Vector3 (132.34f, -45.9672f, -220.55f); 
			Vector3 P1 = new Vector3 (187.5f, -47.89f, -219.77f); 
			Vector3 Zoo1 = new Vector3 (144.39f, -47.89f, -78.8f); 
			VehiclePosition (VehiclePos1, 90, P1, 180f, Zoo1,0);


		

			// Spawn order fixes drive order: Bike13 ends up at index 2 and is driven first by
			// Active_Bike, then Bike12, then Bike11.
			GameObject Bike11 = Instantiate(Bike_Obj[1], new Vector3(166.88f, -47.404f, -229.67f), Quaternion.Euler(0, 30.42f, 0));
			GameObject Bike12= Instantiate(Bike_Obj[0], new Vector3(161.48f, -47.404f, -231.17f), Quaternion.Euler(0, 30.42f, 0));
			GameObject Bike13 = Instantiate(Bike_Obj[2], new Vector3(164.16f, -47.404f, -230.21f), Quaternion.Euler(0, 30.42f, 0));
			Bikelist.Add(Bike11);
			Bikelist.Add(Bike12);
			Bikelist.Add(Bike13);
			// Must equal the number of bikes added, since change_Bike and Active_Bike use it as an
			// index into Bikelist.
			totalbike = 3;

			break;
		case 2:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos2 = new Vector3 (144.17f, -44.89f, -221.12f); 
			Vector3 P2 = new Vector3 (135.78f, -47.89f, -78.61f); 
			Vector3 Zoo2 = new Vector3 (13.57f, -47.89f, -26.1f); 
			// Truck 0 here; the parking copy faces Y 0 and the zoo copy Y 0.
			VehiclePosition (VehiclePos2, 90, P2, 0, Zoo2,0);

		


			GameObject Bike21= Instantiate(Bike_Obj[0], new Vector3(154.78f, -47.422f, -100.87f), Quaternion.Euler(0, 0,0));
			GameObject Bike22= Instantiate(Bike_Obj[1], new Vector3(151.72f, -47.422f, -101.05f), Quaternion.Euler(0, 0, 0));
			GameObject Bike23= Instantiate(Bike_Obj[3], new Vector3(148.73f, -47.422f, -101.05f), Quaternion.Euler(0, 0, 0));
			Bikelist.Add(Bike21);
			Bikelist.Add(Bike22);
			Bikelist.Add(Bike23);
			totalbike = 3;
			break;
		case 3:
			// Truck 2 levels (3, 8, 13, 18, 24) all start the truck at Y -39.01624, higher than
			// the other trucks' start heights.
			PlayerPrefs.SetInt ("MyTruck", 2);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos3 = new Vector3 (216.31f, -39.01624f, 62.25f); 
			Vector3 P3 = new Vector3 (257.78f, -47.89f, -3.98f); 
			Vector3 Zoo3 = new Vector3 (339.59f, -47.89f, -108.67f); 
			// The truck starts at a non-axis angle of 127.11 degrees.
			VehiclePosition (VehiclePos3, 127.11f, P3, -90, Zoo3,180);


		


			GameObject Bike31= Instantiate(Bike_Obj[1], new Vector3(265.3f, -47.29f, 72.49f), Quaternion.Euler(0, 180,0));
			GameObject Bike32 = Instantiate(Bike_Obj[0], new Vector3(287.94f, -47.29f, 72.49f), Quaternion.Euler(0, 180,0));
			GameObject Bike33 = Instantiate(Bike_Obj[2], new Vector3(239.5f, -47.29f, 72.49f), Quaternion.Euler(0, 180, 0));
			// Set before the bikes are added; nothing reads it in between, so the order here does
			// not matter.
			totalbike = 3;
			Bikelist.Add(Bike31);
			Bikelist.Add(Bike32);
			Bikelist.Add(Bike33);

			// Levels 3, 8, 13, 18 and 24 also spawn arrow markers; these copies are not tracked,
			// so nothing in this class moves or removes them.
			Instantiate(Arrow_Obj[0], new Vector3(261.29f, -38.80f, 48.2f), Quaternion.Euler(0, 0, 90));
			Instantiate(Arrow_Obj[1], new Vector3(269.52f, -40.62f, -103.99f), Quaternion.Euler(0, -68.71f, -90));

			break;
		case 4:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos4 = new Vector3 (-366.94f, -44.89f, -119.9f); 
			Vector3 P4 = new Vector3 (-373.49f, -47.89f, -209.88f); 
			Vector3 Zoo4 = new Vector3 (-33f, -47.89f, -136.5f); 
			VehiclePosition (VehiclePos4, -90, P4, 180f, Zoo4, 180);


		

			GameObject Bike41= Instantiate(Bike_Obj[4], new Vector3(-399.3f, -47.422f, -219.95f), Quaternion.Euler(0,50.75f,0));
			GameObject Bike42= Instantiate(Bike_Obj[0], new Vector3(-396.14f, -47.422f, -219.95f), Quaternion.Euler(0,50.75f,0));
			GameObject Bike43= Instantiate(Bike_Obj[2], new Vector3(-393.67f, -47.422f, -219.95f), Quaternion.Euler(0,50.75f,0));
			Bikelist.Add(Bike41);
			Bikelist.Add(Bike42);
			Bikelist.Add(Bike43);
			totalbike = 3;
			break;
		case 5:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos5 = new Vector3 (-310.81f, -44.89f, -315.12f); 
			Vector3 P5 = new Vector3 (-160.6f, -47.89f, -262.52f); 
			Vector3 Zoo5 = new Vector3 (64.7f, -47.89f, -178.42f); 
			// Levels 5 and 15 share the same start x/z, parking and zoo positions and rotations
			// but use different trucks.
			VehiclePosition (VehiclePos5, 90, P5, 180f, Zoo5, 180);


		

			GameObject Bike51=Instantiate(Bike_Obj[2], new Vector3(-180.73f, -47.422f, -278.97f), Quaternion.Euler(0, 41.08f,0) );
			GameObject Bike52=Instantiate(Bike_Obj[3], new Vector3(-184f, -47.404f, -276.53f), Quaternion.Euler(0, 41.08f,0) );
			GameObject Bike53=Instantiate(Bike_Obj[0], new Vector3(-182.21f, -47.471f, -277.59f), Quaternion.Euler(0, 41.08f,0) );
			Bikelist.Add(Bike51);
			Bikelist.Add(Bike52);
			Bikelist.Add(Bike53);
			totalbike = 3;
			break;
		case 6:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos6 = new Vector3 (109f, -46.67f, 37.3f); 
			Vector3 P6 = new Vector3 (-12.1f, -47.89f, -54f); 
			// Same zoo position as levels 5 and 15, with a different parking spot and a zoo
			// rotation of 180.
			Vector3 Zoo6 = new Vector3 (64.7f, -47.89f, -178.42f); 
			VehiclePosition (VehiclePos6, -90, P6, -90, Zoo6, 180);


		

			GameObject Bike61=Instantiate(Bike_Obj[4], new Vector3(-17.85f, -47.28f, -28.17f), Quaternion.Euler(0, 150.5f, 0) );
			GameObject Bike62=Instantiate(Bike_Obj[1], new Vector3(-20.9f, -47.28f, -28.17f), Quaternion.Euler(0, 150.5f, 0) );
			GameObject Bike63=Instantiate(Bike_Obj[2], new Vector3(-23.16f, -47.28f, -28.17f), Quaternion.Euler(0, 150.5f, 0) );
			Bikelist.Add(Bike61);
			Bikelist.Add(Bike62);
			Bikelist.Add(Bike63);
			totalbike = 3;
			break;
		case 7:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos7 = new Vector3 (-219.85f, -45.9672f, -309.6f); 
			Vector3 P7 = new Vector3 (-333.15f, -47.89f, -260.2f); 
			Vector3 Zoo7 = new Vector3 (-39f, -47.89f, -135.9f); 
			VehiclePosition (VehiclePos7, -90, P7, 90, Zoo7, 180);

		

			GameObject Bike71=Instantiate(Bike_Obj[4], new Vector3(-347.69f, -47.422f, -278.83f), Quaternion.Euler(0, 83.76f,0) );
			GameObject Bike72=Instantiate(Bike_Obj[1], new Vector3(-349.32f, -47.422f, -282.27f), Quaternion.Euler(0, 83.76f,0) );
			GameObject Bike73=Instantiate(Bike_Obj[0], new Vector3(-345.2f, -47.422f, -280.65f), Quaternion.Euler(0, 83.76f,0) );
			Bikelist.Add(Bike71);
			Bikelist.Add(Bike72);
			Bikelist.Add(Bike73);
			totalbike = 3;
			break;
		case 8:
			PlayerPrefs.SetInt ("MyTruck", 2);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos8 = new Vector3 (244.9f, -39.01624f, 53.9f); 
			Vector3 P8 = new Vector3 (317.4f, -47.89f, -4.5f); 
			Vector3 Zoo8 = new Vector3 (227.7f, -47.89f, -25.4f); 
			VehiclePosition (VehiclePos8, 90, P8, -90, Zoo8, 0);


		
			// Added as 81, 83, 85, so Bike85 (index 2) is the first one driven.
			GameObject Bike81=Instantiate(Bike_Obj[0], new Vector3(334.82f, -47.23f, 21.09f), Quaternion.Euler(0, -90,0) );
			GameObject Bike83=Instantiate(Bike_Obj[2], new Vector3(313.58f, -47.23f, 71.98f), Quaternion.Euler(0, 180,0) );
			GameObject Bike85=Instantiate(Bike_Obj[4], new Vector3(304.84f, -47.23f, 71.98f), Quaternion.Euler(0, 180,0) );
			totalbike = 3;
			Bikelist.Add(Bike81);
			Bikelist.Add(Bike83);
			Bikelist.Add(Bike85);

			// Three arrows here: one from Arrow_Obj[0] and two from Arrow_Obj[1].
			Instantiate(Arrow_Obj[0], new Vector3(323.8f, -38.80f, 48.2f), Quaternion.Euler(0, 0, 90));
			Instantiate(Arrow_Obj[1], new Vector3(302.29f, -40.62f, -34.22f), Quaternion.Euler(0, 90, 90));
			Instantiate(Arrow_Obj[1], new Vector3(263.2f, -40.62f, -34.22f), Quaternion.Euler(0, 90, 90));


			break;
		case 9:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos9 = new Vector3 (144.8f, -45.9672f, -78.14f); 
			Vector3 P9 = new Vector3 (28.8f, -47.89f, -211.39f); 
			Vector3 Zoo9 = new Vector3 (-202f, -47.89f, -285.6f); 
			VehiclePosition (VehiclePos9, -90, P9, -90, Zoo9, -90);


	
			GameObject Bike91=Instantiate(Bike_Obj[3], new Vector3(49.34f, -47.422f, -187.03f), Quaternion.Euler(0, -108.62f,0) );
			GameObject Bike92=Instantiate(Bike_Obj[0], new Vector3(47.71f, -47.422f, -195.47f), Quaternion.Euler(0, -108.62f,0) );
			GameObject Bike93=Instantiate(Bike_Obj[2], new Vector3(48.77f, -47.422f, -190.67f), Quaternion.Euler(0, -108.62f,0) );
			Bikelist.Add(Bike91);
			Bikelist.Add(Bike92);
			Bikelist.Add(Bike93);
			totalbike = 3;
			break;
		case 10:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos10 = new Vector3 (146.69f, -45.28186f, -77.9f); 
			Vector3 P10 = new Vector3 (-40.46f, -47.89f, -130.9f); 
			Vector3 Zoo10 = new Vector3 (-177.75f, -47.89f, -256.7f); 
			VehiclePosition (VehiclePos10, -90, P10, 0, Zoo10, 0);


		
			GameObject Bike101=Instantiate(Bike_Obj[0], new Vector3(-26.1f, -47.28f, -149.03f), Quaternion.Euler(0, -26.1f,0) );
			GameObject Bike102=Instantiate(Bike_Obj[2], new Vector3(-22.46f, -47.28f, -149.03f), Quaternion.Euler(0, -26.1f,0) );
			GameObject Bike103=Instantiate(Bike_Obj[4], new Vector3(-29.27f, -47.28f, -149.03f), Quaternion.Euler(0, -26.1f,0) );
			Bikelist.Add(Bike101);
			Bikelist.Add(Bike102);
			Bikelist.Add(Bike103);
			totalbike = 3;
			break;
		case 11:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos11 = new Vector3 (164.8f, -45.9672f, -16.3f); 
			Vector3 P11 = new Vector3 (161.5f, -47.89f, -215.2f); 
			Vector3 Zoo11 = new Vector3 (-44.26f, -47.89f, -135.8f); 
			VehiclePosition (VehiclePos11, 180, P11, 0, Zoo11, 0);


		
			GameObject Bike111=Instantiate(Bike_Obj[3], new Vector3(172.6f, -47.422f, -231.63f), Quaternion.Euler(0, 0,0) );
			GameObject Bike112=Instantiate(Bike_Obj[1], new Vector3(165.71f, -47.422f, -231.73f), Quaternion.Euler(0, 0,0) );
			GameObject Bike113=Instantiate(Bike_Obj[2], new Vector3(169.21f, -47.422f, -231.71f), Quaternion.Euler(0, 0,0) );
			Bikelist.Add(Bike111);
			Bikelist.Add(Bike112);
			Bikelist.Add(Bike113);
			totalbike = 3;
			break;
		case 12:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos12 = new Vector3 (-202.18f, -45.28186f, -94.32f); 
			Vector3 P12 = new Vector3 (-197.1f, -47.89f, -287.2f); 
			Vector3 Zoo12 = new Vector3 (-358.5f, -47.89f, -101f); 
			VehiclePosition (VehiclePos12, 180, P12, -90, Zoo12, 90);


		

			GameObject Bike121=Instantiate(Bike_Obj[0], new Vector3(-184.03f, -47.36f, -287.33f), Quaternion.Euler(0, -90,0) );
			GameObject Bike122=Instantiate(Bike_Obj[2], new Vector3(-183.68f, -47.36f, -290.77f), Quaternion.Euler(0, -90,0) );
			GameObject Bike123=Instantiate(Bike_Obj[4], new Vector3(-184.68f, -47.36f, -283.53f), Quaternion.Euler(0, -90,0) );
			Bikelist.Add(Bike121);
			Bikelist.Add(Bike122);
			Bikelist.Add(Bike123);
			totalbike = 3;
			break;
		case 13:
			PlayerPrefs.SetInt ("MyTruck", 2);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos13 = new Vector3 (273.2f, -39.01624f, -83.2f); 
			Vector3 P13 = new Vector3 (253.4f, -47.89f, 20.1f); 
			Vector3 Zoo13 = new Vector3 (339f, -47.89f, -22.5f); 
			VehiclePosition (VehiclePos13, -25.29f, P13, 90, Zoo13, 180);


		
			// Bikes face three different directions here (0, 90 and -90) instead of sharing one
			// rotation.
			GameObject Bike131=Instantiate(Bike_Obj[3], new Vector3(241.12f, -47.23f, -41.48f), Quaternion.Euler(0, 0,0) );
			GameObject Bike132=Instantiate(Bike_Obj[0], new Vector3(234.67f, -47.23f, -6.18f), Quaternion.Euler(0, 90,0) );
			GameObject Bike133=Instantiate(Bike_Obj[2], new Vector3(271.98f, -47.23f, -1.8f), Quaternion.Euler(0, -90,0) );
			Bikelist.Add(Bike131);
			Bikelist.Add(Bike132);
			Bikelist.Add(Bike133);
			totalbike = 3;

			// Level 13 places the most arrows: one from Arrow_Obj[0] followed by five from
			// Arrow_Obj[1].
			Instantiate(Arrow_Obj[0], new Vector3(248.9f, -40.6f, -72.50f), Quaternion.Euler(180, 27.44f, -90));

			Instantiate(Arrow_Obj[1], new Vector3(244.74f, -40.6f, -31.2f), Quaternion.Euler(180, 0, -90));
			Instantiate(Arrow_Obj[1], new Vector3(250.3f, -40.6f, 56.04f), Quaternion.Euler(180, 90, -90));
			Instantiate(Arrow_Obj[1], new Vector3(288.5f, -40.6f, 59.1f), Quaternion.Euler(180, 90, -90));
			Instantiate(Arrow_Obj[1], new Vector3(323.8f, -38.8f, 48.2f), Quaternion.Euler(0, 0, 90));
			Instantiate(Arrow_Obj[1], new Vector3(311.2f, -40.6f, -31.84f), Quaternion.Euler(0, -90, -90));
			break;
		case 14:


			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos14 = new Vector3 (-86.9f, -45.28186f, -160.2f); 
			Vector3 P14 = new Vector3 (-196.7f, -47.89f, -288.58f); 
			Vector3 Zoo14 = new Vector3 (-377.7f, -47.89f, -122.2f); 
			VehiclePosition (VehiclePos14, 180, P14, -90, Zoo14, 180);


		
			GameObject Bike141=Instantiate(Bike_Obj[4], new Vector3(-182.68f, -47.422f, -287.33f), Quaternion.Euler(0, -90,0) );
			GameObject Bike142=Instantiate(Bike_Obj[0], new Vector3(-182.68f, -47.422f, -290.54f), Quaternion.Euler(0, -90,0) );
			GameObject Bike143=Instantiate(Bike_Obj[2], new Vector3(-182.68f, -47.422f, -283.66f), Quaternion.Euler(0, -90,0) );
			Bikelist.Add(Bike141);
			Bikelist.Add(Bike142);
			Bikelist.Add(Bike143);
			totalbike = 3;
			break;
		case 15:

			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			// Same x/z, parking, zoo and rotations as level 5, but truck 1 starts at Y -45.9672
			// where level 5's truck 0 starts at -44.89.
			Vector3 VehiclePos15 = new Vector3 (-310.81f, -45.9672f, -315.12f); 

			Vector3 P15 = new Vector3 (-160.6f, -47.89f, -262.52f); 
			Vector3 Zoo15 = new Vector3 (64.7f, -47.89f, -178.42f); 
			VehiclePosition (VehiclePos15, 90, P15, 180f, Zoo15, 180);


		
			GameObject Bike151=Instantiate(Bike_Obj[0], new Vector3(-180.73f, -47.422f, -278.97f), Quaternion.Euler(0, 41.08f,0) );
			GameObject Bike152= Instantiate(Bike_Obj[4], new Vector3(-184f, -47.404f, -276.53f), Quaternion.Euler(0, 41.08f,0) );
			GameObject Bike153=Instantiate(Bike_Obj[1], new Vector3(-182.21f, -47.471f, -277.59f), Quaternion.Euler(0, 41.08f,0) );
			Bikelist.Add(Bike151);
			Bikelist.Add(Bike152);
			Bikelist.Add(Bike153);
			totalbike = 3;
			break;
		case 16:

			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			// Mirrors level 4's truck, parking and zoo placement, but with truck 0 instead of
			// truck 1.
			Vector3 VehiclePos16 = new Vector3 (-366.94f, -45.28186f, -119.9f); 

			Vector3 P16 = new Vector3 (-373.49f, -47.89f, -209.88f); 
			Vector3 Zoo16 = new Vector3 (-33f, -47.89f, -136.5f); 
			VehiclePosition (VehiclePos16, -90, P16, 180f, Zoo16, 180);


		
			GameObject Bike161=Instantiate(Bike_Obj[4], new Vector3(-398.3f, -47.422f, -219.95f), Quaternion.Euler(0, 50.75f,0) );
			GameObject Bike162=Instantiate(Bike_Obj[2], new Vector3(-396.38f, -47.422f, -222.3f), Quaternion.Euler(0, 50.75f,0) );
			GameObject Bike163=Instantiate(Bike_Obj[3], new Vector3(-400.43f, -47.422f, -217.34f), Quaternion.Euler(0, 50.75f,0) );
			Bikelist.Add(Bike161);
			Bikelist.Add(Bike162);
			Bikelist.Add(Bike163);
			totalbike = 3;
			break;
		case 17:

			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos17 = new Vector3 (-290.96f, -45.9672f, -215.3f); 

			Vector3 P17 = new Vector3 (-329.9f, -47.89f, -84.1f); 
			Vector3 Zoo17 = new Vector3 (-201.98f, -47.89f, -284.36f); 
			VehiclePosition (VehiclePos17, 0, P17, -180, Zoo17, -90);


		
			GameObject Bike171=Instantiate(Bike_Obj[1], new Vector3(-357.15f, -47.422f, -75.59f), Quaternion.Euler(0, 106.3f,0) );
			GameObject Bike172=Instantiate(Bike_Obj[3], new Vector3(-362.96f, -47.303f, -80.37f), Quaternion.Euler(0, 106.3f,0) );
			GameObject Bike173=Instantiate(Bike_Obj[0], new Vector3(-360.4f, -47.422f, -77.5f), Quaternion.Euler(0, 106.3f,0) );
			Bikelist.Add(Bike171);
			Bikelist.Add(Bike172);
			Bikelist.Add(Bike173);
			totalbike = 3;
			break;
		case 18:

			PlayerPrefs.SetInt ("MyTruck", 2);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos18 = new Vector3 (211.95f, -39.01624f, 64.02f); 
			Vector3 P18 = new Vector3 (253.4f, -47.89f, 11f); 
			Vector3 Zoo18 = new Vector3 (336f, -47.89f, -55.7f); 
			VehiclePosition (VehiclePos18, 110.72f, P18, -90, Zoo18, 180);


		

			// Two bikes face 180 and the third faces -90 at a different Z; level 24 reuses these
			// three placements.
			GameObject Bike181=Instantiate(Bike_Obj[0], new Vector3(254.63f, -47.23f, 72.54f), Quaternion.Euler(0, 180,0) );
			GameObject Bike182=Instantiate(Bike_Obj[2], new Vector3(247.17f, -47.23f, 72.54f), Quaternion.Euler(0, 180,0) );
			GameObject Bike183=Instantiate(Bike_Obj[4], new Vector3(271.98f, -47.23f, 34.53f), Quaternion.Euler(0, -90,0) );
			totalbike = 3;
			Bikelist.Add(Bike181);
			Bikelist.Add(Bike182);
			Bikelist.Add(Bike183);

			Instantiate(Arrow_Obj[0], new Vector3(262.2f, -38.80f, 48.2f), Quaternion.Euler(0, 0, 90));

			Instantiate(Arrow_Obj[1], new Vector3(248.8f, -40.6f, -34.51f), Quaternion.Euler(0, -90, -90));
			Instantiate(Arrow_Obj[1], new Vector3(275.6f, -40.6f, -34.51f), Quaternion.Euler(0, -90, -90));
			Instantiate(Arrow_Obj[1], new Vector3(327.7f, -40.6f, -25.6f), Quaternion.Euler(0, 0, 90));
			Instantiate(Arrow_Obj[1], new Vector3(316.9f, -40.6f, -62.5f), Quaternion.Euler(0, -90, -90));
			break;
		case 19:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos19 = new Vector3 (170.97f, -45.9672f, -115.8f); 
			Vector3 P19 = new Vector3 (-12.1f, -47.89f, -50.2f); 
			Vector3 Zoo19 = new Vector3 (-176.1f, -47.89f, -262.4f); 
			VehiclePosition (VehiclePos19, 0, P19, -90, Zoo19, 0);


		
			GameObject Bike191=Instantiate(Bike_Obj[0], new Vector3(-13.53f, -47.422f, -19.61f), Quaternion.Euler(0, 180,0) );
			GameObject Bike192=Instantiate(Bike_Obj[4], new Vector3(-18.73f, -47.404f, -22.31f), Quaternion.Euler(0, 180,0) );
			GameObject Bike193=Instantiate(Bike_Obj[2], new Vector3(-16.63f, -47.471f, -21.01f), Quaternion.Euler(0, 180,0) );
			Bikelist.Add(Bike191);
			Bikelist.Add(Bike192);
			Bikelist.Add(Bike193);
			totalbike = 3;
			break;
		case 20:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos20 = new Vector3 (121.6f, -45.28186f, -173.7f); 
			Vector3 P20 = new Vector3 (-45.9f, -47.89f, -131.1f); 
			Vector3 Zoo20 = new Vector3 (-359.27f, -47.89f, -100.72f); 
			VehiclePosition (VehiclePos20, -90, P20, 0, Zoo20, 270);


		

			GameObject Bike201=Instantiate(Bike_Obj[2], new Vector3(-29.74f, -47.422f, -150.34f), Quaternion.Euler(0, -36.5f,0) );
			GameObject Bike202=Instantiate(Bike_Obj[3], new Vector3(-27.53f, -47.422f, -148.7f), Quaternion.Euler(0, -36.5f,0) );
			GameObject Bike203=Instantiate(Bike_Obj[1], new Vector3(-24.78f, -47.422f, -146.67f), Quaternion.Euler(0, -36.5f,0) );
			Bikelist.Add(Bike201);
			Bikelist.Add(Bike202);
			Bikelist.Add(Bike203);
			totalbike = 3;
			break;
		case 21:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos21 = new Vector3 (-8.23f, -45.9672f, -221.49f); 
			Vector3 P21 = new Vector3 (12.4f, -47.89f, -28.1f); 
			Vector3 Zoo21 = new Vector3 (165.9f, -47.89f, -103.8f); 
			VehiclePosition (VehiclePos21, 0, P21, 180, Zoo21, -90);


		

			GameObject Bike211=Instantiate(Bike_Obj[1], new Vector3(-21.6f, -47.422f, -19.7f), Quaternion.Euler(0, 104.3f,0) );
			GameObject Bike212=Instantiate(Bike_Obj[3], new Vector3(-27.14f, -47.404f, -23.74f), Quaternion.Euler(0, 104.3f,0) );
			GameObject Bike213=Instantiate(Bike_Obj[0], new Vector3(-24.7f, -47.471f, -21.1f), Quaternion.Euler(0, 104.3f,0) );
			Bikelist.Add(Bike211);
			Bikelist.Add(Bike212);
			Bikelist.Add(Bike213);
			totalbike = 3;
			break;
		case 22:
			PlayerPrefs.SetInt ("MyTruck", 0);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos22 = new Vector3 (-85.9f, -45.28186f, -173.7f); 
			Vector3 P22 = new Vector3 (-222.35f, -47.89f, -309.42f); 
			Vector3 Zoo22 = new Vector3 (-354.8f, -47.89f, -101.84f); 
			VehiclePosition (VehiclePos22, -180, P22, 0, Zoo22, 90);


		

			GameObject Bike221=Instantiate(Bike_Obj[0], new Vector3(-190.06f, -47.422f, -311.62f), Quaternion.Euler(0, -101.8f,0) );
			GameObject Bike222=Instantiate(Bike_Obj[4], new Vector3(-189.44f, -47.422f, -314.61f), Quaternion.Euler(0, -101.8f,0) );
			GameObject Bike223=Instantiate(Bike_Obj[2], new Vector3(-190.79f, -47.422f, -308.16f), Quaternion.Euler(0, -101.8f,0) );
			Bikelist.Add(Bike221);
			Bikelist.Add(Bike222);
			Bikelist.Add(Bike223);
			totalbike = 3;
			break;
		case 23:
			PlayerPrefs.SetInt ("MyTruck", 1);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos23 = new Vector3 (-178.2f, -45.9672f, -83.5f); 
			Vector3 P23 = new Vector3 (-27.42f, -47.89f, -136.76f); 
			Vector3 Zoo23 = new Vector3 (141.2f, -47.89f, -219.6f); 
			VehiclePosition (VehiclePos23, 90, P23, 180, Zoo23, 180);


		

			GameObject Bike231=Instantiate(Bike_Obj[2], new Vector3(-40.31f, -47.422f, -144.61f), Quaternion.Euler(0, -8.88f,0) );
			GameObject Bike232=Instantiate(Bike_Obj[4], new Vector3(-46.71f, -47.404f, -146.05f), Quaternion.Euler(0, -8.88f,0) );
			GameObject Bike233=Instantiate(Bike_Obj[1], new Vector3(-43.61f, -47.471f, -144.75f), Quaternion.Euler(0, -8.88f,0) );
			Bikelist.Add(Bike231);
			Bikelist.Add(Bike232);
			Bikelist.Add(Bike233);
			totalbike = 3;
			break;
		case 24:
			PlayerPrefs.SetInt ("MyTruck", 2);
			SetParkingPlaceScale (PlayerPrefs.GetInt ("MyTruck"));



			Vector3 VehiclePos24 = new Vector3 (341.25f, -39.01624f, 57.61f); 
			// Parking and zoo positions and rotations match level 18; only the truck start
			// differs.
			Vector3 P24 = new Vector3 (253.4f, -47.89f, 11f); 
			Vector3 Zoo24 = new Vector3 (336f, -47.89f, -55.7f); 
			VehiclePosition (VehiclePos24, -90, P24, -90, Zoo24, 180);


		

			// The first three bikes repeat level 18's placements; two more are added, so Bike245
			// at index 4 is driven first.
			GameObject Bike241=Instantiate(Bike_Obj[0], new Vector3(254.63f, -47.23f, 72.54f), Quaternion.Euler(0, 180,0) );
			GameObject Bike242=Instantiate(Bike_Obj[2], new Vector3(247.17f, -47.23f, 72.54f), Quaternion.Euler(0, 180,0) );
			GameObject Bike243=Instantiate(Bike_Obj[4], new Vector3(271.98f, -47.23f, 34.53f), Quaternion.Euler(0, -90,0) );
			GameObject Bike244=Instantiate(Bike_Obj[3], new Vector3(271.47f, -47.23f, 71.63f), Quaternion.Euler(0, 180,0) );
			GameObject Bike245=Instantiate(Bike_Obj[1], new Vector3(240.91f, -47.23f, 72.27f), Quaternion.Euler(0, 180,0) );
			Bikelist.Add(Bike241);
			Bikelist.Add(Bike242);
			Bikelist.Add(Bike243);
			Bikelist.Add(Bike244);
			Bikelist.Add(Bike245);
			// Five bikes, so change_Bike must be called five times before control returns to the
			// truck.
			totalbike = 5;

			Instantiate(Arrow_Obj[0], new Vector3(312.3f, -38.80f, 40f), Quaternion.Euler(0, 101.88f, 90));

			Instantiate(Arrow_Obj[1], new Vector3(236.3f, -40.6f, 48.5f), Quaternion.Euler(0, 0, -90));
			Instantiate(Arrow_Obj[1], new Vector3(253.4f, -40.6f, -32.1f), Quaternion.Euler(0, -90, -90));
			Instantiate(Arrow_Obj[1], new Vector3(327.7f, -40.6f, -25.6f), Quaternion.Euler(0, 0, 90));
			Instantiate(Arrow_Obj[1], new Vector3(316.9f, -40.6f, -62.5f), Quaternion.Euler(0, -90, -90));

			break;
	}
}	
		
		



	/// <summary>
	/// Called when one bike is done. Needs totalbike of at least 1 on entry. Trace with 3 bikes:
	/// Active_Bike drives index 2; the first call leaves totalbike 2 and drives index 1; the second
	/// leaves 1 and drives index 0; the third reaches 0 and hands control back to the truck.
	/// </summary>
	public void change_Bike(){
		totalbike--;

		if (totalbike == 0) {

			// Tagging the truck "Player" on the way back undoes the "Untagged" that Active_Bike
			// gave it.
			GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt("MyTruck")].tag = "Player";
			Rcc_Cam.playerCar = GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].transform;
			// Points the mobile buttons' first controller at the truck so touch input drives it
			// again; it reads the controller from the playerCar just assigned above.
			PlayAreaTruck.GetComponent<RCC_MobileButtons> ().carControllers [0] = Rcc_Cam.playerCar.GetComponent<RCC_CarControllerV3> ();

			// Camera distance per truck: truck 0 gets 6.5 high and 21 back, truck 1 5.5 and 17,
			// truck 2 6.0 and 27; any other index keeps the bike values set earlier.
			if (PlayerPrefs.GetInt ("MyTruck") == 0) {

				Rcc_Cam.TPSHeight = 6.5f;
				Rcc_Cam.TPSDistance = 21f;


			} else if (PlayerPrefs.GetInt ("MyTruck") == 1) {

				Rcc_Cam.TPSHeight = 5.5f;
				Rcc_Cam.TPSDistance = 17f;


			} else if (PlayerPrefs.GetInt ("MyTruck") == 2) {

				Rcc_Cam.TPSHeight = 6.0f;
				Rcc_Cam.TPSDistance = 27f;
			}
			PlayAreaBike.enabled = false;
			PlayAreaTruck.enabled = true;
			// These truck calls run only after the canvases have switched back to truck mode.
			GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<Cardriver> ().MainGate_Anim ();
			GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
			GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].GetComponent<Cardriver> ().Slop_Disable ();

		} else {

			// Index totalbike - 1 is the next bike toward the front of Bikelist; turning off
			// isKinematic hands it to the physics engine so it can be driven.
			Bikelist [totalbike - 1].tag = "Player";
			Bikelist[totalbike - 1].GetComponent<Rigidbody>().isKinematic=false;
			Rcc_Cam.playerCar = Bikelist [totalbike - 1].transform;
			// ResetCamera comes after playerCar is changed so the camera resets onto the new bike.
			Rcc_Cam.ResetCamera ();

			// The controller is fetched through the bike's Bike component, which resolves on the
			// same GameObject, so each bike needs both a Bike and an RCC_CarControllerV3.
			Bikelist [totalbike - 1].GetComponent<Bike> ().GetComponent<RCC_CarControllerV3> ().enabled = true;
			Bikelist [totalbike - 1].GetComponent<Bike> ().GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
			Bikelist [totalbike - 1].GetComponent<Bike> ().GetComponent<RCC_CarControllerV3> ().semiAutomaticGear = true;
			// The bike camera sits far closer than any truck setting; these differ slightly from
			// Active_Bike's 1.3 and 3.
			Rcc_Cam.TPSHeight = 1.35f;
			Rcc_Cam.TPSDistance = 3.5f;

		}
	}

	/// <summary>
	/// Switches from truck to the first bike. It does not change totalbike, so the bike driven is
	/// the last one in Bikelist, and the next change_Bike call moves to the one before it. Needs
	/// setlevel to have added bikes.
	/// </summary>
	public void Active_Bike(){

		PlayAreaTruck.enabled = false;
		PlayAreaBike.enabled = true;
		// Untagging the truck leaves the bike as the only object tagged "Player" among the two.
		GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt("MyTruck")].tag = "Untagged";
		Bikelist [totalbike - 1].GetComponent<Rigidbody>().isKinematic=false;
		Bikelist [totalbike - 1].tag = "Player";
		Bikelist [totalbike - 1].GetComponent<Bike> ().GetComponent<RCC_CarControllerV3> ().enabled = true;
		Bikelist [totalbike - 1].GetComponent<Bike> ().GetComponent<RCC_CarControllerV3> ().semiAutomaticGear = true;
		Bikelist [totalbike - 1].GetComponent<Bike> ().GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
		Rcc_Cam.playerCar = Bikelist [totalbike - 1].transform;
		Rcc_Cam.ResetCamera ();
		// Slightly lower and closer than the 1.35 and 3.5 change_Bike uses for later bikes.
		Rcc_Cam.TPSHeight = 1.3f;
		Rcc_Cam.TPSDistance = 3f;
	}
	/// <summary>
	/// Places the current truck, spawns the parking and zoo copies with the given Y rotations, then
	/// activates and loads this level's checkpoints. Rotations are only around Y; X and Z stay 0.
	/// </summary>
	void VehiclePosition(Vector3 VehiclePos, float RotV_Y, Vector3 ParkingPos,float RotP_Y, Vector3 ZooPos, float RotZ_Y)
	{
		GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].transform.position = VehiclePos;
		GetComponent<BRAVELINSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyTruck")].transform.rotation = Quaternion.Euler (0, RotV_Y, 0);
		Instantiate (ParkingPlace, ParkingPos, Quaternion.Euler (0, RotP_Y, 0));
		Instantiate (Zoopark, ZooPos, Quaternion.Euler (0, RotZ_Y, 0));

		// The level's group must be activated before CheckPoint runs, because
		// GetComponentsInChildren without includeInactive skips objects that are inactive in the
		// hierarchy.
		AllCheckPoints [PlayerPrefs.GetInt ("Level") - 1].gameObject.SetActive (true);
		LevelCheckPoints = AllCheckPoints [PlayerPrefs.GetInt ("Level") - 1];

		CheckPoint();

	}

	void CheckPoint(){
		// The result includes LevelCheckPoints itself, and only exact "CheckPoint" names match, so
		// a child named differently is never part of the route.
		Transform[] AllChildren = LevelCheckPoints.GetComponentsInChildren<Transform>();
		// A new list replaces any previous one, so calling this again rebuilds the route from
		// scratch.
		CurrentCP = new List<Transform> ();
		for (int i = 0; i < AllChildren.Length; i++) {
			if (AllChildren [i].name == "CheckPoint") {
				CurrentCP.Add (AllChildren [i]);
			}
		}

		// All matched checkpoints are hidden first so that only the current one is visible.
		for (int i = 0; i < CurrentCP.Count; i++) {
			CurrentCP [i].gameObject.SetActive (false);
		}
		// Needs at least one match and CurrentCheckPoint inside the list; the shown one is also
		// tagged "CheckPoint", as ShowNextPoint does for each next one.
		CurrentCP [CurrentCheckPoint].gameObject.SetActive (true);
		CurrentCP [CurrentCheckPoint].gameObject.tag ="CheckPoint";

	}

	/// <summary>
	/// Trace with 3 checkpoints starting at 0: the first call hides 0 and shows 1; the second hides
	/// 1 and shows 2; the third hides 2, shows nothing and leaves the index at 3. A fourth call
	/// would index past the end of CurrentCP.
	/// </summary>
	public void ShowNextPoint(){
		CurrentCP [CurrentCheckPoint].gameObject.SetActive (false);
		if (CurrentCheckPoint + 1 < CurrentCP.Count) {
			CurrentCP [CurrentCheckPoint + 1].gameObject.tag ="CheckPoint";
			CurrentCP [CurrentCheckPoint + 1].gameObject.SetActive (true);

		}
		// Raised even when no next checkpoint exists, so after the last one CurrentCheckPoint
		// equals CurrentCP.Count.
		CurrentCheckPoint++;
	}


}
