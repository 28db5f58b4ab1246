// Stand-in for the ad script (not the ad network's code): each call logs what it would show. No real ads.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowBannerAds() { Debug.Log("Ad: banner shown"); }
    public void HideBannerAds() { Debug.Log("Ad: banner hidden"); }
    public void HideBannerTop() { Debug.Log("Ad: top banner hidden"); }
    public void Show_I() { Debug.Log("Ad: interstitial shown"); }
    public void Show_R() { Debug.Log("Ad: rewarded video asked for"); }
    public void RateUs() { Debug.Log("Ad: rating page opened"); }
    public void MoreGames() { Debug.Log("Ad: more games opened"); }
}
