/*
 * Keeps one persistent set of AudioSources for menu music, the play-area track, button clicks,
 * coins, hit sounds and the horn, and each method starts or stops one of them. Play_Area reaches
 * it by finding the object named forSound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGSound : MonoBehaviour {

	public AudioSource BackGroundSound;
	public AudioSource BTSound;

	public AudioSource playarea1;

	public AudioSource ManHit;
	public AudioSource GirlHit;
	public AudioSource  Horn;
	public AudioSource Coin;

	static BGSound instance = null;

	public static BGSound Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		// A copy that arrives with a reloaded scene destroys its own object, so the first instance
		// is the only one that survives scene changes.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	public void bgPlay()
	{
		BackGroundSound.Play ();
	}

	public void bgStop()
	{
		BackGroundSound.Stop ();
	}
		
	public void playAreaPlay()
	{
		playarea1.Play ();

	}
	public void playAreaStop()
	{
		playarea1.Stop ();
	}

	public void BTEffect()
	{
		BTSound.Play ();
	}

	public void Coin_S()
	{
		Coin.Play ();
	}

	public void Man_Hit()
	{
		ManHit.Play ();
	}

	public void Girl_Hit()
	{
		GirlHit.Play ();
	}
	public void HornC()
	{
		Horn.Play ();
	}
	public void SHorn()
	{
		Horn.Stop ();
	}

}
