/*
 * Lets a vehicle ride along with a lift. Each frame, when all four wheels report ground contact
 * with Lift-tagged colliders, the vehicle is parented to the front-left wheel's hit collider. A
 * coroutine can also, after two seconds, freeze the vehicle's body, add a kinematic Rigidbody to
 * LiftObject and switch off the driving controller.
 */
using UnityEngine;
using System.Collections;

public class Car_Park : MonoBehaviour {

    WheelHit WheelHitFL;
    WheelHit WheelHitFR;
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    public GameObject LiftObject;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        gethited();
    }
    void gethited()
    {
        // If any wheel is off the ground, the whole check is skipped for that frame and the
        // current parent is kept.
        if (RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR) && FrontLeftWheel.GetGroundHit(out WheelHitFL) && FrontRightWheel.GetGroundHit(out WheelHitFR))
        {
            if (WheelHitRL.collider.transform.tag == "Lift" && WheelHitRR.collider.transform.tag == "Lift" && WheelHitFL.collider.transform.tag == "Lift" && WheelHitFR.collider.transform.tag == "Lift")
            {
                transform.SetParent(WheelHitFL.collider.gameObject.transform);
            }
        }
    }
    IEnumerator ParkLift()
    {
        yield return new WaitForSeconds(2);
        GetComponent<Rigidbody>().isKinematic = true;
        LiftObject.AddComponent<Rigidbody>().isKinematic = true;
        GetComponent<RCC_CarControllerV3>().enabled = false;
        StopCoroutine("ParkLift");
    }
}
