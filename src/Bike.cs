/*
 * Controls a loadable vehicle that starts frozen and cannot be driven. Each frame it reads the
 * ground hits of all four wheels to show or hide the lift and to ride on lifts. When it enters a
 * trigger tagged BikeParkT, it hands itself over to the level. A pooled copy is spawned under the
 * truck's load parent and this object is hidden. Then Level, Play_Area and the current truck's
 * Cardriver are told, in that order.
 */
using UnityEngine;
using System.Collections;

public class Bike : MonoBehaviour {
    public Transform prefab;
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    public bool hited;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    public GameObject LiftObject;
    public GameObject Liftc;
    // Use this for initialization
    void Start () {
        // The vehicle starts kinematic with its driving controller off, so it stays put until
        // other code enables it.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<RCC_CarControllerV3>().enabled = false;
        hited = true;
       GameObject P = GameObject.FindGameObjectWithTag("MainCamera");
        if(P)
        {
            Play_Area PP = P.GetComponent<Play_Area>();
            // Liftc is taken from the main camera's Play_Area. If no MainCamera exists, the value
            // set in the inspector is kept and used by gethited.
            Liftc = PP.Lift;
Liftc.SetActive(false);
        }
       
    }
	
	// Update is called once per frame
	void Update () {
        gethited();
    }
    void gethited()
    {
        // The checks run only when the speed is below 5 and all four wheels touch ground. If any
        // wheel is airborne, the lift's visibility is left as it was.
        if (GetComponent<RCC_CarControllerV3>().speed < 5 && RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR) && FrontLeftWheel.GetGroundHit(out WheelHitFL) && FrontRightWheel.GetGroundHit(out WheelHitFR))
        {
            if (WheelHitRL.collider.gameObject.tag == "Carpark" && WheelHitRR.collider.gameObject.tag == "Carpark" && WheelHitFL.collider.gameObject.tag == "Carpark" && WheelHitFR.collider.gameObject.tag == "Carpark")
            {
                if (hited)
                {
                    Debug.Log(tag);
                    if (PlayerPrefs.GetInt("MyTruck") == 2)
                    {
                        Liftc.SetActive(true);
                    }
                }
            }
            else
            {
                // The lift is hidden as soon as any wheel is off Carpark ground, whatever truck is
                // chosen. Only truck choice 2 ever shows it.
                Liftc.SetActive(false);
            }
            if (WheelHitRL.collider.transform.tag == "Lift" && WheelHitRR.collider.transform.tag == "Lift" && WheelHitFL.collider.transform.tag == "Lift" && WheelHitFR.collider.transform.tag == "Lift")
            {
                // When all four wheels rest on Lift-tagged colliders, the vehicle becomes a child
                // of the front-left wheel's hit collider, so it moves with the lift.
                transform.SetParent(WheelHitFL.collider.gameObject.transform);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.GetComponent<Collider>().CompareTag("BikeParkT"))
        {

            // Control, physics and the collider are switched off and the tag cleared, so this
            // object no longer behaves as a drivable tagged vehicle.
            GetComponent<RCC_CarControllerV3>().enabled = false;
            GetComponent<Rigidbody>().isKinematic = true;
           GetComponent<BoxCollider>().enabled = false;
            gameObject.tag = "Untagged";

            GameObject P = GameObject.FindGameObjectWithTag("MainCamera");
            if(P)
            {
                Level LVL = P.GetComponent<Level>();
                if (PlayerPrefs.GetInt("MyTruck") == 2)
                {
                    // Only the entry at index totalbike minus 1 is reparented, so totalbike must
                    // be at least 1 here. With truck 2 the new parent is the trigger's own parent;
                    // otherwise it is the object tagged trailer.
                    LVL.Bikelist[LVL.totalbike - 1].transform.parent = other.transform.parent.transform;
                    // The pooled copy takes this object's position and rotation and is placed
                    // under the same parent as that list entry.
                    PoolBoss.Spawn(prefab, transform.position, transform.rotation, LVL.Bikelist[LVL.totalbike-1].transform.parent);

                }
                else
                {
                    LVL.Bikelist[LVL.totalbike - 1].transform.parent =GameObject.FindGameObjectWithTag("trailer").transform ;
                    PoolBoss.Spawn(prefab, transform.position, transform.rotation, LVL.Bikelist[LVL.totalbike - 1].transform.parent);
                }
                gameObject.SetActive(false);
                LVL.change_Bike();
                 Play_Area.BikePark = false;
                P.GetComponent<BRAVELINSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyTruck")].GetComponent<Cardriver>().Animal_Collide();
            }
        }
    }

    /// <summary>
    /// After two seconds, freezes this body, adds a kinematic Rigidbody to LiftObject and disables
    /// the driving controller.
    /// </summary>
    IEnumerator ParkLift()
    {
        yield return new WaitForSeconds(2);
        GetComponent<Rigidbody>().isKinematic = true;
        LiftObject.AddComponent<Rigidbody>().isKinematic =true;
        GetComponent<RCC_CarControllerV3>().enabled = false;
        StopCoroutine("ParkLift");
    }
}
