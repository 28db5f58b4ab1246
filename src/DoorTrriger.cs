/*
 * Pins the truck in place when a Player-tagged collider enters this trigger. The truck becomes
 * kinematic with its Y position frozen, LiftObject gets a kinematic Rigidbody, and this trigger's
 * box collider switches off so it fires only once. Every frame, Rigid undoes all three once
 * Level.totalbike is zero.
 */
using UnityEngine;

public class DoorTrriger : MonoBehaviour {
public GameObject Truck;
    public GameObject LiftObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Rigid();
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            Truck.GetComponent<Rigidbody>().isKinematic = true;
            Truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
            LiftObject.AddComponent<Rigidbody>().isKinematic = true;
           GetComponent<BoxCollider>().enabled = false;

        }
    }
    public void  Rigid()
    {
        GameObject P = GameObject.FindGameObjectWithTag("MainCamera");
        Level LVLP = P.GetComponent<Level>();
        // This check runs every frame, so while totalbike is zero the truck is released again on
        // each frame.
        if (LVLP.totalbike == 0)
        {
            Destroy(LiftObject.GetComponent<Rigidbody>());
            Truck.GetComponent<Rigidbody>().isKinematic = false;
            Truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        }

    }
}
