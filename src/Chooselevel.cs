/*
 * Shows a level-select screen driven by PlayerPrefs: the coin total is refreshed every frame, star
 * and lock images are set once in Start, and loading a level is gated by unlockLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Chooselevel : MonoBehaviour {

	public RawImage[] Lock;
	public Text CoinBox;
	public RawImage[] StarImg;
	public Texture[] StarTex;

	// Use this for initialization
	void Start () {
		int totalCoin = PlayerPrefs.GetInt ("Total_Coin");
		CoinBox.text = totalCoin.ToString ();
		SetStars ();
		setStar_LockTexture ();
		GameObject mobileAD= GameObject.Find("Mobile_AD");
		if(mobileAD){
			GoogleMobileAdsDemoScript ggds=mobileAD.GetComponent<GoogleMobileAdsDemoScript>();
			ggds.ShowBannerAds ();
		}
	}

	//set level star.
	void SetStars()
	{
		int unlockLevel = PlayerPrefs.GetInt ("unlockLevel");
		// Index i is level i+1, so StarImg and Lock need at least unlockLevel entries.
		for (int i=0; i<unlockLevel; i++) {
			if(PlayerPrefs.GetInt("LevelStar_"+(i+1))!=0){
				// A stored count of 2 picks StarTex[1]; zero keeps the default image.
				StarImg[i].texture=StarTex[PlayerPrefs.GetInt("LevelStar_"+(i+1))-1];
			}
		}
	}

	// Update is called once per frame
	void Update () {
		int totalCoin = PlayerPrefs.GetInt ("Total_Coin");
		CoinBox.text = totalCoin.ToString ();
	
	}

	//hide the lock images of all unlocked levels.
	void setStar_LockTexture()
	{
		int unlockLevel = PlayerPrefs.GetInt ("unlockLevel");
		for (int i=0; i<unlockLevel; i++) {
			Lock[i].enabled=false;
		}
	}

	public void LevelClick(int LevelNumber)
	{
		// With unlockLevel 4, clicking level 5 does nothing, while level 4 stores Level=4 and then
		// loads the scene.
		if(PlayerPrefs.GetInt("unlockLevel")>=LevelNumber){
			PlayerPrefs.SetInt("Level",LevelNumber);
			SceneManager.LoadScene("Loading...");
		}
	}

	public void Back_Button()
	{
		SceneManager.LoadScene ("Choose_mode");
	}
}
