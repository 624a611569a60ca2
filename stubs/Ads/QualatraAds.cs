// Stand-in for the maker's ad parts: qualatraInterstitial (own interstitial) and QualatraAdsManager (banner switch).
using UnityEngine;

public class qualatraInterstitial : MonoBehaviour {
    public bool interstitialActive = false;
    // Name of the loaded interstitial; stays empty since the maker's server has none to give.
    public string isReady = string.Empty;
    public string myRedirectFilename = string.Empty;

    public void showKcInterstitial() {
        if (isReady == string.Empty)
            Debug.Log("ad: qualatra interstitial no fill");
    }
}

public class QualatraAdsManager : MonoBehaviour {
    public bool adsActive = true;

    public void deactivateAds() { adsActive = false; }
    public void activateAds() { adsActive = true; }
}
