/*
 * Builds scene 0, which holds the app-wide service objects: camera, Click, the settings object,
 * the ad player and its helpers, quit menu, app spot icon, audio manager, music and level logs.
 * GlobalVariables and AppSpotObject are public so the screen test scenes can rebuild the same
 * settings object and icon.
 */
using UnityEngine;

namespace Example {
    /// <summary>Scene 0: the splash with the maker's persistent service objects.</summary>
    public static class Splash {
        public static void Build() {
            Kit.Camera();
            Kit.Obj<Click>("Click", null, Vector3.zero);
            GlobalVariables();
            AdPlayer ap = Kit.Obj<AdPlayer>("AdPlayer", null, Vector3.zero);   // renames itself QualatraVideoAds
            ap.testAdx = true;                     // the test AdX unit: the stand-in fills it
            ap.blackTexture = Kit.Tex("black", 4, 4);
            // Ten slots: six named providers, then four left empty.
            ap.adOrder = new[] { "adcolony", "applifier", "admobinterstitial", "adxinterstitial", "qualatrainterstitial", "qualatra", "", "", "", "" };
            // Parented under the AdPlayer's object rather than the scene root.
            Kit.Obj<qualatraInterstitial>("qualatraInterstitial", ap.gameObject, Vector3.zero);
            Kit.Obj<QualatraAdxAdapter>("QualatraAdxAdapter", null, Vector3.zero, b => { b.testAdx = true; b.background = Kit.Tex("banner background", 4, 4); });
            Kit.Obj<QualatraAdsManager>("QualatraAdsManager", null, Vector3.zero);
            Kit.Obj<quitMenu>("Quit Menu", null, Vector3.zero);
            AppSpotObject(null);
            // The manager gets its own AudioSource before Kit.Music adds the scene's music helper.
            Kit.Obj<MyAudioManager>("MyAudioManager", null, Vector3.zero).gameObject.AddComponent<AudioSource>();
            Kit.Music("Menu Music");
            Kit.Obj<QualatraLevelLogs>("QualatraLevelLogs", null, Vector3.zero);
        }

        /// <summary>The app's settings object every service reads by name.</summary>
        public static GlobalVariables GlobalVariables() {
            // Kit.Add has already turned unset strings into "" and arrays into empty ones, so only
            // these three fields differ from that.
            GlobalVariables g = Kit.Obj<GlobalVariables>("_KC Global Variable - do not destroy", null, Vector3.zero);
            g.global_app_name = "test";
            g.global_app_query = "own_apps=com.example.other&app_id=com.example.test&app_ver=1&app_la=en&user_id=test";
            g.global_app_build_id = "googleplay";
            return g;
        }

        /// <summary>The cross-promotion icon at the bottom right (name says the platform).</summary>
        public static appSpot AppSpotObject(GameObject parent, bool enabled = true) {
            // The enabled flag turns off only this component; its GameObject stays active, so a
            // later script can switch the icon on.
            appSpot s = Kit.Obj<appSpot>("App Spot Android", parent, Vector3.zero);
            s.RightBottom = true;
            s.iconSize = 128;
            s.marginOverall = 10;
            s.loadImage = Kit.Tex("loading", 64, 64);
            s.backgroundTexture = Kit.Tex("loading background", 64, 64);
            s.enabled = enabled;
            return s;
        }
    }
}
