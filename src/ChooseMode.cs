/*
 * Runs the mode-selection screen: it shows the Total_Coin balance every frame, saves the chosen
 * mode in PlayerPrefs and loads Choose_Level, and opens or closes the free-coin and no-connection
 * canvases. Watching a video first checks connectivity with a web request; on success the reward
 * call is made and the free button is locked for ten seconds, otherwise the no-connection canvas
 * is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChooseMode : MonoBehaviour {
	public Text CoinBox;

	public Canvas Free_Coin;
	public Canvas NO_Internet;
    public Button FreeButton;
    void Start () {
		GameObject Mobile_Ad = GameObject.Find ("Mobile_AD");
		if (Mobile_Ad) {
			GoogleMobileAdsDemoScript Ad = Mobile_Ad.GetComponent<GoogleMobileAdsDemoScript>();
			Ad.ShowBannerAds ();
		}
	}
		
	void Update () {
		int Coins = PlayerPrefs.GetInt ("Total_Coin");
		CoinBox.text = Coins.ToString ();
	}

    public void Back_Click()
    {
        SceneManager.LoadScene("Splace");
    }
	public void Deluxe_Mode()
	{
		// Mode is saved before the scene load so it is available after Choose_Level opens.
		PlayerPrefs.SetInt ("Mode" , 1);
		SceneManager.LoadScene ("Choose_Level");
	}

	public void Kids_Mode()
	{
		PlayerPrefs.SetInt ("Mode" , 2);
		SceneManager.LoadScene ("Choose_Level");
	}

	public void FRee_Coin()
	{
		Free_Coin.enabled = true;
	}

	public void Close_Free()
	{
		Free_Coin.enabled = false;
	}

	public void Ok_NoINter()
	{
		NO_Internet.enabled = false;
	}

	public void Watch_Video_Click()
	{
		Free_Coin.enabled = false;
		StartCoroutine("CheckInternetConnection");
	}
	
	IEnumerator CheckInternetConnection(){
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error == null) {
			GameObject Mobile_Ad = GameObject.Find ("Mobile_AD");
			if (Mobile_Ad) {
				GoogleMobileAdsDemoScript Ad = Mobile_Ad.GetComponent<GoogleMobileAdsDemoScript>();
				Ad.Show_R ();
			}
            FreeButton.interactable = false;
            StartCoroutine("FreebuttonF");
        } else {
			NO_Internet.enabled = true;
		}
		StopCoroutine("CheckInternetConnection");
	}
    IEnumerator FreebuttonF()
    {
        yield return new WaitForSeconds(10f);
        FreeButton.interactable = true;
        StopCoroutine("FreebuttonF");
    }
}
