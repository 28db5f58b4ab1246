/*
 * Keeps one instance of this object alive across scene loads and, on the first run, seeds the
 * stored defaults. Start writes these defaults only while the FirstTimeInstall flag reads zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GogleDemo : MonoBehaviour
{
    static GogleDemo instance;
    public static GogleDemo Instance
    {
        get { return instance; }
    }
    private void Awake()
    {
        // A later copy destroys its own GameObject and returns, so DontDestroyOnLoad is never
        // applied to the object being removed.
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

    void Start()
    {
        // GetInt returns 0 for a missing key, so seeding runs until the flag below is stored as a
        // nonzero value.
        if (PlayerPrefs.GetInt("FirstTimeInstall") == 0)
        {
            PlayerPrefs.SetInt("GetCoins", 200);
             PlayerPrefs.SetInt("0price", 0);
             PlayerPrefs.SetInt("1price", 2500);
             PlayerPrefs.SetInt("2price", 4200);
             PlayerPrefs.SetInt("3price", 5500);
             PlayerPrefs.SetInt("0UnLock", 1);
             PlayerPrefs.SetInt("1UnLock", 0);
             PlayerPrefs.SetInt("2UnLock", 0);
             PlayerPrefs.SetInt("3UnLock", 0);
	        PlayerPrefs.SetInt("CarUnlock1", 4);
	        PlayerPrefs.SetInt("CarUnlock2", 10);
	        PlayerPrefs.SetInt("CarUnlock3", 14);
             PlayerPrefs.SetInt("Total_Coin", 300);
             PlayerPrefs.SetInt("unlockLevel", 18);

             PlayerPrefs.SetInt("Level", 1);
            // Indices 0 to 3 are the same four cars as the price and unlock keys above.
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt("CarSpeedLevel" + i, 0);
                PlayerPrefs.SetInt("CarBrakeLevel" + i, 0);
                PlayerPrefs.SetInt("CarSteeringLevel" + i, 0);
            }
            // Set after the defaults, so the nonzero flag makes later starts skip seeding.
            PlayerPrefs.SetInt("FirstTimeInstall", 12345);
        }
    }
    void Update()
    {

    }
}
