/*
 * Plays the lift's Take 001 clip forward in Resume or backward in ReverseAnim by setting its speed
 * to 1 or -1, and tracks a moving flag that pauseAnim clears.
 */
using UnityEngine;

public class MoveLift : MonoBehaviour {

	public GameObject CranePark;

	public bool moving;

	 public Animation Anim ;

	 private int i;

	void Start () {
	moving = false ;
	}
	
	void Update () {
	
	}

	public void ReverseAnim()
	{
			moving = true ;
			Anim.CrossFade("Take 001") ;
			Anim["Take 001"].speed = -1 ;
	}

	public void pauseAnim()
	{
		moving = false ;
	}

	public void Resume()
	{
		Debug.Log ("Resume");
			moving = true;
			Anim.CrossFade ("Take 001");
			Anim ["Take 001"].speed = 1;
	}
}
