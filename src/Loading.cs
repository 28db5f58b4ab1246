/*
 * Shows a timed loading screen while the scene "Transport mapNew" loads in the background, and
 * holds back its activation until a counter reaches 100. Start hides any banner ads, begins the
 * async load, then starts the StartCounter coroutine. That coroutine drives the fill image and the
 * percent text, and finally releases the scene. In mode 1 it also stores a per-level TargetTime in
 * PlayerPrefs before the new scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

  public Image LevelSCR;
  AsyncOperation ASY;
  float COUNTER;
  public Text countertxt;

  void Start() {

    // Restores normal time, since WaitForSeconds in StartCounter runs on scaled time and would
    // never elapse if an earlier scene left the game paused.
    Time.timeScale = 1;

    GameObject mobileObj = GameObject.Find("Mobile_AD");
    if (mobileObj) {

      GoogleMobileAdsDemoScript mobile = mobileObj.GetComponent<GoogleMobileAdsDemoScript> ();
      mobile.HideBannerTop ();
      mobile.HideBannerAds ();
    }



    ASY = SceneManager.LoadSceneAsync("Transport mapNew");
    // Holding activation keeps this screen up until StartCounter decides to switch, even if
    // loading finishes first.
    ASY.allowSceneActivation = false;

    StartCoroutine("StartCounter");

    if (PlayerPrefs.GetInt ("Mode") == 1) 
    {

      checkTime ();
    }

  }

  /// <summary>
  /// Each tick waits at least 0.01 s and at least one frame, so reaching 100 takes about a second,
  /// or longer at low frame rates.
  /// </summary>
  IEnumerator StartCounter() {
    while (true) {
      yield return new WaitForSeconds(0.01f);
      COUNTER++;

      // The counter maps to a 0..1 fill, for example 50 ticks give 0.5 and the text "50%".
      LevelSCR.fillAmount = COUNTER / 100;
      countertxt.text = "" + COUNTER + "%";

      if (COUNTER >= 100) {
        StopCoroutine("StartCounter");
        ASY.allowSceneActivation = true;
      }
    }
  }

  void checkTime () {

    // Levels outside 1 to 25 match no branch and leave any earlier TargetTime unchanged.
    int l = PlayerPrefs.GetInt ("Level");

    if (l == 1) 
    {
      PlayerPrefs.SetInt ("TargetTime", 145);
    } 
    else if (l == 2) 
    {
      PlayerPrefs.SetInt ("TargetTime", 280);
    }
    else if (l == 3) 
    {
      PlayerPrefs.SetInt ("TargetTime", 250);
    }
    else if (l == 4) 
    {
      PlayerPrefs.SetInt ("TargetTime", 240);
    }
    else if (l == 5) 
    {
      PlayerPrefs.SetInt ("TargetTime", 350);
    }
    else if (l == 6) 
    {
      PlayerPrefs.SetInt ("TargetTime", 310);
    }
    else if (l == 7) 
    {
      PlayerPrefs.SetInt ("TargetTime", 350);
    }
    else if (l == 8) 
    {
      PlayerPrefs.SetInt ("TargetTime", 205);
    }
    else if (l == 9) 
    {
      PlayerPrefs.SetInt ("TargetTime", 320);
    }
    else if (l == 10) 
    {
      PlayerPrefs.SetInt ("TargetTime", 400);
    }
    else if (l == 11) 
    {
      PlayerPrefs.SetInt ("TargetTime", 350);
    }
    else if (l == 12) 
    {
      PlayerPrefs.SetInt ("TargetTime", 330);
    }
    else if (l == 13) 
    {
      PlayerPrefs.SetInt ("TargetTime", 200);
    }
    else if (l == 14) 
    {
      PlayerPrefs.SetInt ("TargetTime", 350);
    }
    else if (l == 15) 
    {
      PlayerPrefs.SetInt ("TargetTime", 240);
    }
    else if (l == 16) 
    {
      PlayerPrefs.SetInt ("TargetTime", 330);
    }
    else if (l == 17) 
    {
      PlayerPrefs.SetInt ("TargetTime", 208);
    }
    else if (l == 18) 
    {
      PlayerPrefs.SetInt ("TargetTime", 205);
    }
    else if (l == 19) 
    {
      PlayerPrefs.SetInt ("TargetTime", 260);
    }
    else if (l == 20) 
    {
      PlayerPrefs.SetInt ("TargetTime", 350);
    }
    else if (l == 21) 
    {
      PlayerPrefs.SetInt ("TargetTime", 380);
    }
    else if (l == 22) 
    {
      PlayerPrefs.SetInt ("TargetTime", 295);
    }
    else if (l == 23) 
    {
      PlayerPrefs.SetInt ("TargetTime", 375);
    }
    else if (l == 24) 
    {
      PlayerPrefs.SetInt ("TargetTime", 210);
    }
    else if (l == 25) 
    {
      PlayerPrefs.SetInt ("TargetTime", 215);
    }
  }
}
