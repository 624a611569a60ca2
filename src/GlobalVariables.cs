using UnityEngine;

/// <summary>
/// App-wide settings on "_KC Global Variable - do not destroy" in the splash scene: app name, post
/// query and build id for the web calls, ad id, and the preloaded app spot lists and icons.
/// </summary>
public class GlobalVariables : MonoBehaviour {
	public string global_app_name = string.Empty;
	public string global_app_query = string.Empty;
	public string global_app_build_id = string.Empty;
	public string global_google_ad_id = string.Empty;
	public bool global_google_ad_limit;
	public bool premiumApp;

	public string[] appSpotlistArrayAndroid = new string[0];
	public string[] appSpotlistArrayIOS = new string[0];
	public string[] appSpotlistArrayIOSPremium = new string[0];
	public string[] appSpotlistArrayWindows = new string[0];
	public int appSpotNumberAndroid;
	public int appSpotNumberIOS;
	public int appSpotNumberIOSPremium;
	public int appSpotNumberWindows;
	public Texture2D[] appSpotsImgAndroid = new Texture2D[0];
	public Texture2D[] appSpotsImgIOS = new Texture2D[0];
	public Texture2D[] appSpotsImgIOSPremium = new Texture2D[0];
	public Texture2D[] appSpotsImgWindows = new Texture2D[0];

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
}
