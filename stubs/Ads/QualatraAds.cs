// Stand-in for the maker's ad parts: qualatraInterstitial (own interstitial) and QualatraAdsManager (banner switch over the scene's QualatraAdxAdapter).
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

    void Start() { activateAds(); }

    public void deactivateAds() { adsActive = false; Banner("RemoveAd"); }
    public void activateAds() { adsActive = true; Banner("ShowAd"); }

    // The banner adapter lives in the game's scripts, so it is reached by its object's name.
    static void Banner(string method) {
        GameObject adapter = GameObject.Find("QualatraAdxAdapter");
        if (adapter != null)
            adapter.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }
}
