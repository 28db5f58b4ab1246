// Stand-in for the ad script (not the ad network's code): each call logs what it would show. No real ads.
// Show_R stands in for a rewarded video watched to its end and hands its reward on as the prefs set
// before it say: "GameOver" 1 gives the level's Play_Area full health, "Time" 1 its full time, else
// Total_Coin grows by GetCoins.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowBannerAds() { Debug.Log("Ad: banner shown"); }
    public void HideBannerAds() { Debug.Log("Ad: banner hidden"); }
    public void HideBannerTop() { Debug.Log("Ad: top banner hidden"); }
    public void Show_I() { Debug.Log("Ad: interstitial shown"); }
    public void RateUs() { Debug.Log("Ad: rating page opened"); }
    public void MoreGames() { Debug.Log("Ad: more games opened"); }

    public void Show_R()
    {
        Debug.Log("Ad: rewarded video asked for");
        if (PlayerPrefs.GetInt("GameOver") == 1)
        {
            PlayerPrefs.SetInt("GameOver", 0);
            Reward("Give_Health", "full health");
        }
        else if (PlayerPrefs.GetInt("Time") == 1)
        {
            PlayerPrefs.SetInt("Time", 0);
            Reward("Give_FullTime", "full time");
        }
        else
        {
            int coins = PlayerPrefs.GetInt("GetCoins");
            PlayerPrefs.SetInt("Total_Coin", PlayerPrefs.GetInt("Total_Coin") + coins);
            Debug.Log("Ad: reward given: " + coins + " coins");
        }
    }

    /// <summary>Calls the level's Play_Area (on the object tagged MainCamera) by message: the plug-ins can't name the game's types.</summary>
    static void Reward(string method, string what)
    {
        GameObject.FindGameObjectWithTag("MainCamera").SendMessage(method);
        Debug.Log("Ad: reward given: " + what);
    }
}
