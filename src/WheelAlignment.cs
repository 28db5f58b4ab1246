/*
 * Makes a wheel mesh follow its WheelCollider: steering comes from steerAngle, and spin
 * accumulates rpm times 6, which is degrees per second.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour {

	public WheelCollider correspondingCollider;
	
	public float rotationValue;

	public float tresHold = 0.55f;

	RaycastHit hit;

	Vector3 wheelPos;

	void Update () {

		transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler(rotationValue, correspondingCollider.steerAngle, 0);		
		rotationValue += correspondingCollider.rpm * 6 * Time.deltaTime;
		
	}
}
