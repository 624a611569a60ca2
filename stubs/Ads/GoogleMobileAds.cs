// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no fill, except ad units whose id contains TEST.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {
public enum AdPosition { Top, Bottom }
public enum Gender { Unknown, Male, Female }

public class AdSize {
    public static readonly AdSize Banner = new AdSize(320, 50);
    public static readonly AdSize Leaderboard = new AdSize(728, 90);
    public int Width { get; private set; }
    public int Height { get; private set; }

    public AdSize(int width, int height) { Width = width; Height = height; }
    public override string ToString() { return Width + "x" + Height; }
}

public class AdFailedToLoadEventArgs : EventArgs {
    public string Message { get; set; }
}

public class AdRequest {
    public readonly List<string> TestDevices = new List<string>();
    public readonly List<string> Keywords = new List<string>();
    public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
    public Gender? Gender;
    public DateTime? Birthday;
    public bool? ChildDirected;

    public class Builder {
        readonly AdRequest request = new AdRequest();
        public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
        public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
        public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
        public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
        public Builder TagForChildDirectedTreatment(bool tag) { request.ChildDirected = tag; return this; }
        public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
        public AdRequest Build() { return request; }
    }
}

// What banners and interstitials share: the unit id, the load (answered next frame) and the events.
public abstract class AdView {
    public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed;
    #pragma warning disable CS0067 // never raised: no ad is ever clicked here
    public event EventHandler<EventArgs> AdLeftApplication;
    #pragma warning restore CS0067
    public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
    protected readonly string unitId;
    protected bool loaded, destroyed;

    protected AdView(string unitId) { this.unitId = unitId; }

    public void LoadAd(AdRequest request) {
        Host.NextFrame(() => {
            if (destroyed)
                return;
            loaded = unitId.Contains("TEST");
            Debug.Log("ad: " + unitId + (loaded ? " loaded" : " no fill"));
            if (loaded)
                Raise(AdLoaded);
            else if (AdFailedToLoad != null)
                AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        });
    }

    /// <summary>
    /// Destroy only sets flags, so a load already queued for the next frame does nothing; the
    /// plugin's Destroy removes the ad itself.
    /// </summary>
    public void Destroy() { destroyed = true; loaded = false; }

    void Raise(EventHandler<EventArgs> e) {
        if (e != null)
            e(this, EventArgs.Empty);
    }

    // An opened ad covers the game as on Android: the app pauses; next frame the ad closes and the app resumes.
    protected void Cover() {
        Debug.Log("ad: " + unitId + " shown");
        Raise(AdOpened);
        Host.SendToAll("OnApplicationPause", true);
        Host.NextFrame(() => {
            Raise(AdClosing);
            Raise(AdClosed);
            Host.SendToAll("OnApplicationPause", false);
        });
    }
}

public class BannerView : AdView {
    public readonly AdSize size;
    public readonly AdPosition position;
    public bool visible = true;

    public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) : base(adUnitId) {
        size = adSize;
        position = adPosition;
    }

    /// <summary>
    /// Only a flag changes here and nothing is drawn, whereas the plugin's Show puts the banner on
    /// screen; a destroyed banner stays hidden.
    /// </summary>
    public void Show() { visible = !destroyed; }
    public void Hide() { visible = false; }
}

public class InterstitialAd : AdView {
    public InterstitialAd(string adUnitId) : base(adUnitId) { }

    public bool IsLoaded() { return loaded; }

    public void Show() {
        if (!loaded || destroyed)
            return;
        loaded = false;
        Cover();
    }
}
}
