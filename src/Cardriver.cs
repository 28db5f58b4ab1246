/*
 * Runs the player truck's game flow from its wheel contacts and collisions. While the truck is
 * slow and all four wheels touch the same tagged ground, a shared loading bar fills. On Parking
 * ground a full bar opens the gate, shows the first carried item and later asks Level to activate
 * a bike. On Zoopark ground a full bar wins, but only once Level.totalbike is zero. Hits on tagged
 * obstacles lower the CarLife fill, and a low fill ends the game. Animal_Collide advances the
 * index i, which also decides which door CloSe_Door closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Cardriver : MonoBehaviour {
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    /// <summary>
    /// While true, a finished parking bar may trigger its zone's action. It is set false after a
    /// zone completes and back to true once the wheels stand on other ground.
    /// </summary>
    public bool hited;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
     public Level Lvl;
    public GameObject[] ParkAnimalinTruck;
	public GameObject  Slop;
	public GameObject ParkLoding;
	public Image ParklodingImg;
	public Image CarLife;
	/// <summary>
	/// Damage per hit: 0.5 in mode 1 and 0.2 in mode 2. Any other mode leaves it at 0, so hits cost
	/// nothing.
	/// </summary>
	float  Life;
    public static bool Crash=true;
    public GameObject CarPark;
    /// <summary>
    /// Index into ParkAnimalinTruck of the item currently shown, starting at 0.
    /// </summary>
    int i;
    void Start()
    {
		if (PlayerPrefs.GetInt("Mode") == 1) {
				Life = 0.5f;
		} else if (PlayerPrefs.GetInt("Mode") == 2) {
			Life = 0.2f;
		}
		ParkLoding.SetActive (false);

        hited = true;
        i = 0;

    }
    void Update()
    {
        gethited();
    }
    void gethited()
    {
        int truck = PlayerPrefs.GetInt("MyTruck");
        // Below speed 5 with all four wheels grounded, nothing else is checked. Otherwise no
        // branch runs, so the bar neither fills nor drains.
        if (GetComponent<RCC_CarControllerV3>().speed < 5 && RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR) && FrontLeftWheel.GetGroundHit(out WheelHitFL) && FrontRightWheel.GetGroundHit(out WheelHitFR))
        {
            if (WheelHitRL.collider.transform.tag == "Parking" && WheelHitRR.collider.transform.tag == "Parking" && WheelHitFL.collider.transform.tag == "Parking" && WheelHitFR.collider.transform.tag == "Parking")
            {
                if (hited)
                {
					if (!ParkLoding.activeSelf) {
						ParkLoding.SetActive (true);
					}

					if (ParklodingImg.fillAmount < 1) {
						// At 0.3 per second the bar fills from empty in about 3.3 seconds of
						// staying parked.
						ParklodingImg.fillAmount += 0.3f * Time.deltaTime;
					} else {
						ParkLoding.SetActive (false);
						// GameObject.Find matches only active objects by this exact name, so the
						// zone is hidden only if it is still active.
						GameObject parking = GameObject.Find("parkingplace(Clone)");
						if(parking){
							parking.SetActive(false); 
						}
						// Truck 2 is frozen in place while other trucks stay physical. The steps
						// after this run once in order: the gate animation, the slope after 3.2
						// seconds, the first carried item, and Active_Bike after 3 seconds.
						if (truck == 2) {
							GetComponent<Rigidbody> ().isKinematic = true;
						} else {
							GetComponent<Rigidbody> ().isKinematic = false;
						}
						GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();
						gameObject.GetComponentInChildren<Animation> ().Play ("Main_GateOpen");
						StartCoroutine ("SlopENBLE");
						ParkAnimalinTruck [0].SetActive (true);
						StartCoroutine ("Active_Anim");
						// Setting hited false stops this block from repeating until the wheels
						// leave Parking ground.
						hited = false;
					}

                }

            }
            else if (WheelHitRL.collider.transform.tag == "Zoopark" && WheelHitRR.collider.transform.tag == "Zoopark" && WheelHitFL.collider.transform.tag == "Zoopark" && WheelHitFR.collider.transform.tag == "Zoopark")
                {
				Debug.Log (gameObject.tag);
				if (hited) {
					
					// The win needs every bike delivered. Otherwise No_Bike is called and the
					// truck frozen on every frame it stands on the zone.
					if (Lvl.totalbike == 0) {

						if (!ParkLoding.activeSelf) {
							ParkLoding.SetActive (true);
						}

						if (ParklodingImg.fillAmount < 1) {
							// The bar is shared with Parking and drains only 0.1 per second away
							// from zones, so leftover fill shortens this five-second wait.
							ParklodingImg.fillAmount += 0.2f * Time.deltaTime;
						} else {
							ParkLoding.SetActive (false);
							GameObject Zoo = GameObject.Find ("Zooparking(Clone)");
							if (Zoo) {
								Zoo.SetActive (false);
							}
							GameObject P = GameObject.FindGameObjectWithTag ("MainCamera");
							if (P) {
								Play_Area PP = P.GetComponent<Play_Area> ();
								PP.Game_Win ();
								GetComponent<Rigidbody> ().isKinematic = false;
							}
							hited = false;
						}
					}else{
						GameObject P = GameObject.FindGameObjectWithTag("MainCamera");
						if (P) {
							Play_Area PP = P.GetComponent<Play_Area> ();
							PP.No_Bike();
							GetComponent<Rigidbody> ().isKinematic = true;
						}
					}
				}
			}
			else
			{
				// Any other ground re-arms both zones and slowly drains the bar.
				hited = true;
					if (ParklodingImg.fillAmount >0) {
						ParklodingImg.fillAmount -= 0.1f * Time.deltaTime;
					}
            }

        }

    }

    public void DoorAnim()
    {
        StartCoroutine("Anim");
    }

    /// <summary>
    /// Only for truck 1 with i at 0, plays three door animations three seconds apart.
    /// </summary>
    IEnumerator Anim()
    {
        int truck = PlayerPrefs.GetInt("MyTruck");
        if (truck == 1)
        {
            if (i == 0)
            {
                gameObject.GetComponentInChildren<Animation>().Play("Door3T2");

                yield return new WaitForSeconds(3);
                gameObject.GetComponentInChildren<Animation>().Play("Door2T2");
                yield return new WaitForSeconds(3);
                gameObject.GetComponentInChildren<Animation>().Play("Door1T2");
            }
            StopCoroutine("Anim");
        }
    }

    public void MainGate_Anim()
    {
        StartCoroutine("MAINGATE_Close");

    }


    IEnumerator MAINGATE_Close()
    {
        // The gate close animation starts half a second after MainGate_Anim is called.
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponentInChildren<Animation>().Play("Main_GateClose");
        StopCoroutine("MAINGATE_Close");
    }

    IEnumerator Active_Anim()
    {

        yield return new WaitForSeconds(3);
        GameObject P = GameObject.FindGameObjectWithTag("MainCamera");
        if(P)
        { Level LLL = P.GetComponent<Level>();
            LLL.Active_Bike();
        }
         

       StopCoroutine("Active_Anim");
    }

	IEnumerator SlopENBLE()
	{

		// The 3.2 second wait puts the slope after Active_Bike, which runs at 3 seconds.
		yield return new WaitForSeconds(3.2f);

		if (Slop) {
			Slop.SetActive (true);
		}
		StopCoroutine("SlopENBLE");
	}

	public void Slop_Disable(){
		if (Slop) {
			Slop.SetActive (false);
		}
	}

    /// <summary>
    /// Hides the current item and moves i forward only while bikes remain. Example: with length 3,
    /// i at 0 and totalbike 2, item 0 is hidden and item 1 shown. Once i reaches the array length,
    /// nothing new is shown.
    /// </summary>
    public void Animal_Collide()
    {
        ParkAnimalinTruck[i].SetActive(false);
        if (Lvl.totalbike > 0)
        {
            i++;
        }
        if (i < ParkAnimalinTruck.Length)
        {
            ParkAnimalinTruck[i].SetActive(true);

            if (PlayerPrefs.GetInt("MyTruck") == 2)
            {
                // For truck 2, CarPark is shown while bikes remain and hidden once totalbike is
                // zero.
                CarPark.SetActive(true);
                if (Lvl.totalbike == 0)
                {
                    CarPark.SetActive(false);
                }
            }
        }


    }


    public void CloSe_Door()
    {
        int truck = PlayerPrefs.GetInt("MyTruck");
        // Only truck 1 plays door animations. An i of 1 or 2 picks its own door, and any other
        // value, including 0 or 3, closes Door3T2.
        if (truck == 1)
        {
            if (i == 1)
            {
                gameObject.GetComponentInChildren<Animation>().Play("Door1T2Close");
            }
            else if (i == 2)
            {
                gameObject.GetComponentInChildren<Animation>().Play("Door2aT2Close");
            }
            else 
            {
                gameObject.GetComponentInChildren<Animation>().Play("Door3T2Close");
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {

        // Crash is static, shared by all instances, and set true on every collision.
        Crash = true;

		
        if (other.collider.CompareTag("City"))
        {
			// In mode 2 the fill goes 1, 0.8, 0.6, 0.4, 0.2, then near 0, so the fifth hit
			// calls Game_Over. In mode 1 the second hit does. Every later hit calls it again.
			CarLife.fillAmount -= Life;
			if (CarLife.fillAmount <= 0.1f) {

				GameObject P = GameObject.FindGameObjectWithTag ("MainCamera");
				if (P) {
					Play_Area PP = P.GetComponent<Play_Area> ();
					PP.Game_Over ();
				}
			
			}
           
        }
		else 	if (other.collider.CompareTag("Male"))
		{
				// Pedestrian hits first play a sound through the BGSound on the object named
				// forSound, if it exists, then take the same damage.
				GameObject G = GameObject.Find("forSound");
				if(G){
				BGSound BB =G.GetComponent<BGSound>();
				            BB.Man_Hit();
				}
			CarLife.fillAmount -= Life;
			if (CarLife.fillAmount <= 0.1f) {

				GameObject P = GameObject.FindGameObjectWithTag ("MainCamera");
				if (P) {
					Play_Area PP = P.GetComponent<Play_Area> ();
					PP.Game_Over ();
				}
			
			}
		}
			else 	if (other.collider.CompareTag("Female"))
		{
				GameObject G = GameObject.Find("forSound");
				if(G){
				BGSound BB =G.GetComponent<BGSound>();
				            BB.Girl_Hit();
				}
			CarLife.fillAmount -= Life;
				if (CarLife.fillAmount <= 0.1f) {

					GameObject P = GameObject.FindGameObjectWithTag ("MainCamera");
					if (P) {
						Play_Area PP = P.GetComponent<Play_Area> ();
						PP.Game_Over ();
					}

				}
					
		}
		else 	if (other.collider.CompareTag("AI_Car"))
		{
		
			CarLife.fillAmount -= Life;
			if (CarLife.fillAmount <= 0.1f) {

				GameObject P = GameObject.FindGameObjectWithTag ("MainCamera");
				if (P) {
					Play_Area PP = P.GetComponent<Play_Area> ();
					PP.Game_Over ();
				}

			}
		}
			
    }

    void OnTriggerEnter(Collider other)
    {
     // Passing a checkpoint asks the camera's Level to show the next point.
     if(other.CompareTag("CheckPoint"))
        {
            GameObject P = GameObject.FindGameObjectWithTag("MainCamera");
            if (P)
            {
                Level PP = P.GetComponent<Level>();
                PP.ShowNextPoint();
            }

        }
    }
}
