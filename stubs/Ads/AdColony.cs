// Stand-in for the AdColony SDK: configures zones, but no video is ever available.
using System;
using UnityEngine;

public static class AdColony {
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    public static string appId;
    public static string[] zoneIds = new string[0];

    public static void Configure(string appVersion, string app_id, params string[] zone_ids) {
        appId = app_id;
        zoneIds = zone_ids;
    }

    public static bool IsVideoAvailable(string zone_id) { return false; }

    // Nothing to play: returns false without starting a video (no callbacks).
    public static bool ShowVideoAd(string zone_id) {
        Debug.Log("ad: adcolony " + zone_id + " no fill");
        return false;
    }
}
