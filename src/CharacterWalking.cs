/*
 * Moves a pedestrian either around a waypoint loop built from pathGroup's children or straight
 * toward a tagged target, in the mode given by Current_Mode each time the object is enabled.
 * CheckMode sets the animation, rigidbody constraints, briefcase and whether the loop walk runs.
 * The walking modes also record a start pose and start AccidentCheck, which returns the character
 * there after ten seconds without movement. A collision with the Player plays a death, and once
 * the Player is over 30 units away the character is reset and walks again. TriggerEnter and
 * TriggerExit, called from a child trigger, pause and resume walking near traffic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterWalking : MonoBehaviour {

	public float speed = 2.0f;

	public float distance;
	private List< Transform > path;
	public Transform pathGroup;
	public int curentObj;

	private Vector3 MyLastPosition;

	public bool Walk = true;
	
	private float ResetTime = 10f;
	private bool Reset = true;

	private Vector3 MyStartPosition;
	private Quaternion MyStartRotation;

	private bool death;
	public Character_Mode Current_Mode;
	public enum Character_Mode {Idle , Walk , Walk_Briefcase, Run , Reaction , Run_Briefcase , Walk_From_Bus , Walk_into_Bus};
	public GameObject Briefcase;

	public Animation Child_Anim;

	bool WalkStop;

	public GameObject Take;
	public GameObject Drop;
	public bool Male;
	private Vector3 ChildPos;

	/// <summary>
	/// The path is built in Awake, before OnEnable runs CheckMode; without pathGroup no path is
	/// built.
	/// </summary>
	void Awake () {
		if(pathGroup) {
			GetPath ();
		}
	}

	void OnEnable()
	{
		CheckMode(Current_Mode);
	}

	public void CheckMode(Character_Mode CM)
	{
		if(CM == Character_Mode.Idle)
		{
			Walk = false;
			GetComponent<Animation>().CrossFade ("Idle");
			// Freezing every position and rotation axis keeps physics from moving an idle or
			// reacting character.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ;
			if(Briefcase)
			{
				Briefcase.SetActive(false);
			}
		}
		else if (CM == Character_Mode.Reaction)
		{
			Walk = false;
			GetComponent<Animation>().CrossFade ("Reaction");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ;
			if(Briefcase)
			{
				Briefcase.SetActive(false);
			}
		}
		else if(CM == Character_Mode.Walk)
		{
			Walk = true;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			// Walking modes freeze only X position and all rotation; Translate in Update moves the
			// Transform directly, so these constraints limit physics pushes, not the walk.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			// The pose recorded here is what ResetMe returns to.
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine("AccidentCheck");
			if(Briefcase)
			{
				Briefcase.SetActive(false);
			}
			if(Child_Anim)
			{
				Child_Anim.CrossFade ("Walk");
				// ChildPos saves the child's local position so AfterDeathReset can put it back
				// after its death animation.
				ChildPos = Child_Anim.transform.localPosition;
			}
		}
		else if (CM == Character_Mode.Walk_Briefcase)
		{
			Walk = true;
			GetComponent<Animation>().CrossFade ("Briefcase");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine("AccidentCheck");
			if(Briefcase)
			{
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
		}
		else if (CM == Character_Mode.Run)
		{
			Walk = true;
			// Only Run, Run_Briefcase and the bus modes assign speed, so a value set here carries
			// into later mode changes.
			speed = 3.0f;
			GetComponent<Animation>().CrossFade ("Run");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine("AccidentCheck");
			if(Briefcase)
			{
				Briefcase.SetActive(false);
			}
		}
		else if (CM == Character_Mode.Run_Briefcase)
		{
			Walk = true;
			speed = 3.0f;
			GetComponent<Animation>().CrossFade ("Run");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine("AccidentCheck");
			if(Briefcase)
			{
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
		}
		else if (CM == Character_Mode.Walk_From_Bus)
		{
			// Bus modes leave Walk and Reset false: the loop walk is skipped, a Player collision
			// causes no death, and Update instead moves the character toward Drop or Take.
			Walk = false;	
			Reset = false;
			speed = 0.5F;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			// Unlike the other moving modes, Y position is frozen as well, so gravity does not
			// pull the character down.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			if(Briefcase)
			{
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
			// Random.Range with integers excludes the upper bound, so Val is 0, 1 or 2, picking
			// the drop point tagged 1P, 2P or 3P.
			int Val = Random.Range(0,3);
			if(Val == 0)
			{
				Drop = GameObject.FindGameObjectWithTag ("1P");
			}
			else if (Val == 1)
			{
				Drop = GameObject.FindGameObjectWithTag ("2P");
			}
			else if (Val == 2 || Val == 3)
			{
				Drop = GameObject.FindGameObjectWithTag ("3P");
			}
		}
		else if(CM == Character_Mode.Walk_into_Bus)
		{
			Walk = false;	
			Reset = false;
			speed = 0.5F;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			if(Briefcase)
			{
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
			// Targets the first object found with the Charac_Point tag; OnTriggerEnter deactivates
			// the character when it reaches it.
			Take = GameObject.FindGameObjectWithTag ("Charac_Point");
		}
	}

	void GetPath ()
	{
		Transform[] Path = pathGroup.GetComponentsInChildren<Transform> ();
		path = new List<Transform>();
		foreach (Transform pathway in Path) {
			if(pathway != pathGroup)
			{
				path.Add(pathway);
			}
		}
	}

	/// <summary>
	/// Advances once the character is closer than distance to the current waypoint and wraps to 0
	/// after the last, making the walk a loop; unlike AI_Car, distance here includes height.
	/// </summary>
	void GetSteer ()
	{
		float Dist = Vector3.Distance (transform.position , path[curentObj].position);
		if (Dist < distance) {
			curentObj++;
		}
		if (curentObj >= path.Count) {
			curentObj = 0;
		}
	}

	void Update () {
		if (Walk) {
			GetSteer ();
			// LookAt turns the whole body toward the waypoint, then Translate moves along the new
			// local forward; at the default speed of 2 that is 2 units per second.
			transform.LookAt (path [curentObj]);
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}
		// While dead, the Player is looked up by tag every frame; once it is more than 30 units
		// away the character is reset and revived.
		if (death) {
			GameObject Car = GameObject.FindGameObjectWithTag ("Player");
			float Dist = Vector3.Distance (transform.position , Car.transform.position);
			if(Dist > 30)
			{
				ResetMe ();
				AfterDeathReset ();
				death = false;
			}
		}
		// Take is followed in preference to Drop, and this movement runs whether or not Walk is
		// set.
		if(Take)
		{
			transform.LookAt (Take.transform);
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}
		else if (Drop) {
			transform.LookAt (Drop.transform);
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}
	}

	/// <summary>
	/// Disables the child named Trigger and the capsule collider so the body stops neither traffic
	/// nor physics, and stops AccidentCheck so a motionless body is not reset.
	/// </summary>
	public void Call_Death()
	{
		Walk = false;
		death = true;
		Transform Trig = transform.Find ("Trigger");
		if (Trig) {
			Trig.gameObject.SetActive (false);
		}
		GetComponent<Animation>().CrossFade ("Death");
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		GetComponent<CapsuleCollider>().enabled = false;
		StopCoroutine("AccidentCheck");
		if(Briefcase)
		{
			Briefcase.GetComponent<Animation>().Stop ();
		}
		if(Child_Anim)
		{
			Child_Anim.CrossFade ("Death");
		}
	}

	/// <summary>
	/// Undoes Call_Death: restores the trigger, collider, walk constraints and AccidentCheck, picks
	/// the Briefcase animation only when the case is active, and sets the tag from Male.
	/// </summary>
	public void AfterDeathReset()
	{
		Transform Trig = transform.Find ("Trigger");
		if (Trig) {
			Trig.gameObject.SetActive (true);
		}
		StartCoroutine("AccidentCheck");
		Walk = true;
		Reset = true;
		if(Briefcase && Briefcase.activeSelf)
		{
			Briefcase.GetComponent<Animation>().Play ();
			GetComponent<Animation>().CrossFade ("Briefcase");
		}
		else
		{
			GetComponent<Animation>().CrossFade ("Walk");
		}
		if(Child_Anim)
		{
			Child_Anim.CrossFade ("Walk");
			Child_Anim.transform.localPosition = ChildPos;
		}
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		GetComponent<CapsuleCollider>().enabled = true;
		if(Male)
		{
			transform.tag = "Character_Male";
		}
		else
		{
			transform.tag = "Character_FeMale";
		}
	}

	/// <summary>
	/// Restarts at waypoint 0, not the inspector's curentObj, and at the pose stored by the last
	/// walking CheckMode.
	/// </summary>
	public void ResetMe()
	{
		transform.position = MyStartPosition;
		transform.rotation = MyStartRotation;
		curentObj = 0;
		GetComponent<Animation>().CrossFade ("Walk");
		if(Briefcase)
		{
			Briefcase.GetComponent<Animation>().Play ();
		}
		if(Child_Anim)
		{
			Child_Anim.CrossFade ("Walk");
		}
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
	}

	/// <summary>
	/// Uses Vector3 ==, which in Unity tolerates only tiny differences, so any visible movement
	/// within the ten seconds avoids a reset.
	/// </summary>
	IEnumerator AccidentCheck()
	{
		while (true) {
			yield return new WaitForSeconds (ResetTime);
			
			if (MyLastPosition == this.transform.position)
			{
				ResetMe ();
			}
			MyLastPosition = this.transform.position;
		}
	}
	
	void OnCollisionEnter (Collision other)
	{
		// Clearing Reset means only the first Player hit causes a death until AfterDeathReset sets
		// it again.
		if (Reset && other.collider.CompareTag("Player")) {
			Call_Death();
			Reset = false;
		}
	}
	void OnTriggerEnter (Collider other)
	{
		// Reaching a drop point tagged 1P, 2P or 3P, or the Charac_Point target, clears the target
		// and deactivates the character.
		if(Drop)
		{
		if(other.CompareTag("1P") || other.CompareTag("2P") || other.CompareTag("3P"))
		{
			Drop = null;
			this.gameObject.SetActive(false);
		}
		}
		else if(Take)
		{
			if(other.CompareTag ("Charac_Point"))
			{
				Take = null;
				this.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Pauses only a walking character whose Reset is set; WalkStop records that this pause came
	/// from here, so TriggerExit resumes only pauses it started.
	/// </summary>
	public void TriggerEnter()
	{
		if (Reset && Walk)
		{
			Walk = false;
			WalkStop = true;
			GetComponent<Animation>().CrossFade ("Idle");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			StopCoroutine("AccidentCheck");
			if(Briefcase)
			{
				Briefcase.GetComponent<Animation>().Stop();
			}
			if(Child_Anim)
			{
				Child_Anim.CrossFade ("Idle");
			}
		}
	}

	public void TriggerExit()
	{
		if (WalkStop)
		{
				Walk = true;
			WalkStop = false;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			StartCoroutine("AccidentCheck");
			if(Briefcase)
			{
				Briefcase.GetComponent<Animation>().Play ();
			}
			if(Child_Anim)
			{
				Child_Anim.CrossFade ("Walk");
			}
		}
	}
}
