// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): initializes, but never has an ad ready.
using System;

namespace UnityEngine.Advertisements {
public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions {
    public Action<ShowResult> resultCallback;
}

public static class Advertisement {
    public static bool isInitialized { get; private set; }
    public static string gameId { get; private set; }

    public static bool isSupported {
        get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    public static void Initialize(string appId, bool testMode) {
        gameId = appId;
        isInitialized = isSupported;
    }

    // No campaigns: nothing is ever ready, so Show can only fail.
    public static bool isReady(string zoneId) { return false; }

    public static void Show(string zoneId, ShowOptions options) {
        Debug.Log("ad: unity ads no fill");
        if (options != null && options.resultCallback != null)
            options.resultCallback(ShowResult.Failed);
    }
}

public static class UnityAds {
    public static bool allowPrecache = true;
}
}
