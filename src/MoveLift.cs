using UnityEngine;

public class MoveLift : MonoBehaviour {

	public GameObject CranePark;

	public bool foo;

	 public Animation Anim ;

	 private int i;

	void Start () {
	foo = false ;
	}
	
	void Update () {
	
	}

	public void ReverseAnim()
	{
			foo = true ;
			Anim.CrossFade("Take 001") ;
			Anim["Take 001"].speed = -1 ;
	}

	public void pauseAnim()
	{
		foo = false ;
	}

	public void Resume()
	{
		Debug.Log ("Resume");
			foo = true;
			Anim.CrossFade ("Take 001");
			Anim ["Take 001"].speed = 1;
	}
}
