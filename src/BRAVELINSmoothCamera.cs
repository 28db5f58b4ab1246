/*
 * Activates the truck whose index is saved under MyTruck, hands it to RCC_Camera and follows it
 * with a damped chase camera. FixedUpdate picks the heading to follow from the truck's velocity.
 * LateUpdate eases yaw and height toward that heading plus the angle offset, places the camera
 * distance units away and looks at the truck. The view buttons set angle, height and distance per
 * truck and mark one of six icons green. Change_Truck steps the saved index and reloads the scene
 * so that Start picks the new truck.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BRAVELINSmoothCamera : MonoBehaviour {

	public Transform target;
	public int cc;
	public float distance = 11.0f;
	public float height = 5.0f;
	public float heightDamping = 5.0f;
	public float rotationDamping = 2.0f;
	public GameObject[] UserTruck ;
	

	/// <summary>
	/// Only y is used: it holds the yaw that FixedUpdate wants the camera to trail.
	/// </summary>
	private Vector3 rotationVector;

	public RawImage[] AngleImage;
	public Texture[] BlackAngleSpr;
	public Texture[] GreenAngleSpr;

	public RCC_Camera Rcc_Cam;

	/// <summary>
	/// Yaw offset in degrees added in LateUpdate: 0 puts the camera behind the truck, 180 in front
	/// of it, 90 on its left and -90 on its right.
	/// </summary>
	int angle;
	int truck;


	public void Start()
	{

		// A missing key reads as 0, which selects the first truck; the saved index must fall
		// inside UserTruck.
		int tempTruck = PlayerPrefs.GetInt ("MyTruck",0);

		foreach (GameObject t in UserTruck) {
			t.SetActive (false);
		}
		UserTruck [tempTruck].SetActive (true);
		target = UserTruck [tempTruck].transform;

		Rcc_Cam.playerCar = target;

		UserTruck[tempTruck].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();

		UserTruck[PlayerPrefs.GetInt("MyTruck")].GetComponent<RCC_CarControllerV3>().semiAutomaticGear = true;
		UserTruck[PlayerPrefs.GetInt("MyTruck")].GetComponent<RCC_CarControllerV3>().StartCoroutine ("ChangingGear",0);

		cameraSet();
	}

	/// <summary>
	/// Cycles the saved truck from 0 to 1 to 2 to 3 and back to 0, setting a camera height and
	/// distance for each; for example, saved 2 becomes 3 with height 2.5 and distance 7. Any other
	/// saved value matches no branch and is written back unchanged.
	/// </summary>
	public void Change_Truck()
	{
		truck = PlayerPrefs.GetInt ("MyTruck");
		if (truck == 0) {
			truck = 1;
			height = 8f;
			distance = 16f;
		} else if(truck == 1) {
			truck = 2; 
			height = 8f;
			distance = 16f;
		}else if(truck == 2) {
			truck = 3; 
			height = 2.5f;
			distance = 7;
		}else if(truck == 3) {
			truck = 0;
			height = 8f;
			distance = 16f;
		}

		PlayerPrefs.SetInt ("MyTruck", truck);

		// LoadScene only swaps scenes at the end of this frame, so the activation below still runs
		// on objects that are about to be replaced, and the reloaded scene's Start reads the index
		// saved above.
		Restart ();

		foreach (GameObject t in UserTruck) {
			t.SetActive (false);
		}
			UserTruck [truck].SetActive (true);
			target = UserTruck [truck].transform;

		UserTruck [truck].GetComponent<RCC_CarControllerV3> ().KillOrStartEngine ();

		cameraSet();

	}

	public void Restart()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Transport mapNew");

	}

	public void Controller()
	{

		int controller = PlayerPrefs.GetInt("Controller");
		Debug.Log (controller);
		if (controller == 0) {
			PlayerPrefs.SetInt("Controller",0);
		}
			else if (controller == 1) {
			PlayerPrefs.SetInt("Controller",1);
			}
			else if (controller == 2) {
			PlayerPrefs.SetInt("Controller",2);
			}
		
	}

	public void cameraSet()
	{

	}

	void ClickSound()
	{
		int suSound = PlayerPrefs.GetInt("sound2");
		if (suSound != 1)
		{

		}
	}

	//angle
	public void TopViewClick()
	{
		
		int truckType = PlayerPrefs.GetInt ("MyTruck");
		if (truckType == 0) {
			angle = 0;
			// Zero distance puts the camera straight above the truck, so LookAt points it
			// downward.
			distance = 0;
			height = 8f;

			// AngleImage, BlackAngleSpr and GreenAngleSpr need six entries each: slot 0 is top, 1
			// down, 2 left, 3 up, 4 right and 5 the in-truck camera.
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [0].texture = GreenAngleSpr [0];
		} else {
			angle = 0;
			distance = 0;
			height = 12;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [0].texture = GreenAngleSpr [0];
		}
	}

	public void DownViewClick()
	{
		
		int truckType = PlayerPrefs.GetInt ("MyTruck");
		if (truckType == 0) {
			height = 3.2f;
			distance = 6.3f;
			angle = 0;

			// Turns off the first Camera in the truck's hierarchy; Child_Cam turns it back on.
			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [1].texture = GreenAngleSpr [1];
		} else {
			height = 4;
			distance = 8;
			angle = 0;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [1].texture = GreenAngleSpr [1];
		}

	}

	public void LeftViewClick()
	{
		int truckType = PlayerPrefs.GetInt ("MyTruck");
		if (truckType == 0) {
			angle = 90;
			height = 3f;
			distance = 6;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [2].texture = GreenAngleSpr [2];
		} else {
			angle = 90;
			height = 4;
			distance = 8;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [2].texture = GreenAngleSpr [2];
		}

	}

	public void UpViewClick()
	{
		
		int truckType = PlayerPrefs.GetInt ("MyTruck");
		if (truckType == 0) {
			angle = 180;
			height = 3f;
			distance =6;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [3].texture = GreenAngleSpr [3];
		} else {
			angle = 180;
			height = 4;
			distance =8;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [3].texture = GreenAngleSpr [3];
		}
	}

	public void RightViewClick()
	{
		
		int truckType = PlayerPrefs.GetInt ("MyTruck");
		if (truckType == 0) {
			angle = -90;
			height = 3f;
			distance = 6;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [4].texture = GreenAngleSpr [4];
		} else {
			angle = -90;
			height = 4;
			distance = 8;

			target.GetComponentInChildren<Camera> ().enabled = false;
			for (int i = 0; i < 6; i++) {
				AngleImage [i].texture = BlackAngleSpr [i];
			}
			AngleImage [4].texture = GreenAngleSpr [4];
		}

	}
	public void Child_Cam()
	{
		target.GetComponentInChildren<Camera> ().enabled = true;// car back camera active
		for (int i = 0; i < 6; i++) {
			AngleImage [i].texture = BlackAngleSpr [i];
		}
		AngleImage [5].texture = GreenAngleSpr [5];
	}

	void FixedUpdate ()
	{
		

		if (target) {
			// A backward local speed above 0.5 counts as reversing: at yaw 30 the followed heading
			// becomes 210, which swings the camera round to trail the direction of travel. The
			// target needs a Rigidbody.
			if (target.InverseTransformDirection (target.GetComponent<Rigidbody> ().velocity).z < -0.5f)
				rotationVector.y = target.eulerAngles.y + 180;
			else
				rotationVector.y = target.eulerAngles.y;
		}
	} 
	void LateUpdate () {
		if (!target)
			return;
		var wantedRotationAngle = rotationVector.y + angle ;
		var wantedHeight =  target.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// The lerp factor is damping times frame time: with rotationDamping 2 at 0.02 s, yaw
		// closes 4% of a 90-degree gap, or 3.6 degrees, and with heightDamping 5 a 10-unit height
		// gap closes by 1.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Starts at the truck, replaces y with the eased height, then backs off distance units
		// along the eased yaw; the offset stays horizontal because the rotation is yaw only.
		transform.position = target.position;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.LookAt (target);

	}
}
