/*
 * Exercises the ad waterfall, the banner, the cross-promotion list, level logging, the web helper,
 * the audio managers and small math helpers against the server behind StandInServer and the Play
 * session. Ad tests set the network order that server answers, send the show request to
 * QualatraVideoAds with the AdCallback object as receiver, and read the newest answer.
 * StandInServer fields and the WWW_SERVER variable are shared by every test, so the tests that
 * change them restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    /// <summary>Receives AdPlayer's callback, as the end screen's Next button does.</summary>
    public class AdCallback : MonoBehaviour {
        /// <summary>
        /// Every answer is appended, so Count gives the number of callbacks and Last the newest.
        /// </summary>
        public readonly List<bool> seen = new List<bool>();
        /// <summary>
        /// Nothing in the code calls this private method directly, so it is reached only by its
        /// name; renaming it stops the answers arriving.
        /// </summary>
        void QualatraVideoAdFinished(bool s) { seen.Add(s); }
    }

    public class ServicesTests {
        /// <summary>The splash after its services started, and a receiver for the ad callback.</summary>
        static Play Splash(out AdCallback cb) {
            // 15 frames let the splash start its ad services before the receiver is created.
            Play p = new Play("Splash").Do("frames 15");
            cb = new GameObject("AdCallback").AddComponent<AdCallback>();
            return p;
        }

        /// <summary>A video ad asked for while the server answers the network order <paramref name="order"/>.</summary>
        static bool AskAd(Play p, AdCallback cb, string order) {
            // The order is restored in finally so that a failing send can't carry over into other
            // tests; Last throws if no answer arrived.
            string saved = StandInServer.Networks;
            StandInServer.Networks = order;
            try { p.Do("send QualatraVideoAds QualatraShowVideoAdInstant @AdCallback;frames 10"); } finally { StandInServer.Networks = saved; }
            return cb.seen.Last();
        }

        [Fact]
        public void AdWaterfall_NoFillAnswersFalse_TestInterstitialAnswersTrue() {
            AdCallback cb;
            Play p = Splash(out cb);
            // No network in the first order fills, so the answer is false and nothing logs shown.
            // adxinterstitial plays its test unit, answers true and is reported to the server.
            Assert.False(AskAd(p, cb, "adcolony,applifier,admobinterstitial,qualatrainterstitial"));
            Assert.False(p.Saw(" shown"));
            Assert.True(AskAd(p, cb, "adcolony,applifier,admobinterstitial,adxinterstitial"));
            Assert.True(p.Saw("ad: ADX_INTERSTITIAL_UNIT_ID_TEST shown"));
            Assert.True(p.Saw("server: ad played ad_network=adx"));
            Assert.Equal(2, cb.seen.Count);
        }

        [Fact]
        public void AdWaterfall_SkipsOfflineAndUnknownEntries_AndASeenAdStartsAgainFromTheTop() {
            AdCallback cb;
            Play p = Splash(out cb);
            // While offline, the waterfall answers false without asking the server for an order.
            // Back online, entries with a suffix such as ":600" or "?" and unknown names are
            // passed over until adxinterstitial plays, and the next request starts from the top
            // again.
            Host.Reachability = NetworkReachability.NotReachable;
            Assert.False(AskAd(p, cb, "adxinterstitial"));
            Assert.False(p.Saw("server: video ad order"));
            Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Assert.True(AskAd(p, cb, "adcolony:600,iad,yume?,adxinterstitial"));
            Assert.True(AskAd(p, cb, "adxinterstitial"));
            Assert.Equal(2, p.Count("server: ad played ad_network=adx"));
        }

        [Fact]
        public void AdWaterfall_TheMakersVideoActivitiesCloseAndTheNextNetworkPlays() {
            AdCallback cb;
            Play p = Splash(out cb);
            // The qualatra and yume entries close early and the next network plays. With nothing
            // after qualatra, its single answer is false, which makes three answers in all.
            Assert.True(AskAd(p, cb, "qualatra,adxinterstitial"));
            Assert.True(AskAd(p, cb, "yume,adxinterstitial"));
            Assert.Equal(2, p.Count("server: ad played ad_network=adx"));
            Assert.False(AskAd(p, cb, "qualatra"));   // closed early, nothing after it: one answer
            Assert.Equal(3, cb.seen.Count);
        }

        [Fact]
        public void AdPlayer_StartsItsNetworksWhenTheGlobalVariablesComeAfterItsStart() {
            Play p = new Play("Splash");
            // Renaming the global object hides it from lookup by name for the first 3 frames, so
            // the ad player starts before it can be found. Once the name is restored, the networks
            // must still start, as the admob no-fill line shows.
            GameObject global = GameObject.Find("_KC Global Variable - do not destroy");
            global.name = "Global Variables (not yet)";
            p.Do("frames 3");
            global.name = "_KC Global Variable - do not destroy";
            p.Do("frames 10");
            Assert.True(p.Saw("ad: ADMOB_INTERSTITIAL_UNIT_ID no fill"));
        }

        [Fact]
        public void Banner_ShownAtStartGoneWhileAVideoAdPlaysBackAfter() {
            AdCallback cb;
            Play p = Splash(out cb);
            // The banner backdrop is drawn at (0, 725) with size 480 by 75. It disappears one
            // frame after a video ad is asked for and is back 10 frames later.
            const string backdrop = "texture: banner background (0,725,480,75)";
            Assert.Contains(backdrop, p.Gui());
            p.Do("send QualatraVideoAds QualatraShowVideoAdInstant @AdCallback;frames 1");
            Assert.DoesNotContain(backdrop, p.Gui());
            p.Do("frames 10");
            Assert.Contains(backdrop, p.Gui());
        }

        [Fact]
        public void Banner_NormalUnitErrs_TestUnitDrawsItsBackdrop() {
            Play p = new Play("Splash");
            QualatraAdxAdapter b = p.Get<QualatraAdxAdapter>("QualatraAdxAdapter");
            b.testAdx = false;   // the Inspector of a normal build
            b.adxPublisherId = "YOUR_ANDROID_ADX_AD_UNIT_ID";
            p.Do("frames 2");
            // With the test unit off and the placeholder publisher id, CheckAd reports error and
            // no backdrop is drawn, even after two ShowAd calls. A fresh Splash with the default
            // test unit reports adOK and draws the backdrop.
            Assert.Equal("error", b.CheckAd());
            Assert.DoesNotContain(p.Gui(), l => l.StartsWith("texture: banner background"));
            p.Do("send QualatraAdxAdapter ShowAd;send QualatraAdxAdapter ShowAd;frames 1");   // the second while the load is out
            Assert.DoesNotContain(p.Gui(), l => l.StartsWith("texture: banner background"));
            p = new Play("Splash").Do("frames 2;send QualatraAdxAdapter ShowAd;frames 2");
            Assert.Equal("adOK", p.Get<QualatraAdxAdapter>("QualatraAdxAdapter").CheckAd());
            Assert.Contains("texture: banner background (0,725,480,75)", p.Gui());
        }

        [Fact]
        public void AppSpot_ListsDownloadsCachesDrawsAndRedirectsOnClick() {
            Play p = new Play("AppSpot");
            // Deleting the cache folder forces the icons to download, so the server logs an icon
            // request and the file appears; the second AppSpot load finds the icon cached and
            // makes no request.
            string dir = Path.Combine(Application.persistentDataPath, "appspot");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            p.Do("frames 150");
            Assert.True(p.Saw("server: appspot list 300,com.example.puzzle,com.example.racer"));
            Assert.True(p.Saw("server: appspot icon com.example.racer.png"));
            Assert.True(File.Exists(Path.Combine(dir, "com.example.racer.png")));
            Assert.Contains("button: ", p.Gui());
            // The spot button has an empty caption, so it is clicked by the empty name, and the
            // click opens the racer's market page.
            p.Do("click \"\";frames 5");
            Assert.True(p.Saw("open url: market://details?id=com.example.racer"));
            p = new Play("AppSpot").Do("frames 150");
            Assert.False(p.Saw("server: appspot icon"));
            Assert.Contains("button: ", p.Gui());
        }

        [Fact]
        public void AppSpot_AnIconThatFailsToDownloadOnAReloadIsHidden() {
            string dir = Path.Combine(Application.persistentDataPath, "appspot");
            string[] spots = StandInServer.SpotNames;
            int reload = StandInServer.ReloadSeconds;
            // An 11-second reload falls within the 700 frames. With the cache deleted and no spot
            // names served, the icon requests come back not found, no error is logged and the
            // button goes away.
            StandInServer.ReloadSeconds = 11;
            try {
                Play p = new Play("AppSpot").Do("frames 150");
                Assert.Contains("button: ", p.Gui());
                Directory.Delete(dir, true);
                StandInServer.SpotNames = new string[0];
                p.Do("frames 700");
                Assert.True(p.Saw("server: not found /android/ad/appspot/com.example."));
                Assert.False(p.Saw("error:"));
                Assert.DoesNotContain("button: ", p.Gui());
            } finally { StandInServer.SpotNames = spots; StandInServer.ReloadSeconds = reload; }
        }

        [Fact]
        public void LevelLogs_PostArrivesAtTheServer() {
            // The level log carries the level, the group, s=y for a win, and the own_apps and
            // app_id values.
            Play p = new Play("LevelCompletedTest", "CurrentLevel=3").Do("frames 2;click \"Create Level Success\";frames 3");
            Assert.True(p.Saw("server: level log a=3 g=1 s=y own_apps=com.example.other app_id=com.example.test"));
        }

        [Fact]
        public void About_JoinsTheCleanedVersions() {
            Play p = new Play("AppSpot");
            Assert.Equal("vakc=47&vaam=65and6122GoogleADv221&vaac=20140919&vaym=10059&vaap=104&vakcva=121&vawa=20141206&vagps=6587000",
                p.Get<About>("About").alltogether);
        }

        [Fact]
        public void KCWeb_BadPathSetsError_SilentServerTimesOut() {
            Play p = new Play("AppSpot");
            QualatraWeb.KCWeb web = QualatraWeb.KCWeb.Instance;
            // A path the server doesn't know sets status and an error beginning with 404.
            web.retrieveText("http://x.example/no/such.pl", new WWWForm(), 2, 4);
            p.Do("frames 3");
            Assert.True(web.status);
            Assert.StartsWith("404", web.error);
            // Port 0 lets the system pick a free loopback port. Connections reach the listener but
            // nothing replies, so with WWW_SERVER pointing at it the request ends with a timeout
            // error; Instance is read again after the variable changes.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string saved = Environment.GetEnvironmentVariable("WWW_SERVER");
            Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
            try {
                web = QualatraWeb.KCWeb.Instance;
                web.retrieveText("http://x.example/a.pl", new WWWForm(), 0.2f, 0.5f);
                p.Do("frames 2");
            } finally { Environment.SetEnvironmentVariable("WWW_SERVER", saved); silent.Stop(); }
            Assert.True(web.status);
            Assert.Equal("timeout", web.error);
        }

        [Fact]
        public void Audio_SpeedPickupEffectPlaysItsClipThroughTheFxPool() {
            Play p = new Play("Game", "CurrentLevel=2");
            // Waits up to 600 single frames for the speed pickup's Whoosh, which must play once
            // through the first effect source while the music source stays silent.
            for (int i = 0; i < 600 && !p.Saw("sound: Whoosh"); i++) p.Do("frames 1");
            Assert.Equal(1, p.Count("sound: Whoosh"));
            Assert.True(p.Get<AudioSource>("AudioManager/Fx 1").isPlaying);
            Assert.False(p.Get<AudioSource>("AudioManager/Music").isPlaying);
        }

        [Fact]
        public void AudioManager_DropsRepeatsWithinTheWindowAndEffectsWhenThePoolIsBusy() {
            Play p = new Play("Game").Do("frames 2");
            clsAudio whoosh = new clsAudio { Clip = Kit.Clip("Whoosh") };
            // Two plays of the same clip in one frame give one sound. 7 frames later a repeat
            // plays and its twin is dropped; clip A then plays, while B is dropped and never
            // sounds.
            AudioManager.PlaySoundFx(whoosh);
            AudioManager.PlaySoundFx(whoosh);
            p.Do("frames 3");
            Assert.Equal(1, p.Count("sound: Whoosh"));
            p.Do("frames 4");
            AudioManager.PlaySoundFx(whoosh);
            AudioManager.PlaySoundFx(whoosh);
            foreach (string n in new[] { "A", "B" }) AudioManager.PlaySoundFx(new clsAudio { Clip = Kit.Clip(n) });
            p.Do("frames 2");
            Assert.Equal(2, p.Count("sound: Whoosh"));
            Assert.True(p.Saw("sound: A") && !p.Saw("sound: B"));
        }

        [Fact]
        public void Music_PersistsAcrossScenesAndChangesOnlyWithTheClip() {
            Play p = new Play("Splash").Do("frames 2");
            MyAudioManager m = MyAudioManager.instance;
            // Loading Entry_Page and then Level_Manager keeps a single Menu Music playback, and
            // GameFinish changes the clip on the same surviving instance.
            p.Do("load Entry_Page;frames 2;load Level_Manager;frames 2");
            Assert.Equal(1, p.Count("sound: Menu Music"));
            p.Do("load GameFinish;frames 2");
            Assert.True(p.Saw("sound: Finish Music"));
            Assert.True(m && m == MyAudioManager.instance);
            Assert.Equal("Finish Music", m.GetComponent<AudioSource>().clip.name);
        }

        [Fact]
        public void VortexSound_PlaysOnStartUnlessSoundsAreOff() {
            Assert.True(new Play("Effects").Do("frames 1").Saw("sound: Vortex"));
            // The Vortex sound plays on the first frame unless SoundsActive is 0.
            Assert.False(new Play("Effects", "SoundsActive=0").Do("frames 1").Saw("sound: Vortex"));
        }

        [Fact]
        public void Events_ItemCollectedReachesTheHud_GameLossEndsTheRun_DataCenterRaises() {
            Play p = new Play("Game").Do("frames 2");
            GUIEvents hud = p.Get<GUIEvents>("UI Root/HUD");
            int before = hud.totalPoints;
            // ItemCollected adds 25 to the HUD total and label, and GameLoss plays Die and Game
            // Over within 80 frames. After Game reloads, the old HUD ignores events, and
            // PointsGain reaches a handler only while it is subscribed.
            EventDelegateS.ItemCollected(25);
            Assert.Equal(before + 25, hud.totalPoints);
            Assert.Equal((before + 25).ToString(), hud.LableCoin.text);
            EventDelegateS.GameLoss();
            p.Do("frames 80");
            Assert.True(p.Saw("sound: Die") && p.Saw("sound: Game Over"));
            int kept = hud.totalPoints;
            p.Do("load Game;frames 2");
            EventDelegateS.ItemCollected(5);
            Assert.Equal(kept, hud.totalPoints);   // the old scene's HUD no longer listens
            int got = 0;
            DataCenter.ExtraPointsGainDelegate h = n => got += n;
            DataCenter.onPointsGain += h;
            DataCenter.PointsGain(7);
            DataCenter.onPointsGain -= h;
            DataCenter.GameOver();
            Assert.Equal(7, got);
        }

        [Fact]
        public void Common_ComapreVecter3AllowsAShareOfTheFirstVector() {
            // The allowance scales with the first vector: with x 10 and share 0.1 it is 1, so 10.9
            // passes and 11.1 fails. With a zero first vector the allowance is zero, so only an
            // equal vector passes.
            Assert.True(Common.ComapreVecter3(new Vector3(10, 0, 0), new Vector3(10.9f, 0, 0), 0.1f));
            Assert.False(Common.ComapreVecter3(new Vector3(10, 0, 0), new Vector3(11.1f, 0, 0), 0.1f));
            Assert.True(Common.ComapreVecter3(Vector3.zero, Vector3.zero, 0.5f));
            Assert.False(Common.ComapreVecter3(Vector3.zero, new Vector3(0.01f, 0, 0), 0.5f));
        }

        [Fact]
        public void CalculateAngle_GivesTheSlopeInDegrees() {
            // Gives the slope's angle in degrees: a rise of 2 over a run of 2 is 45, and a drop of
            // √3 over a run of 1 is -60.
            Assert.Equal(45f, CalculateAngle.GetAngle(Vector3.zero, new Vector3(2, 2, 0)), 3);
            Assert.Equal(-60f, CalculateAngle.GetAngle(new Vector3(1, 1, 0), new Vector3(2, 1 - Mathf.Sqrt(3), 0)), 3);
        }

        [Fact]
        public void CharacterShadowHelper_ForwardsEachCameraPassToTheShadow() {
            // After 5 frames the shadow has been rendered once per frame, the last time by the
            // Shadow Camera.
            Play p = new Play("Game").Do("frames 5");
            CharacterShadow s = p.Get<CharacterShadow>("Player/Shadow");
            Assert.Equal(5, s.renderedCount);
            Assert.Equal("Shadow Camera", s.lastCamera.name);
        }
    }
}
