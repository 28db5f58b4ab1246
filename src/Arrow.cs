/*
 * Turns this object every frame so that it faces whatever object is tagged CheckPoint.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	GameObject CheckPoint;
	
	void Start () {
	 
	}
	 
	void Update () {
		CheckPoint = GameObject.FindGameObjectWithTag("CheckPoint");
	if(CheckPoint){
		transform.LookAt(CheckPoint.transform);
		}
	}
}
