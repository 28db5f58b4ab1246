using UnityEngine;

public class StopLiftAnimation : MonoBehaviour {

	public MoveLift move;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("StopAnim")) {
			Debug.Log (col.gameObject.name);
			if (move.moving == false) {
				move.Anim ["Take 001"].speed = 0f;
			
			}
		}
	}
}
