/*
 * Shows a Google Mobile Ads banner on Android and iOS only. Awake settles which ad unit id is
 * used. The first ShowAd or RefreshAd call creates the banner, and later calls reload and show it.
 * The ad event handlers set the adOK and error flags, which CheckAd reports. While adOK is true,
 * OnGUI draws a half-transparent backdrop behind the banner strip.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class QualatraAdxAdapter : MonoBehaviour
{
    [Space(20)]
    public string adxPublisherId;
    public string adxPublisherIdIOS;
    /// <summary>
    /// This flag is set by createBanner even on other platforms. It is cleared only by a failed
    /// load.
    /// </summary>
    private bool _bannerCreated = false;
    public bool testAdx = false;
    private BannerView bannerView;
    private bool error = false;
    private bool adOK = false;
    public Texture2D background;
    [SerializeField]
    [Space(20)]
    public AdPosition placement = AdPosition.Bottom;
    /// <summary>
    /// createBannerIntern picks this value per device, and OnGUI reads it to size the backdrop.
    /// </summary>
    AdSize bannerFormat = AdSize.Banner;

    [Space(20)]
    public bool printDebug = true;

    /// <summary>
    /// The order matters: empty ids get placeholders first, then iOS swaps in its id, and testAdx
    /// finally overrides both.
    /// </summary>
    void Awake()
    {
        if (adxPublisherId == string.Empty)
        {
            Debug.LogWarning("NO PUBLISHER ID FOR ADX BANNER FOUND!!!! - Setting id to standard id.");
            adxPublisherId = "YOUR_ANDROID_ADX_AD_UNIT_ID";
        }

        if (adxPublisherIdIOS == string.Empty)
        {
            Debug.LogWarning("NO PUBLISHER ID FOR ADX BANNER FOUND!!!! - Setting id to standard id.");
            adxPublisherIdIOS = "YOUR_IOS_ADX_AD_UNIT_ID";
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            adxPublisherId = adxPublisherIdIOS;
        }

        if (testAdx)
        {
            adxPublisherId = "YOUR_TEST_ADX_AD_UNIT_ID";
        }
    }

    /// <summary>
    /// Returns the screen diagonal in inches, using 96 dpi when the platform reports 0. For
    /// example, 1080x1920 at 440 dpi gives about 2203/440, which is roughly 5.0.
    /// </summary>
    float GetScreenSize()
    {
        float dpi = Screen.dpi;
        if (dpi == 0)
            dpi = 96;
        return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / dpi;
    }

    bool IsTablet()
    {
        // A 2048x1536 screen at 264 dpi gives 2560/264, about 9.7, so it counts as a tablet. The
        // 5.0-inch phone above does not.
        return GetScreenSize() >= 6f;
    }

    void createBannerIntern()
    {
        if (IsTablet())
            bannerFormat = AdSize.Leaderboard;
        else
            bannerFormat = AdSize.Banner;

        bannerView = new BannerView(adxPublisherId, bannerFormat, placement);

        if (printDebug)
            Debug.Log("Adx banner: Banner definition - " + bannerFormat.Width + " - " + placement);

        //BannerAds
        bannerView.AdLoaded += HandleAdLoaded;
        // A failed load destroys the view, hides the backdrop and clears _bannerCreated, so the next
        // ShowAd builds a new one.
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        // The load is only requested here; adOK changes when HandleAdLoaded or
        // HandleAdFailedToLoad fires.
        bannerView.LoadAd(createAdRequest());
        if (printDebug)
            Debug.LogWarning("Adx android/ios banner: Banner Created");
    }

    /// <summary>
    /// Test requests add a red background extra, and normal requests carry no extras.
    /// </summary>
    AdRequest createAdRequest()
    {
        if (testAdx)
        {
            return new AdRequest.Builder()
                .AddExtra("color_bg", "FF0000")
                .Build();
        }

        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// The scale is the smaller of the screen-to-banner ratios, with width and height swapped in
    /// landscape. For a 320x50 banner on a 1080x1920 portrait screen, heightScale is 38.4 and
    /// widthScale is 3.375. That makes the strip 50*3.375, or 168.75 pixels tall.
    /// </summary>
    void OnGUI()
    {
        if (adOK)
        {
            float heightScale = (float)Screen.height / (float)bannerFormat.Height;
            float widthScale = (float)Screen.width / (float)bannerFormat.Width;
            if (Screen.height < Screen.width)
            {
                heightScale = (float)Screen.height / (float)bannerFormat.Width;
                widthScale = (float)Screen.width / (float)bannerFormat.Height;
            }
            float scale = widthScale;
            if (heightScale < widthScale)
                scale = heightScale;

            // This very low depth draws the backdrop in front of other OnGUI output.
            GUI.depth = -99999999;
            //fill adapter for bannerformat
            GUI.color = new Color(1, 1, 1, 0.5f);
            // Only Bottom anchors the strip to the screen bottom; every other placement draws it
            // at the top.
            if (placement == AdPosition.Bottom)
            {
                GUI.DrawTexture(new Rect(0, Screen.height - bannerFormat.Height * scale, Screen.width, bannerFormat.Height * scale), background);
            }
            else
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, bannerFormat.Height * scale), background);
            }
        }
    }

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        if (printDebug)
            Debug.Log("Adx banner: HandleAdLoaded event received.");

        adOK = true;
        error = false;
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (printDebug)
            Debug.Log("Adx banner: HandleAdFailedToLoad " + args.Message);

        // The error flag stays true until the next ShowAd, RefreshAd or RemoveAd call clears it.
        error = true;
        adOK = false;
        bannerView.Destroy();
        _bannerCreated = false;
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        if (printDebug)
            Debug.Log("Adx banner: HandleAdOpened event received");
        // An opened ad also counts as loaded.
        adOK = true;
        error = false;
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        if (printDebug)
            Debug.Log("Adx banner: HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        if (printDebug)
            Debug.Log("Adx banner: HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        if (printDebug)
            Debug.Log("Adx banner: HandleAdLeftApplication event received");
    }

    #region manual admob methods

    public void createBanner()
    {
        // The flag is set before the platform check, but on other platforms ShowAd still takes its
        // else branch, because that branch also tests the platform.
        _bannerCreated = true;
        if (printDebug)
            Debug.Log("Adx android/ios banner: create date - " + bannerFormat + " - " + placement);

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            createBannerIntern();
        }
    }

    /// <summary>
    /// Hides the view without destroying it, so a later ShowAd reloads and reuses it.
    /// </summary>
    public void RemoveAd()
    {
        error = false;
        if (printDebug)
            Debug.Log("Adx android/ios banner: removing ad ");
        if (_bannerCreated)
        {
            if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
            {
                bannerView.Hide();
            }
        }
        if (printDebug)
            Debug.Log("Adx android/ios banner: removing ad ");

        //Adjustments for new banner position and gui added alpha texture
        adOK = false;
    }

    public void ShowAd()
    {
        error = false;
        if (_bannerCreated && ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)))
        {
            // adOK is set before the new load finishes, so the backdrop appears at once. A failed
            // load clears it again.
            adOK = true;
            bannerView.LoadAd(createAdRequest());
            bannerView.Show();
        }
        else
        {
            //Adjustments for new banner position and gui added alpha texture
            adOK = false;
            createBanner();
        }
    }

    /// <summary>
    /// Behaves exactly like ShowAd: it reloads and shows an existing banner, or else creates one.
    /// </summary>
    public void RefreshAd()
    {
        error = false;
        if (_bannerCreated && ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)))
        {
            adOK = true;
            bannerView.LoadAd(createAdRequest());
            bannerView.Show();
        }
        else
        {
            //Adjustments for new banner position and gui added alpha texture
            adOK = false;
            createBanner();
        }
    }


    /// <summary>
    /// error is checked first, so a failure reads as "error" even if adOK was set.
    /// </summary>
    public string CheckAd()
    {
        if (error)
            return "error";
        else
        if (adOK)
            return "adOK";

        return "adNotOK";
    }
    #endregion
}
