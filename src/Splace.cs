/*
 * Runs the main menu. Every frame it copies the saved coin total into the coin label, and its
 * button handlers switch on or off the canvases for the settings, language, exit, social and
 * free-coin panels. State lasts between sessions in PlayerPrefs: "Controller" holds the chosen
 * control scheme, and "sound1", "soundImage" and "allSound" hold the music state that Start reads
 * to restore the sound textures. Start runs first-launch setup, restores the sound and controller
 * images, and then hides the banner ads after a short delay. Free coins follow the path
 * Watch_Video_Click, then CheckInternetConnection, then Show_R, and the free button stays locked
 * for ten seconds afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;


public class Splace : MonoBehaviour
{
    public Canvas ExitC, setting, LanguageC;
    /// <summary>
    /// Each RawImage is paired with a Texture array. For the three control buttons, index 1 is the
    /// selected look and index 0 the unselected look.
    /// </summary>
    public RawImage Arrow_Button;   //1
    public Texture[] ArrowT;
    public RawImage Sterring_Button;
    public Texture[] SterringT;
    public RawImage Tilt_Button;
    public Texture[] TiltT;
    /// <summary>
    /// For the two sound images, index 0 is shown when music is stopped and index 1 when it plays.
    /// </summary>
    public RawImage Sound;
    public Texture[] SoundT;
    public RawImage M_OnOff;
    public Texture[] M_OnoffT;

    public Canvas FaceBookC;
    // For FreeCoin
    public Canvas Free_Coin, NO_Internet;
    public Button FreeButton;
    public Text CoinBox;
    void Start()
    {
      // GetInt returns 0 for a missing key, so this branch runs only on first launch. musicOnOff
      // sees sound1 as 0, stops the music and writes sound1=1, allSound=1, soundImage=1. The next
      // two lines then reset sound1 and soundImage to 0, so the first launch ends with sound1=0,
      // soundImage=0 and allSound=1.
      int f = PlayerPrefs.GetInt("FCheck");
        if (f == 0)
        {
            musicOnOff();
            PlayerPrefs.SetInt("FCheck", 50);
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("soundImage", 0);


        }


        // WaitForSeconds in Hide and FreebuttonF uses scaled time, so both would never finish
        // while timeScale is 0.
        Time.timeScale = 1;
        // allSound stays 0 until musicOnOff has run once. In that case the sound images keep their
        // scene defaults.
        int allSound = PlayerPrefs.GetInt("allSound");
        if (allSound == 1)
        {

            // On first launch OneTimeSound is still 0, so VolumeONOFF reads soundImage=0 and
            // starts the music with the on textures.
            int oneTimeSound = PlayerPrefs.GetInt("OneTimeSound");
            if (oneTimeSound == 0)
            {
                VolumeONOFF();
                PlayerPrefs.SetInt("OneTimeSound", 12345);
            }



            else
            {
                int im = PlayerPrefs.GetInt("soundImage");
                // soundImage is 1 only after musicOnOff has stopped the music, so any other value
                // shows the on textures.
                if (im != 1)
                {
                    Sound.texture = SoundT[1];
                    M_OnOff.texture = M_OnoffT[1];
                }

                else
                {
                    Sound.texture = SoundT[0];
                    M_OnOff.texture = M_OnoffT[0];
                }
            }


        }


        StartCoroutine("Hide");
        ControlleR();
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(.1f);

        // GameObject.Find returns null when no object has that name, and then hiding the banners
        // is skipped.
        GameObject AD = GameObject.Find("Mobile_AD");
        if (AD)
        {
            GoogleMobileAdsDemoScript googleMobileAdsDemoScript = AD.GetComponent<GoogleMobileAdsDemoScript>();
            googleMobileAdsDemoScript.HideBannerTop();
            googleMobileAdsDemoScript.HideBannerAds();
        }

    }
    void Update()
    {
        // The total is read again every frame, so coins granted elsewhere appear without any
        // refresh call.
        int total_coin = PlayerPrefs.GetInt("Total_Coin");
        CoinBox.text = "" + total_coin;
    }

    public void setting_Click()// it will enable to Settings
    {
        setting.enabled = true;
    }
    public void Close_Setting()//For close
    {
        setting.enabled = false;

    }
    public void PrivacyPolicyClick()
    {
        Application.OpenURL("http://privacy.example/VR_Reality_Games_Privacy_policy.php");
    }
    //------------------------Controller------------------ 

    public void ControlleR()
    {
        // A missing key reads as 0, so steering is the default. Values other than 0, 1 and 2 leave
        // all three textures unchanged.
        int r = PlayerPrefs.GetInt("Controller");// 0 is sterring


        if (r == 0)
        {

            Sterring_Button.texture = SterringT[1];
            Arrow_Button.texture = ArrowT[0];
            Tilt_Button.texture = TiltT[0];

        }


        else if (r == 1)
        {
            Arrow_Button.texture = ArrowT[1];
            Sterring_Button.texture = SterringT[0];
            Tilt_Button.texture = TiltT[0];

        }
        else if (r == 2)
        {
            Tilt_Button.texture = TiltT[1];
            Arrow_Button.texture = ArrowT[0];
            Sterring_Button.texture = SterringT[0];


        }



    }

    // For Controller Arrow
    public void Arrow_Click()
    {
        Arrow_Button.texture = ArrowT[1];
        Sterring_Button.texture = SterringT[0];
        Tilt_Button.texture = TiltT[0];
        // The saved code (1 arrow, 0 steering, 2 tilt) is what ControlleR reads back on the next
        // Start.
        PlayerPrefs.SetInt("Controller", 1);
    }
    public void Sterring_Click()
    {
        Sterring_Button.texture = SterringT[1];
        Arrow_Button.texture = ArrowT[0];
        Tilt_Button.texture = TiltT[0];
        PlayerPrefs.SetInt("Controller", 0);
    }
    public void Tilt_Click()
    {
        Tilt_Button.texture = TiltT[1];
        Arrow_Button.texture = ArrowT[0];
        Sterring_Button.texture = SterringT[0];
        PlayerPrefs.SetInt("Controller", 2);
    }


    //---------------------------------------------------------------------To select Scene----------------
    public void play_click()
    {
        SceneManager.LoadScene("Choose_Mode");
    }
    //To open languages Bar
    public void Lan_Click()
    {
        LanguageC.enabled = true;
    }


    public void Close_Lan()
    {
        LanguageC.enabled = false;
    }
    public void Exit_Click()
    {
        ExitC.enabled = true;
    }
    public void Yes_Exit()
    {
        Application.Quit();
    }
    public void No_Click()
    {
        ExitC.enabled = false;
    }

    public void musicOnOff()
    {
        // sound1 of 0 means the music is currently on, so the first branch switches it off, and
        // each call flips the stored state.
        int sO = PlayerPrefs.GetInt("sound1");
        if (sO == 0)
        {
            // setTo 1
            GameObject forSound = GameObject.Find("forSound");
            BGSound B = forSound.GetComponent<BGSound>();
            // Both branches call playAreaStop, so toggling always leaves that sound stopped.
            B.bgStop();
            B.playAreaStop();
            Sound.texture = SoundT[0];   // offImage
            M_OnOff.texture = M_OnoffT[0];
            PlayerPrefs.SetInt("sound1", 1);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);


        }
        else
        {
            // setTo 0
            GameObject forSound = GameObject.Find("forSound");
            BGSound B = forSound.GetComponent<BGSound>();
            B.bgPlay();
            B.playAreaStop();
            Sound.texture = SoundT[1];
            M_OnOff.texture = M_OnoffT[1];
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }
    public void VolumeONOFF()
    {
        // Unlike musicOnOff, this writes no preferences. It only applies the saved soundImage
        // state to the player and the textures.
        int soundi = PlayerPrefs.GetInt("soundImage");

        if (soundi != 1)
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound B = forSound.GetComponent<BGSound>();
            B.bgPlay();
            B.playAreaStop();
            Sound.texture = SoundT[1];
            M_OnOff.texture = M_OnoffT[1];

        }
        else
        {
            GameObject forSound = GameObject.Find("forSound");
            BGSound B = forSound.GetComponent<BGSound>();
            B.bgStop();
            B.playAreaStop();
            Sound.texture = SoundT[0];   // offImage
            M_OnOff.texture = M_OnoffT[0];


        }
    }
    public void fb_Click()
    {
        FaceBookC.enabled = true;
    }
    public void close_FB()
    {
        FaceBookC.enabled = false;
    }
    //For FreeCoin
    public void FRee_Coin()
    {
        Free_Coin.enabled = true;
    }
    public void Close_Free()
    {
        Free_Coin.enabled = false;

    }
    public void More_Game()
    {

        GameObject AD = GameObject.Find("Mobile_AD");
        if (AD)
        {
            GoogleMobileAdsDemoScript G = AD.GetComponent<GoogleMobileAdsDemoScript>();
            G.MoreGames();
        }
    }
    public void Ok_NoINter()
    {
        NO_Internet.enabled = false;
    }

    public void Watch_Video_Click()
    {
        Free_Coin.enabled = false;

        // The panel is closed before the check starts, so it is not left open behind the ad or the
        // no-connection panel.
        StartCoroutine("CheckInternetConnection");

    }
    IEnumerator CheckInternetConnection()
    {
        WWW www = new WWW("http://google.com");
        // The coroutine waits until the request finishes. A null error counts as connected, and
        // any failure opens NO_Internet, which Ok_NoINter closes.
        yield return www;
        if (www.error == null)
        {
            GameObject AD = GameObject.Find("Mobile_AD");
            if (AD)
            {
                GoogleMobileAdsDemoScript G = AD.GetComponent<GoogleMobileAdsDemoScript>();
                G.Show_R();
            }
            // The button is disabled right after Show_R is requested and stays disabled until
            // FreebuttonF re-enables it.
            FreeButton.interactable = false;
            StartCoroutine("FreebuttonF");



        }
        else
        {
            NO_Internet.enabled = true;

        }
        StopCoroutine("CheckInternetConnection");
    }
    IEnumerator FreebuttonF()
    {
        // The ten seconds are scaled time, so this relies on Start having set timeScale to 1.
        yield return new WaitForSeconds(10.0f);
        FreeButton.interactable = true;
        StopCoroutine("FreebuttonF");
    }





}
