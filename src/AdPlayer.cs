/*
 * Plays one full-screen ad per request by working through a priority list of ad networks, then
 * tells the requesting object whether an ad was watched. A request enters through one of the
 * QualatraShowVideoAd methods and runs the GetMyAdsPriorityList coroutine, which may replace
 * adOrder with a comma-separated list from the server. It then calls internalShowAd, which tries
 * the entries in order until one network starts. The per-network Play methods, the native
 * callbacks, Update and OnApplicationPause all drive that pass through shared fields: adStarted,
 * actualAd, adSeen, delayFrames and backFromPause. Start must run before any request, because it
 * creates the progress dialog and waits for the global-variables object before it initializes the
 * networks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

/// <summary>
/// Each per-network Play method is called twice for one ad. With adStarted false it launches the ad
/// and sets adStarted. When internalShowAd runs again after a resume, a close callback or a
/// finished callback, adStarted is true. That second call clears adStarted, advances actualAd and
/// decides adSeen; if the ad does not count as seen, it calls internalShowAd again to try the next
/// entry.
/// </summary>
public class AdPlayer : MonoBehaviour
{
	#region global vars
	[Space(20)]
	public int videoTimedMinWait = 200;
	public int videoTimedMaxWait = 500;
	[Space(20)]
	public bool YuMeActive = true;
	public bool QualatraActive = true;
	public bool QualatraInterstitialActive = true;
	public bool AdColonyActive = true;
	public bool AdColonyActiveIOS = true;
	public bool ApplifierActive = true;
	public bool ApplifierActiveIOS = true;
	public bool AdmobActive = true;
	public bool AdmobActiveIOS = true;
	public bool AdmobActiveWP = true;
	public bool iAdActiveIOS = true;
	public bool AdxActive = true;
	public bool WindowsInterstitalActive = true;
	/// <summary>
	/// True only while a Qualatra interstitial is up, so OnGUI skips the black cover for it.
	/// </summary>
	private bool interstitialNoBackground = false;
	[Space(20)]
	public bool debugMessages = false;
	public bool testMode = false;
	public bool testAdx = false;
	/// <summary>
	/// Stretched over the whole screen by OnGUI while adStarted is true, hiding the game behind the
	/// ad.
	/// </summary>
	public Texture2D blackTexture;
	/// <summary>
	/// Set when the current network's ad counts as watched. It is passed to the caller, and when
	/// true it makes the end of internalShowAd reset every request field.
	/// </summary>
	private bool adSeen = false;
	/// <summary>
	/// Index into adOrder of the entry being tried. It advances when an entry is skipped or its ad
	/// finishes, and is reset to 0 per request.
	/// </summary>
	private int actualAd = 0;
	/// <summary>
	/// Set at the start of a request and cleared on entry to internalShowAd. Update resumes the
	/// flow only while it is false.
	/// </summary>
	private bool showTheAd = false;
	/// <summary>
	/// Blocks overlapping requests. It is cleared once the caller has been sent
	/// QualatraVideoAdFinished or the request is reset.
	/// </summary>
	private bool showingAd = false;
	/// <summary>
	/// Realtime at which a Qualatra or YuMe activity was launched. The second phase compares it
	/// with the current time to decide whether the ad counts as seen.
	/// </summary>
	private float myTime = 0;
	[HideInInspector]
	public bool adstopped = false;
	[HideInInspector]
	public bool adStarted = false;
	private bool adViewed = false;
	[HideInInspector]
	public int delayFrames = 0;
	[HideInInspector]
	public bool backFromPause = false;
	/// <summary>
	/// Copied from the global variables. When true, QualatraShowVideoAdForReal reports "not seen"
	/// at once without fetching a list.
	/// </summary>
	private bool premiumApp = false;
	private bool setQuitMenu = false;
	private GameObject quitMenuObject;
	private bool setQuitButtonController = false;
	private GameObject quitControllerObject;
	/// <summary>
	/// Network names matched by the switch in internalShowAd, tried from index actualAd onward. A
	/// received server list overwrites the entries in place, so the array length set in the
	/// inspector caps how many entries a list can hold.
	/// </summary>
	public string[] adOrder;
	public string[] adOrderIOS;
	public string[] adOrderWP;
	private string myAppName = string.Empty;
	private string myAppBuildID = string.Empty;
	private string postQuery = string.Empty;
	private string googleAdId = string.Empty;
	private bool googleLimit;
	/// <summary>
	/// The placeholder in the host is replaced with the app name on the first list fetch. The
	/// replaced string is written back to the field, so later fetches reuse it as it is.
	/// </summary>
	private string AdPriorityURL = "http://§§§.android.videoads.example/android/ad/videoad/videoad_unity_android.pl";
	private string AdPriorityURLIOS = "http://§§§.iphone.videoads.example/games/ad/videoad/videoad_unity_iphone.pl";
	private string AdPriorityURLWP = "http://§§§.wp.videoads.example/games/wp/ad/videoad/videoad_unity_wp.pl";
	private string adPlayedLogURL  = ".android.videoads.example/android/ad/videoad/adnw_unity.pl";
	private string adPlayedLogURLWP  = ".wp.videoads.example/games/wp/ad/videoad/adnw_unity.pl";
	private string adPlayedLogURLIOS  = ".iphone.videoads.example/games/ad/videoad/adnw_unity.pl";
	[Space(8)]
	public string AdColonyAppId;
	public string AdColonyZoneId;
	public string AdColonyZoneIdAnyNumber;
	public string AdColonyAppIdIOS;
	public string AdColonyZoneIdIOS;
	public string AdColonyZoneIdAnyNumberIOS;
	[Space(8)]
	public string adMobPublisherId;
	public string adMobPublisherIdAmazon;
	public string adMobPublisherIdSamsung;
	public string adMobPublisherIdIOSiPhone;
	public string adMobPublisherIdIOSiPad;
	public string adMobPublisherIdWindowsPhone;
	private bool ApplifierCampaignsAvailable = false;
	[Space(8)]
	public string adxPublisherId;
	public string adxPublisherIdIOS;
	private AndroidJavaClass YumeIntent;
	[Space(20)]
	public string WindowsStoreApplicationId;
	public string WindowsStoreVideoUnitId;
	public string WindowsPhoneApplicationId;
	public string WindowsPhoneVideoUnitId;
	public bool AdcolonyExludeWithBadDevice = false;
	public bool ApplifierExludeWithBadDevice = false;
	public bool QualatraInterstitialExludeWithBadDevice = false;
	public bool QualatraVideoExludeWithBadDevice = false;
	/// <summary>
	/// Upper bound on frames StartLater waits while the first scene (build index 0) is active.
	/// </summary>
	private int waitFramesBeforeActivating = 10;
	private GameObject myBanner;
	private AndroidJavaObject progressIntent;
	private AndroidJavaClass brightRollIntent;
	private static bool _instanceFound = false;
	#endregion
	
	/// <summary>
	/// Keeps one persistent instance and fills empty ids with fallbacks before any other script's
	/// Start can run.
	/// </summary>
	void Awake ()
	{
		name = "QualatraVideoAds";
		
		Type myType = this.GetType ();
		UnityEngine.Object[] destroyerInstances = FindObjectsOfType (myType);
		
		// FindObjectsOfType counts this object too, so two or more means an earlier instance
		// already exists. The newcomer destroys itself and returns before it touches any id, and
		// the surviving one is kept across scene loads.
		if (destroyerInstances.Length >= 2) {
			Destroy (this.gameObject);
			return;
		} else {
			DontDestroyOnLoad (this.gameObject);
		}
		
		// Adx is switched off for bundle identifiers containing this prefix, before StartLater
		// reads the flag.
		if (Application.bundleIdentifier.Contains ("com.welverix")) {
			AdxActive = false;
		}
		
		
		// Only an id equal to string.Empty is replaced; a null id stays null. Each replacement is
		// logged as a warning.
		if (adMobPublisherId == string.Empty) {
			Debug.LogWarning (("NO adMobPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adMobPublisherId = "ADMOB_INTERSTITIAL_UNIT_ID";
		}
		if (adMobPublisherIdAmazon == string.Empty) {
			Debug.LogWarning (("NO adMobPublisherIdAmazon in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adMobPublisherIdAmazon = "ADMOB_INTERSTITIAL_UNIT_ID";
		}
		if (adMobPublisherIdSamsung == string.Empty) {
			Debug.LogWarning (("NO adMobPublisherIdSamsung in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adMobPublisherIdSamsung = "ADMOB_INTERSTITIAL_UNIT_ID";
		}
		if (adMobPublisherIdIOSiPhone == string.Empty) {
			Debug.LogWarning (("NO adMobPublisherIdIOSiPhone in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adMobPublisherIdIOSiPhone = "ADMOB_INTERSTITIAL_UNIT_ID_IOS";
		}
		if (adMobPublisherIdIOSiPad == string.Empty) {
			Debug.LogWarning (("NO adMobPublisherIdIOSiPad in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adMobPublisherIdIOSiPad = "ADMOB_INTERSTITIAL_UNIT_ID_IOS";
		}
		if (adMobPublisherIdWindowsPhone == string.Empty) {
			Debug.LogWarning (("NO adMobPublisherIdWindowsPhone in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adMobPublisherIdWindowsPhone = "ADMOB_INTERSTITIAL_UNIT_ID_WP";
		}
		
		if (adxPublisherId == string.Empty) {
			Debug.LogWarning (("NO adxPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adxPublisherId = "ADX_INTERSTITIAL_UNIT_ID";
		}
		if (adxPublisherIdIOS == string.Empty) {
			Debug.LogWarning (("NO adxPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			adxPublisherIdIOS = "ADX_INTERSTITIAL_UNIT_ID_IOS";
		}
		
		// Applied after the fallback, so in test mode the Android Adx id is replaced even when one
		// was configured. The iOS id is left alone.
		if (testAdx) {
			adxPublisherId = "ADX_INTERSTITIAL_UNIT_ID_TEST";
		}
		
		
		if (AdColonyAppId == string.Empty) {
			Debug.LogWarning (("NO AdColonyAppId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			AdColonyAppId = "ADCOLONY_APP_ID";
		}
		if (AdColonyAppIdIOS == string.Empty) {
			Debug.LogWarning (("NO AdColonyAppIdIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			AdColonyAppIdIOS = "ADCOLONY_APP_ID_IOS";
		}
		
		
		if (AdColonyZoneId == string.Empty) {
			Debug.LogWarning (("NO AdColonyZoneId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			AdColonyZoneId = "ADCOLONY_ZONE_ID";
		}
		if (AdColonyZoneIdIOS == string.Empty) {
			Debug.LogWarning (("NO AdColonyZoneIdIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			AdColonyZoneIdIOS = "ADCOLONY_ZONE_ID_IOS";
		}
		if (AdColonyZoneIdAnyNumber == string.Empty) {
			Debug.LogWarning (("NO AdColonyZoneIdAnyNumber in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			AdColonyZoneIdAnyNumber = "ADCOLONY_ZONE_ID";
		}
		if (AdColonyZoneIdAnyNumberIOS == string.Empty) {
			Debug.LogWarning (("NO AdColonyZoneIdAnyNumberIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			AdColonyZoneIdAnyNumberIOS = "ADCOLONY_ZONE_ID_IOS";
		}

		// These game ids are declared in the Applifier region with inspector defaults, so this
		// branch runs only when they were cleared in the inspector.
		if (ApplifierGameId == string.Empty) {
			Debug.LogWarning (("NO ApplifierGameId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			ApplifierGameId = "UNITYADS_DEFAULT_GAME_ID";
		}
		if (ApplifierGameIdIOS == string.Empty) {
			Debug.LogWarning (("NO ApplifierGameIdIOS in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			ApplifierGameIdIOS = "UNITYADS_DEFAULT_GAME_ID_IOS";
		}

		if (YuMeDomainId == string.Empty) {
			Debug.LogWarning (("NO YuMeDomainId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			YuMeDomainId = "YUME_DOMAIN_ID";
		}	
		if (YuMeQsParams == string.Empty) {
			Debug.LogWarning (("NO YuMeQsParams in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			YuMeQsParams = "pubchannel=talkingcat";
		}

		if (WindowsStoreApplicationId == string.Empty) {
			Debug.LogWarning (("NO WindowsStoreApplicationId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			WindowsStoreApplicationId = "WINDOWS_APPLICATION_ID";
		}
		if (WindowsStoreVideoUnitId == string.Empty) {
			Debug.LogWarning (("NO WindowsStoreVideoUnitId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			WindowsStoreVideoUnitId = "WINDOWS_VIDEO_UNIT_ID";
		}

		if (WindowsPhoneApplicationId == string.Empty) {
			Debug.LogWarning (("NO WindowsPhoneApplicationId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			WindowsPhoneApplicationId = "WINDOWS_APPLICATION_ID";
		}
		if (WindowsPhoneVideoUnitId == string.Empty) {
			Debug.LogWarning (("NO WindowsPhoneVideoUnitId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id."));
			WindowsPhoneVideoUnitId = "WINDOWS_VIDEO_UNIT_ID";
		}
	}
	
	void Start ()
	{
		// Store-specific AdMob unit ids override the default when the build id names that store;
		// if both match, Samsung wins because it is checked second. Without the global-variables
		// object yet, the default id stays.
		if (adMobPublisherIdAmazon != string.Empty && GameObject.Find ("_KC Global Variable - do not destroy") && GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_app_build_id.Contains ("amazon")) {
			adMobPublisherId = adMobPublisherIdAmazon;
		}
		if (adMobPublisherIdSamsung != string.Empty && GameObject.Find ("_KC Global Variable - do not destroy") && GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_app_build_id.Contains ("samsung")) {
			adMobPublisherId = adMobPublisherIdSamsung;
		}
		// The native progress dialog is created hidden. activateIndicator and stopIndicator call
		// methods on it, so they depend on Start having run.
		string barColor = "#000000";
		progressIntent = new AndroidJavaObject ("com.kauf.util.ProgressDialog", barColor);
		progressIntent.Call ("setVisibility", false);
		
		StartCoroutine (StartLater ());
	}
	
	private IEnumerator StartLater ()
	{
		// Waits up to 10 frames, but only while scene 0 is active; in any other scene the loop
		// ends at once.
		int waitingCounter9 = waitFramesBeforeActivating;
		while (waitingCounter9 > 0 && SceneManager.GetActiveScene ().buildIndex == 0) {
			yield return new WaitForEndOfFrame ();
			waitingCounter9--;
		}
		
		int waitingCounter = 0;
		// These loops have no limit: the networks are not initialized until the global-variables
		// object exists and its app name is non-empty.
		while (!GameObject.Find ("_KC Global Variable - do not destroy")) {
			yield return new WaitForEndOfFrame ();
			waitingCounter--;
		}
		int waitingCounter2 = 0;
		while (GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_app_name == string.Empty) {
			yield return new WaitForEndOfFrame ();
			waitingCounter2--;
		}
		
		// Copies the request context used by the list fetch and play logging: the premium flag,
		// the POST query, the app name, the build id and the Google advertising id with its limit
		// flag.
		if (GameObject.Find ("_KC Global Variable - do not destroy")) {
			premiumApp = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().premiumApp;
			postQuery = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_app_query;
			myAppName = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_app_name;
			myAppBuildID = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_app_build_id;
			googleAdId = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_google_ad_id;
			googleLimit = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables> ().global_google_ad_limit;
			
		}
		
		// Each Init may clear its own Active flag on a weak device, so the flags read later in
		// internalShowAd reflect that outcome.
		if (ApplifierActive)
			ApplifierInit ();
		if (AdColonyActive)
			AdColonyInit ();
		if (AdmobActive)
			CreateAndLoadInterstitial ();
		if (AdxActive)
			AdxCreateAndLoadInterstitial ();
		if (YuMeActive)
			YuMeInit ();
		if (QualatraActive)
			qualatraVideoInit ();
		if (QualatraInterstitialActive)
			qualatraInterstitialInit ();
		// The iAd switch is turned off here whenever it is on, and iAdInterstitial does nothing
		// without it.
		if (iAdActiveIOS)
			iAdActiveIOS = false;
		if (WindowsInterstitalActive)
			WindowsCreateAndLoadInterstitial ();
	}
	
	/// <summary>
	/// Realtime before which no new priority list is fetched; 0 means fetch on the next request. It
	/// is set from the list's first entry and from the play-log reply.
	/// </summary>
	private float timeToWaitTillNewList = 0f;
	/// <summary>
	/// Start of the current request. internalShowAd stops trying entries once 20 seconds have
	/// passed without any ad starting.
	/// </summary>
	private float playStartTime = 0f;
	private bool resumeQuitMenuStatus = false;
	/// <summary>
	/// Makes loadingStatus act once per request; it is cleared when the request ends or a Qualatra
	/// interstitial closes.
	/// </summary>
	private bool loadingActivated = false;
	
	/// <summary>
	/// Shows the native progress dialog and hides the quit menu and the banners for the duration of
	/// a request.
	/// </summary>
	private void loadingStatus ()
	{
		if (!loadingActivated) {
			if (debugMessages)
				Debug.Log ("VAD---loadingStatus---->>>>> 1");
			activateIndicator ();
			if (debugMessages)
				Debug.Log ("VAD---loadingStatus---->>>>> 2");
			deactivateQuitMenu ();
			if (debugMessages)
				Debug.Log ("VAD---loadingStatus---->>>>> 3");
			deactivateBanners ();
			if (debugMessages)
				Debug.Log ("VAD---loadingStatus---->>>>> 4");

			loadingActivated = true;
		}
	}
	
	/// <summary>
	/// Fetches the priority list if the wait window has passed (or for an instant request), then
	/// runs internalShowAd. Otherwise it ends the request with "not seen". If the fetch fails or
	/// testMode is on, the existing adOrder is kept.
	/// </summary>
	private IEnumerator GetMyAdsPriorityList ()
	{
		if (debugMessages)
			Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> ");
		
		if (timeToWaitTillNewList < Time.realtimeSinceStartup || playNow) {
			if (debugMessages)
				Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 2");
			if (listPreCachedTime <= Time.realtimeSinceStartup || playNow) {
				if (debugMessages)
					Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 2.5");
				loadingStatus ();
				if (debugMessages)
					Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 3");
				AdPriorityURL = AdPriorityURL.Replace ("§§§", myAppName);
				WWWForm form = new WWWForm ();
				// Splits the stored query into form fields. For example, "a=1&b=2" adds a=1 and
				// b=2. An empty query splits to a single empty key, which is skipped.
				string[] postArray = postQuery.Split ("&" [0]);
				foreach (string parameter in postArray) {
					string[] parameterSplit = parameter.Split ("=" [0]);
					if (parameterSplit[0] != string.Empty) {
						form.AddField (parameterSplit [0], parameterSplit [1]);
					}
				}
				
				// Marks an instant request in the form sent to the server.
				if (playNow)
					form.AddField ("s", "y");
				
				bool listReceived = false;
				QualatraWeb.KCWeb myWeb = QualatraWeb.KCWeb.Instance;
				string resultWeb = string.Empty;
				// The web helper runs on its own; this coroutine polls its status once per frame,
				// then reads error and textResult and destroys the helper.
				myWeb.retrieveText (AdPriorityURL, form, 5f, 15f, true);
				while (!myWeb.status) {
					yield return null;
				}
				if (myWeb.error == null) {
					listReceived = true;
					resultWeb = myWeb.textResult;
				} else {
					listReceived = false;
				}
				myWeb.destroyInstance ();
				// Test mode ignores whatever came back, so the inspector order is used.
				if (testMode == true) {
					listReceived = false;
				}
			
				if (debugMessages)
					Debug.Log ("VAD---list received: " + listReceived);
				if (listReceived == true) {
					if (debugMessages)
						Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 7");
					// Every slot is cleared first, so a shorter list leaves empty entries, which
					// fall to the default case and are skipped.
					for (int i = 0; i <= adOrder.Length - 1; i++) {
						adOrder [i] = string.Empty;
					}
					if (debugMessages)
						Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 8");
					// For example, "applifier,adcolony" fills adOrder[0]="applifier" and
					// adOrder[1]="adcolony".
					string[] tempArray = resultWeb.Split ("," [0]);
					int orderIndex = 0;
					foreach (string parameter in tempArray) {
						if (debugMessages)
							Debug.Log ("VAD---priority---->>>>> " + parameter);
						adOrder [orderIndex] = parameter;
						orderIndex++;
					}
					if (debugMessages)
						Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 9");
					// A number after a colon in the first entry sets the wait. For a first entry
					// ending in ":30", the next fetch happens 30 seconds from now. A missing, zero
					// or unparsable number sets 0, so the next request fetches again.
					string[] myWait = adOrder [0].Split (":" [0]);
					if (myWait.Length > 1) {
						int myIntWait = 0;
						Int32.TryParse (myWait [1], out myIntWait);
						if (myIntWait > 0) {
							timeToWaitTillNewList = Time.realtimeSinceStartup + myIntWait;
						} else {
							timeToWaitTillNewList = 0;
						}
					} else {
						timeToWaitTillNewList = 0;
					}
				}
			}
			if (debugMessages)
				Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 4");
			internalShowAd ();
		} else {
			if (debugMessages)
				Debug.Log ("VAD---GetMyAdsPriorityList---->>>>> 5");
			showingAd = false;
			adViewed = false;
			adSeen = false;
			actualAd = 0;
			delayFrames = 0;
			showTheAd = false;
			adStarted = false;
			backFromPause = false;
			showingAd = false;
			AudioListener.pause = false;
			
			if (MessageBackObject) {
				MessageBackObject.SendMessage ("QualatraVideoAdFinished", adSeen, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// While an ad is running, a black texture covers the screen. The very low GUI.depth draws it
	/// above other OnGUI output.
	/// </summary>
	private void OnGUI ()
	{
		if (adStarted) {
			if (!interstitialNoBackground) {
				GUI.depth = -200000000;
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill, false);
			}
		}
	}
	
	void Update ()
	{
		if (!adstopped) {
			// After a resume, the countdown runs once per frame. For example, with delayFrames 3,
			// the first frame takes it to 2 and the second to 1, and then the second phase runs.
			// If the network has already reported adViewed, it runs on the first frame.
			if (!showTheAd && adStarted && delayFrames > 0 && backFromPause) {
				delayFrames--;
				if ((delayFrames <= 1 || adViewed)) {
					backFromPause = false;
					delayFrames = 0;
					internalShowAd ();
				}
			}
			// With no countdown pending, a resume runs the second phase on the next frame. The
			// first block has already cleared backFromPause when it fired, so the two blocks never
			// both run in one frame.
			if (!showTheAd && adStarted && delayFrames == 0 && backFromPause) {
				backFromPause = false;
				delayFrames = 0;
				internalShowAd ();
			}
			
			// After the iAd show flag is set, one coroutine waits 1.5 seconds. Once iAdWait is
			// set, each frame calls adViewDidChange(true) to move on, until the second phase
			// clears iAdShowed.
			if (iAdShowed && adStarted) {
				if (!iAdWait && !iAdStopCheck) {
					iAdStopCheck = true;
					StartCoroutine (iAdAfterShow ());
				} else if (iAdWait && iAdStopCheck) {
					adViewDidChange (true);
				}
			}
		}
	}
	
	[Space(20)]
	public int StopProcessorLimit = 2;
	public int StopMemoryLimit = 1024;
	
	/// <summary>
	/// Stops the networks only on a device at or under either limit.
	/// </summary>
	public void StopOnBadDeviceInterstitial ()
	{
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			StopAllInterstitial ();
		}
	}
	
	/// <summary>
	/// Tears down each active network once and sets adstopped, which makes Update idle. A repeated
	/// call while stopped does nothing.
	/// </summary>
	public void StopAllInterstitial ()
	{
		if (!adstopped) {
			
			if (AdColonyActive)
				AdColonyStop ();
			if (YuMeActive)
				YuMeStop ();
			if (ApplifierActive)
				ApplifierStop ();
			if (AdmobActive)
				AdmobStop ();
			if (AdxActive)
				AdxStop ();
			
			adstopped = true;
			if (debugMessages)
				Debug.Log ("VAD--- AD stopped");
		}
	}
	
	/// <summary>
	/// Counterpart of StopAllInterstitial: it re-creates each active network and clears adstopped.
	/// A call while not stopped does nothing.
	/// </summary>
	public void RestartAllInterstitial ()
	{
		if (adstopped) {
			
			if (AdColonyActive)
				AdColonyRestart ();
			if (YuMeActive)
				YuMeRestart ();
			if (ApplifierActive)
				ApplifierRestart ();
			if (AdmobActive)
				AdmobRestart ();
			if (AdxActive)
				AdxRestart ();
			
			adstopped = false;
			if (debugMessages)
				Debug.Log ("VAD--- AD restartet");
		}
	}
	
	#region connector functions
	private float listPreCachedTime = 0f;
	/// <summary>
	/// iAd show sequence used by Update: iAdShowed marks the show, iAdStopCheck makes Update start
	/// the wait coroutine once, and iAdWait signals that the wait is over.
	/// </summary>
	private bool iAdShowed = false;
	private bool iAdWait = false;
	private bool iAdStopCheck = false;
	/// <summary>
	/// Marks an instant request; it makes GetMyAdsPriorityList ignore the list wait window and adds
	/// the instant flag to the form.
	/// </summary>
	private bool playNow = true;
	/// <summary>
	/// Receiver of QualatraVideoAdFinished; a destroyed or null receiver is skipped.
	/// </summary>
	private GameObject MessageBackObject;
	[HideInInspector]
	public bool adCheckDone = false;
	
	public void QualatraShowVideoAdInstant (GameObject messageObj)
	{
		playNow = true;
		QualatraShowVideoAdForReal (messageObj);
	}
	
	public void QualatraShowVideoAd (GameObject messageObj)
	{
		playNow = false;
		QualatraShowVideoAdForReal (messageObj);
	}
	
	public void QualatraShowVideoAdForReal (GameObject messageObj)
	{
		// playNow is forced true here, so the value set by QualatraShowVideoAd is overwritten and
		// a list request always goes out.
		playNow = true;
		if (adstopped) {
			RestartAllInterstitial ();
		}
		MessageBackObject = messageObj;
		
		
		// A request already in progress keeps its original flow; only the receiver is replaced by
		// the line above.
		if (showingAd == true) {
			return;
		}
		showingAd = true;
		showTheAd = true;
		adViewed = false;
		adSeen = false;
		actualAd = 0;
		delayFrames = 0;
		adStarted = false;
		backFromPause = false;
		// Resets the timed-request clock, so QualatraShowVideoAdTimed counts from this request as
		// well.
		waitStartTimeSave = Time.realtimeSinceStartup;
		playStartTime = Time.realtimeSinceStartup;
		
		// Offline or premium: no ad is tried, audio is unpaused and the caller is told adSeen
		// (false at this point).
		if (KCNetwork.KCOnline () && premiumApp == false) {
			StartCoroutine (GetMyAdsPriorityList ());
		} else {
			showingAd = false;
			AudioListener.pause = false;
			if (MessageBackObject) {
				MessageBackObject.SendMessage ("QualatraVideoAdFinished", adSeen, SendMessageOptions.DontRequireReceiver);
				
			}
		}
	}
	
	private float waitStartTimeSave = 0f;
	
	/// <summary>
	/// Shows an ad only after a random interval since the last request. For example, if the last
	/// request was at t=100 s and the draw is 300, calls succeed from t=400 s on. A new value is
	/// drawn on every call, so repeated polling tends to succeed early in the range.
	/// </summary>
	public void QualatraShowVideoAdTimed (GameObject messageObj)
	{
		float timeToWait = UnityEngine.Random.Range (videoTimedMinWait, videoTimedMaxWait);
		if ((waitStartTimeSave + timeToWait) <= Time.realtimeSinceStartup) {
			waitStartTimeSave = Time.realtimeSinceStartup;
			QualatraShowVideoAd (messageObj);
		}
	}
	
	/// <summary>
	/// Restarts the timed-request clock so a timed ad does not come right after a level load.
	/// </summary>
	void OnLoadingLevel ()
	{
		waitStartTimeSave = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Looked up by name on each call; if the banner manager is absent, nothing happens.
	/// </summary>
	private void deactivateBanners ()
	{
		if (GameObject.Find ("QualatraAdsManager") != null) {
			if (debugMessages)
				Debug.Log ("VAD---deactivateAds 1");
			GameObject.Find ("QualatraAdsManager").GetComponent<QualatraAdsManager> ().deactivateAds ();
			if (debugMessages)
				Debug.Log ("VAD---deactivateAds 2");
		}
	}
	
	private void activateBanners ()
	{
		if (GameObject.Find ("QualatraAdsManager") != null) {
			GameObject.Find ("QualatraAdsManager").GetComponent<QualatraAdsManager> ().activateAds ();
		}
	}
	
	/// <summary>
	/// Hides the quit menu only if it is active, remembering that it did so in setQuitMenu. It also
	/// saves the menu's resume flag before forcing it to true.
	/// </summary>
	private void deactivateQuitMenu ()
	{
		setQuitMenu = false;
		quitMenuObject = GameObject.Find ("Quit Menu");
		if (quitMenuObject) {
			if (quitMenuObject.activeSelf) {
				resumeQuitMenuStatus = quitMenuObject.GetComponent<quitMenu> ().doNotShowResume;
				quitMenuObject.GetComponent<quitMenu> ().doNotShowResume = true;
				quitMenuObject.SetActive (false);
				setQuitMenu = true;
			}
		}
	}
	
	/// <summary>
	/// Reactivates the menu only if deactivateQuitMenu hid it, then forgets the object, so a second
	/// call does nothing.
	/// </summary>
	private void activateQuitMenu ()
	{
		if (quitMenuObject) {
			if (setQuitMenu) {
				quitMenuObject.SetActive (true);
			}
		}
		quitMenuObject = null;
		setQuitMenu = false;
	}
	
	/// <summary>
	/// Checks visibility first, so repeated calls make no redundant native calls.
	/// </summary>
	private void activateIndicator ()
	{
		if (!progressIntent.Call<bool> ("isVisible")) {
			progressIntent.Call ("setVisibility", true);
		}
	}
	
	private void stopIndicator ()
	{
		if (progressIntent.Call<bool> ("isVisible")) {
			progressIntent.Call ("setVisibility", false);
		}
	}


	/// <summary>
	/// Reports a played ad and lets the server set the delay before the next list fetch. Parameters
	/// named "own_apps" are left out of the form.
	/// </summary>
	private IEnumerator adPlayedLog (string adnetwork, string ad_id)
	{
		if (KCNetwork.KCOnline ()) {
			// Blocks list fetches for 7 seconds up front. If the reply is empty or the request
			// fails, this hold stands.
			timeToWaitTillNewList = Time.realtimeSinceStartup + 7;

			string myUrl = "http://" + myAppName + adPlayedLogURL;

			WWWForm myForm = new WWWForm ();
			myForm.AddField ("ad_network", adnetwork);
			myForm.AddField ("ad_id", ad_id);
		
			
			string[] postArray = postQuery.Split ("&" [0]);
			foreach (string parameter in postArray) {
				string[] parameterSplit = parameter.Split ("=" [0]);
				
				if (parameterSplit[0] != string.Empty && parameterSplit[0] != "own_apps") {
					myForm.AddField (parameterSplit [0], parameterSplit [1]);
				}
			}
			QualatraWeb.KCWeb myWeb = QualatraWeb.KCWeb.Instance;
			myWeb.retrieveText (myUrl, myForm, 5f, 15f, true);
			while (!myWeb.status) {
				yield return null;
			}
			if (myWeb.error == null) {
				string myNewText = myWeb.textResult;
				// For a reply of "45", the next fetch is held for 45 seconds. For "0" or
				// non-numeric text, the wait is 0, so the next request fetches.
				if (myNewText != string.Empty) {
					int myIntWait = 0;
					Int32.TryParse (myNewText, out myIntWait);
					if (myIntWait > 0) {
						timeToWaitTillNewList = Time.realtimeSinceStartup + myIntWait;
						if (debugMessages)
							Debug.Log ("VAD ++++++++++++++ 1. time to wait " + timeToWaitTillNewList);
					} else {
						timeToWaitTillNewList = 0f;
					
						if (debugMessages)
							Debug.Log ("VAD ++++++++++++++ 2. time to wait " + timeToWaitTillNewList);
					}
				}
			}
			myWeb.destroyInstance ();
			if (debugMessages)
				Debug.Log ("VAD ++++++++++++++ just logged the ad for " + adnetwork);
		}
	}
	#endregion
	
	#region select and run function

	/// <summary>
	/// Walks adOrder from actualAd and launches the first enabled, ready network. The same method
	/// ends the request when no network is left or the played one has finished.
	/// </summary>
	public void internalShowAd ()
	{
		showTheAd = false;
		if (KCNetwork.KCOnline ()) {
			if (debugMessages) {
				Debug.Log ("VAD+INTERNEAL_SHOWAD++++++++++++++++++++++++++ start ads");
			}
			bool showingNow = false;
			// Game audio is muted for the whole pass; each end path unpauses it, except when an ad
			// launches.
			AudioListener.pause = true;
			if (debugMessages)
				Debug.Log ("VAD*actualAd=" + actualAd + " -- adOrder.Length=" + adOrder.Length);
			// iii and actualAd advance together, since every case either starts an ad (ending the
			// loop through showingNow) or increments actualAd. The switch reads adOrder[actualAd].
			for (int iii = actualAd; iii <= adOrder.Length - 1 && showingNow == false; iii++) {
				// Gives up once 20 seconds have passed since the request began and nothing has
				// started. Setting iii is redundant with the break.
				if ((playStartTime + 20 < Time.realtimeSinceStartup && !adStarted)) {
					iii = 10000000;
					break;
				}
				switch (adOrder [actualAd]) {
				case "qualatra":
					if (debugMessages)
						Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd]);
					if (QualatraActive) {
						loadingStatus ();
						showingNow = true;
						QualatraPlayVideo ();
					} else {
						actualAd++;
					}
					break;
				case "yume":
					if (debugMessages)
						Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd]);
					if (YuMeActive) {
						loadingStatus ();
						showingNow = true;
						YuMePlayVideo ();
					} else {
						actualAd++;
					}
					break;
				case "applifier":
					if (debugMessages)
						Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd] 
							+ " advertisement ready: " + Advertisement.isReady (null));
					if (ApplifierActive) {
						// With adStarted true this is the second phase, so the network is entered
						// even if it is no longer ready, to close out its ad.
						if (Advertisement.isReady (null) || adStarted == true) {
							showingNow = true;
							loadingStatus ();
							ApplifierPlayVideo ();
						} else {
							actualAd++;
						}
					} else {
						actualAd++;
					}
					break;
				case "adcolony":
					if (debugMessages)
						Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd]);
					if (AdColonyActive) {
						if (debugMessages)
							Debug.Log ("VAD*adcolony true ");
						if (AdColony.IsVideoAvailable (AdColonyZoneId) || adStarted == true) {
							if (debugMessages)
								Debug.Log ("VAD*adcolony play now ");
							showingNow = true;
							loadingStatus ();
							AdColonyPlayVideo ();
							if (debugMessages)
								Debug.Log ("VAD*adcolony play now 2");
						} else {
							actualAd++;
						}
					} else {
						actualAd++;
					}
					break;
				case "admobinterstitial":
					if (AdmobActive) {
						if (debugMessages)
							Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd] + " is the interstitial loaded: " + adMobInterstitial.IsLoaded ());
						if (adMobInterstitial.IsLoaded () || adStarted == true) {
							showingNow = true;
							loadingStatus ();
							AdmobInterstitial ();
						} else {
							actualAd++;
						}
					} else {
						actualAd++;
					}
					break;
				case "adxinterstitial":
					if (debugMessages)
						Debug.Log ("VAD*case adxinterstitial");
					if (AdxActive) {
						if (debugMessages)
							Debug.Log ("VAD*case adxinterstitial inside");
						if (debugMessages)
							Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd] + " is the interstitial loaded: " + adxInterstitial.IsLoaded ());
						if (adxInterstitial.IsLoaded () || adStarted == true) {
							showingNow = true;
							loadingStatus ();
							AdxInterstitial ();
						} else {
							actualAd++;
						}
					} else {
						actualAd++;
					}

					
					if (debugMessages && !showingNow)
						Debug.Log ("VAD*case adxinterstitial END");
					break;
				
				// iAd entries are always passed over here.
				case "iad":
					actualAd++;
					break;
				case "windowsinterstitial":
					if (debugMessages)
						Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd] + " is ready with file: " + InterstitialWindowsReady);
					if (WindowsInterstitalActive && InterstitialWindowsReady) {
						showingNow = true;
						if (debugMessages)
							Debug.Log ("VAD*adOrder[actualAd]: adfound 1");
						
						loadingStatus ();
						
						if (debugMessages)
							Debug.Log ("VAD*adOrder[actualAd]: adfound 2");
						WindowsInterstitial ();
						if (debugMessages)
							Debug.Log ("VAD*adOrder[actualAd]: adfound 3");
					} else {
						if (debugMessages)
							Debug.Log ("VAD*adOrder[actualAd]: NOT FOUND");
						actualAd++;
					}
					break;
				case "qualatrainterstitial":
					if (debugMessages)
						Debug.Log ("VAD*adOrder[actualAd]: " + adOrder [actualAd] + " is ready with file: " + this.gameObject.GetComponentInChildren<qualatraInterstitial> ().isReady);
					// The child component signals readiness with a non-empty string; an empty
					// string means skip.
					if (QualatraInterstitialActive && this.gameObject.GetComponentInChildren<qualatraInterstitial> ().isReady != string.Empty) {
						showingNow = true;
						loadingStatus ();
						QualatraInterstitial ();
					} else {
						actualAd++;
					}
					break;
				default:
					actualAd++;
					break;
				}
			}
		}
		// Reached when no network could start (or the one that ran has finished): restore
		// indicator, banners, quit menu and audio, then tell the caller with adSeen. A nested pass
		// that already told the caller has cleared showingAd, so the caller is told once.
		if (!adStarted && showingAd) {
			if (debugMessages) {
				Debug.Log ("VAD*adend************************************************ 1");
			}
			loadingActivated = false;
			stopIndicator ();
			activateBanners ();
			activateQuitMenu ();
			showingAd = false;
			AudioListener.pause = false;
			
			if (MessageBackObject) {
				MessageBackObject.SendMessage ("QualatraVideoAdFinished", adSeen, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Once an ad is seen, or when offline, every request field is reset so the next request
		// starts from adOrder[0].
		if (adSeen == true || !KCNetwork.KCOnline ()) {
			if (debugMessages) {
				Debug.Log ("VAD*adend************************************************ 2");
			
			}
			showingAd = false;
			adViewed = false;
			adSeen = false;
			actualAd = 0;
			delayFrames = 0;
			showTheAd = false;
			adStarted = false;
			backFromPause = false;
			loadingActivated = false;
			stopIndicator ();
			activateQuitMenu ();
		
		}
	}
	#endregion
	
	#region pause function
	/// <summary>
	/// Resume is the main signal that a native full-screen ad has closed on platforms where the
	/// close callbacks do not call internalShowAd.
	/// </summary>
	public void OnApplicationPause (bool pauseStatus)
	{
		if (debugMessages) {
			Debug.Log ("VAD*PAUSE*********************************************** pause ---" + pauseStatus 
				+ "--- Application.internetReachability " + Application.internetReachability 
				+ " delayFrames: " + delayFrames + " adViewed: "
				+ adViewed + " adStarted: " + adStarted);
		}


		
		// Only a resume is handled; going into pause changes nothing.
		if (!pauseStatus) {

			if (adStarted) {
				AudioListener.pause = true;
			}
			backFromPause = true;
			// With no countdown pending, or once the network has reported a view, the second phase
			// runs at once. Otherwise Update counts delayFrames down first.
			if (delayFrames <= 0 || adViewed) {
				if (adStarted) {
					if (debugMessages) {
						Debug.Log ("VAD*PAUSE************************************************ adViewed start in pause: " 
							+ adViewed + " delayFrames: " + delayFrames);
					}
					delayFrames = 0;
					backFromPause = false;
					internalShowAd ();
				}
			}
		}
	}

	#endregion
	
	#region QUALATRA VIDEO ADS
	/// <summary>
	/// On a weak device with the exclusion set, the network is switched off. Otherwise the stored
	/// advertising id and limit flag are passed to the native side, but only if an id was obtained.
	/// </summary>
	public void qualatraVideoInit ()
	{
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			if (QualatraVideoExludeWithBadDevice) {
				QualatraActive = false;
				return;
			}
		}
		if (googleAdId != string.Empty) {
			AndroidJavaClass UserInfos = new AndroidJavaClass ("com.kauf.marketing.UserInfos");
			UserInfos.CallStatic ("setGooglePlayServicesAdId", googleAdId);
			UserInfos.CallStatic ("setGooglePlayServicesAdLimitTracking", googleLimit);
		}
	}

	
	
	/// <summary>
	/// Launches the native video activity in the first phase. In the second phase, the ad counts as
	/// seen only if more than 5 seconds (5000 ms / 1000, integer division) have passed since
	/// launch.
	/// </summary>
	private void QualatraPlayVideo ()
	{
		if (QualatraActive && !adSeen && KCNetwork.KCOnline ()) {
			bool debugMode = false;
			long timeBackButtonLocked = 5000;
			long timeUntilUnlockAndroidBackButton = 5000;
			if (!adStarted) {
				if (debugMessages)
					Debug.Log ("VAD*qualatra************************************ gestartet");
				AndroidJavaClass Qualatra = new AndroidJavaClass ("com.kauf.marketing.Qualatra");
				Qualatra.CallStatic ("setPreferences", debugMode, timeBackButtonLocked, timeUntilUnlockAndroidBackButton);
				myTime = Time.realtimeSinceStartup;
				
				adStarted = true;
				Qualatra.CallStatic ("startActivity");
			} else {
				adStarted = false;
				actualAd = actualAd + 1;
				// For example, launched at t=10 s: a resume at t=16 counts as seen and is logged,
				// while a resume at t=13 moves on to the next entry.
				if ((myTime + (timeUntilUnlockAndroidBackButton / 1000)) < Time.realtimeSinceStartup) {
					if (debugMessages)
						Debug.Log ("VAD*qualatra*********************************** adseen TRUE qualatra");
					adSeen = true;
					StartCoroutine (adPlayedLog ("qualatra", string.Empty));
					
				} else {
					if (debugMessages)
						Debug.Log ("VAD*qualatra*********************************** ad gone qualatra myTime + timeBackButtonLocked " 
							+ myTime + " + " + timeUntilUnlockAndroidBackButton + " Time.realtimeSinceStartup: " + Time.realtimeSinceStartup);
					internalShowAd ();
				}
			}
		}
	}
	#endregion
	
	#region QUALATRA INTERSTITIAL
	/// <summary>
	/// Unless excluded on a weak device, enables the child qualatraInterstitial component, which
	/// internalShowAd checks for readiness.
	/// </summary>
	public void qualatraInterstitialInit ()
	{
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			if (QualatraInterstitialExludeWithBadDevice) {
				QualatraInterstitialActive = false;
				return;
			}
		}
		this.gameObject.GetComponentInChildren<qualatraInterstitial> ().interstitialActive = true;
	}
	
	/// <summary>
	/// Shows the child interstitial without the black cover and with the progress dialog hidden.
	/// Its second phase marks it seen, reruns internalShowAd so the request is reported and reset,
	/// then logs the play.
	/// </summary>
	public void QualatraInterstitial ()
	{
		if (QualatraInterstitialActive && !adSeen && KCNetwork.KCOnline ()) {
			if (!adStarted) {
				deactivateQuitButtonController ();
				if (debugMessages)
					Debug.Log ("VAD*qualatra Interstitial************************************ gestartet");
				interstitialNoBackground = true;
				stopIndicator ();
				this.gameObject.GetComponentInChildren<qualatraInterstitial> ().showKcInterstitial ();
				adStarted = true;
			} else {
				interstitialNoBackground = false;
				adStarted = false;
				actualAd = actualAd + 1;
				
				if (debugMessages)
					Debug.Log (" VAD*qualatra Interstitial*********************************** adseen TRUE qualatra");
				adSeen = true;
				internalShowAd ();
				StartCoroutine (adPlayedLog ("qualatrainterstitial", this.gameObject.GetComponentInChildren<qualatraInterstitial> ().myRedirectFilename));
				AudioListener.pause = false;//resume gameplay
				StartCoroutine (waitActivateQuitMenu ());//shows quit menu again after some time, because android resets the quit button controller
			}
		}
	}
	
	/// <summary>
	/// Restores the quit controller only if deactivateQuitButtonController hid it.
	/// </summary>
	private void activateQuitButtonController ()
	{
		if (quitControllerObject) {
			if (setQuitButtonController) {
				quitControllerObject.SetActive (true);
			}
			quitControllerObject = null;
		}
		setQuitButtonController = false;
	}
	
	/// <summary>
	/// Looks up the controller by name and hides it only if it is active, remembering that in
	/// setQuitButtonController.
	/// </summary>
	private void deactivateQuitButtonController ()
	{
		setQuitButtonController = false;
		quitControllerObject = GameObject.Find ("QuitController");
		if (quitControllerObject) {
			if (quitControllerObject.activeSelf) {
				quitControllerObject.SetActive (false);
				setQuitButtonController = true;
			}
		}
	}
	
	/// <summary>
	/// The 0.3-second delay runs before the quit controller is restored and loading state is
	/// cleared.
	/// </summary>
	private IEnumerator waitActivateQuitMenu ()
	{
		yield return new WaitForSeconds (0.3f);
		loadingActivated = false;
		if (debugMessages)
			Debug.Log (" VAD*qualatra Interstitial*********************************** activate quit menu: " + setQuitMenu);
		activateQuitButtonController ();
	}
	#endregion
	
	#region YUME
	private void YuMeRestart ()
	{
		YuMeInit ();
	}
	
	/// <summary>
	/// Drops the native YuMe class handle; YuMeRestart creates and initializes a new one.
	/// </summary>
	private void YuMeStop ()
	{
		YumeIntent.Dispose ();
		YumeIntent = null;
	}
	
	[Space(20)]
	public string YuMeDomainId = "YUME_DOMAIN_ID";
	public string YuMeQsParams = "pubchannel=talkingcat";

	/// <summary>
	/// Initializes the native YuMe interface with the domain id and query parameters, falling back
	/// to defaults set in Awake.
	/// </summary>
	private void YuMeInit ()
	{
		bool developmentMode = false;
		string audTag = "http://plg1.yumenetworks.com/";
		
		string domainID = YuMeDomainId;
		string qsPARAMS = YuMeQsParams;
		YumeIntent = new AndroidJavaClass ("com.kauf.marketing.YuMeInterface");
		YumeIntent.CallStatic ("init", developmentMode, audTag, domainID, qsPARAMS);
		
		
	}
	
	/// <summary>
	/// Same two-phase scheme as QualatraPlayVideo. The second phase counts the ad as seen only if
	/// more than 5 seconds have passed since launch.
	/// </summary>
	private void YuMePlayVideo ()
	{
		if (debugMessages)
			Debug.Log ("VAD=YUME======================= IN HERE!!!!!!!!!!!!!!!");
		if (YuMeActive && !adSeen && KCNetwork.KCOnline ()) {
			
			long timeUntilUnlockAndroidBackButton = 15000;//min time to wait before showing the reward
			if (!adStarted) {
				AndroidJavaClass Yume = new AndroidJavaClass ("com.kauf.marketing.YuMe");
				Yume.CallStatic ("setPreferences", timeUntilUnlockAndroidBackButton);
				
				myTime = Time.realtimeSinceStartup;
				
				adStarted = true;
				if (debugMessages)
					Debug.Log ("VAD=YUME======================= just starting YUME");
				Yume.CallStatic ("startActivity");
			} else {
				adStarted = false;
				actualAd = actualAd + 1;
				// For example, launched at t=20 s: a resume at t=26 is logged as seen; a resume at
				// t=23 tries the next entry.
				if ((myTime + 5) < Time.realtimeSinceStartup) {
					if (debugMessages)
						Debug.Log ("VAD=YUME======================= adseen YUME");
					adSeen = true;
					StartCoroutine (adPlayedLog ("yume", string.Empty));
					
				} else {
					if (debugMessages)
						Debug.Log ("VAD=YUME======================= go out");
					internalShowAd ();
				}
			}
		}
		
		
	}
	#endregion
	
	#region Tremor Video
	private void TremorInit ()
	{
	
	}
	
	private void TremorPlayVideo ()
	{
	
	}
	#endregion
	
	#region AdColony

	
	private void AdColonyRestart ()
	{
	}
	
	private void AdColonyStop ()
	{
	}

	/// <summary>
	/// Unless excluded on a weak device, registers the three callbacks and configures both zones.
	/// The callbacks must be set before Configure so that no event is missed.
	/// </summary>
	private void AdColonyInit ()
	{
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			if (AdcolonyExludeWithBadDevice) {
				AdColonyActive = false;
				return;
			}
		}
		
		
		AdColony.OnVideoStarted = this.AdColonyOnVideoStarted;
		AdColony.OnVideoFinished = this.AdColonyOnVideoFinished;
		AdColony.OnV4VCResult = this.AdColonyOnV4VCResult;
		
		AdColony.Configure ("1.0", AdColonyAppId, new string[] { AdColonyZoneId, AdColonyZoneIdAnyNumber });
	}
	
	/// <summary>
	/// Second phase counts the ad as seen only when a callback has set adViewed. After logging it,
	/// adViewed is cleared for the next ad.
	/// </summary>
	private void AdColonyPlayVideo ()
	{
		if (debugMessages)
			Debug.Log ("VAD*AdColony*********************************** in function is video available? " + AdColony.IsVideoAvailable (AdColonyZoneId));
		if (AdColonyActive && !adSeen && KCNetwork.KCOnline ()) {
			if (!adStarted) {
					adStarted = true;
					// A resume then waits two frames in Update unless a callback reports a view
					// sooner.
					delayFrames = 3;
					AdColony.ShowVideoAd (AdColonyZoneId);
					if (debugMessages)
						Debug.Log ("VAD*AdColony*********************************** started");
				} else {
					adStarted = false;
					actualAd = actualAd + 1;
					if (adViewed) {
						if (debugMessages)
							Debug.Log ("VAD*AdColony*********************************** adseen");
						adSeen = true;
						StartCoroutine (adPlayedLog ("adcolony", string.Empty));
						adViewed = false;
					} else {
						if (debugMessages)
							Debug.Log ("VAD*AdColony*********************************** ad go on");
						internalShowAd ();
					}
				}
		}
	}
	
	/// Called when an ad video starts playing
	void AdColonyOnVideoStarted ()
	{
		if (debugMessages)
			Debug.Log ("VAD*AdColony************************* An AdColony video is starting to play.");
		adViewed = true;
	}
	
	/// Called when an ad video finishes playing, use bool success to determine if it finished playing all the way through
	void AdColonyOnVideoFinished (bool success)
	{
		if (debugMessages)
			Debug.Log ("VAD*AdColony************************* AdColonyOnVideoFinished " + success);
		adViewed = success;
		delayFrames = 0;
		backFromPause = false;
		if (!success || Application.platform == RuntimePlatform.IPhonePlayer)
			internalShowAd ();
	}
	 
	/// Called when a V4VC / Virtual Economy video offer finishes 
	/// success - true if the user watched the video all the way through
	/// name - the V4VC reward name defined in the AdColony Portal for this zone
	/// amount - the amount of virtual currency to credit the user
	void AdColonyOnV4VCResult (bool success, string name, int amount)
	{
		if (debugMessages)
			Debug.Log ("VAD*AdColony************************* AAdColonyOnV4VCResult");
		adViewed = true;
	}
	#endregion
	
	#region ApplifierVideo
	[Space(8)]
	public string ApplifierGameId = "UNITYADS_GAME_ID";
	public string ApplifierGameIdIOS = "UNITYADS_GAME_ID_IOS";

	/// <summary>
	/// Restart and stop both reinitialize the ads SDK, differing only in whether precaching is
	/// allowed.
	/// </summary>
	private void ApplifierRestart ()
	{
		UnityAds.allowPrecache = true;
		ApplifierInit ();
	}
	
	private void ApplifierStop ()
	{
		UnityAds.allowPrecache = false;
		ApplifierInit ();
	}
	
	/// <summary>
	/// Unless excluded on a weak device, initializes the ads SDK with the iOS or other game id,
	/// based on the runtime platform. On unsupported platforms it only logs.
	/// </summary>
	private void ApplifierInit ()
	{
		if (SystemInfo.processorCount <= StopProcessorLimit || SystemInfo.systemMemorySize <= StopMemoryLimit) {
			if (ApplifierExludeWithBadDevice) {
				ApplifierActive = false;
				return;
			}
		}
		
		if (Advertisement.isSupported) {
			Advertisement.Initialize (Application.platform == RuntimePlatform.IPhonePlayer ? ApplifierGameIdIOS : ApplifierGameId, false);
		} else {
			if (debugMessages)
				Debug.Log ("VAD---Platform not supported for UNITYADS");
		}
	}
	
	private void ApplifierPlayVideo ()
	{
		if (ApplifierActive && !adSeen && KCNetwork.KCOnline ()) {
			if (!adStarted) {
				adStarted = true;
				delayFrames = 3;
				var options = new ShowOptions ();
				// The show result decides the outcome: the string "Failed" moves on to the next
				// entry, and any other result counts as seen and is logged. Either way,
				// internalShowAd runs from here.
				options.resultCallback = result => {
					if (debugMessages)
						Debug.Log ("VAD*Unity Ads Applifier***********************************" + result);
					if (result.ToString () == "Failed") {
						adStarted = false;
						actualAd = actualAd + 1;
						if (debugMessages)
							Debug.Log ("VAD*Unity Ads Applifier*********************************** ad go on 1");
						internalShowAd ();
					} else {
						if (debugMessages)
							Debug.Log ("VAD*Unity Ads Applifier*********************************** video completed");
						adSeen = true;
						adViewed = true;
						adStarted = false;
						delayFrames = 0;
						backFromPause = false;
						StartCoroutine (adPlayedLog ("applifier", string.Empty));
						internalShowAd ();
					}
				};
				Advertisement.Show (null, options);
				if (debugMessages)
					Debug.Log ("VAD*Unity Ads Applifier*********************************** started");
			} else {
				// Reached when a resume runs the second phase before the result callback. adViewed
				// decides seen or next, and no play log is sent on this path.
				adStarted = false;
				actualAd = actualAd + 1;
				if (adViewed) {
					if (debugMessages)
						Debug.Log ("VAD*Unity Ads Applifier*********************************** adseen");
					adSeen = true;
					adViewed = false;
				} else {
					if (debugMessages)
						Debug.Log ("VAD*Unity Ads Applifier*********************************** ad go on");
					internalShowAd ();
				}
			}
		}
	}
	#endregion
	
	#region ADMOB
	private void AdmobRestart ()
	{
		CreateAndLoadInterstitial ();
	}
	
	/// <summary>
	/// Destroys the current interstitial; AdmobRestart creates and loads a new one.
	/// </summary>
	private void AdmobStop ()
	{
		adMobInterstitial.Destroy ();
	}
	
	/// <summary>
	/// The second phase always counts the ad as seen. The used interstitial is destroyed and a
	/// fresh one starts loading, so IsLoaded can be true for the next request.
	/// </summary>
	public void AdmobInterstitial ()
	{
		if (AdmobActive && !adSeen) {
			if (!adStarted) {
				adStarted = true;
				delayFrames = 3;
				adMobInterstitial.Show ();
				if (debugMessages)
					Debug.Log ("VAD*Admob*********************************** started");
			} else {
				adStarted = false;
				actualAd = actualAd + 1;
				adMobInterstitial.Destroy ();
				CreateAndLoadInterstitial ();
				if (debugMessages)
					Debug.Log ("VAD*Admob*********************************** adseen");
				adSeen = true;
				adViewed = false;
				StartCoroutine (adPlayedLog ("admob", string.Empty));
			}
		}
	}
	
	private InterstitialAd adMobInterstitial;
	/// <summary>
	/// Each call creates a new interstitial with the current unit id and wires every event handler.
	/// Start may change the unit id before this runs.
	/// </summary>
	public void CreateAndLoadInterstitial ()
	{
		this.adMobInterstitial = new InterstitialAd (adMobPublisherId);
		
		this.adMobInterstitial.AdLoaded += HandleInterstitialLoaded;
		this.adMobInterstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		this.adMobInterstitial.AdOpened += HandleInterstitialOpened;
		this.adMobInterstitial.AdClosing += HandleInterstitialClosing;
		this.adMobInterstitial.AdClosed += HandleInterstitialClosed;
		this.adMobInterstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		
		this.adMobInterstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	private AdRequest createAdRequest ()
	{
		AdRequest request = new AdRequest.Builder ()
            .AddTestDevice ("SIMULATOR")
            .AddTestDevice ("0123456789ABCDEF0123456789ABCDEF") // My test device.
            .AddKeyword ("game").SetGender (Gender.Male).SetBirthday (new DateTime (1985, 1, 1)).TagForChildDirectedTreatment (false).AddExtra ("color_bg", "9B30FF")
            .Build ();
		return request;
	}
	
	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("Admob HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		if (debugMessages)
			Debug.Log ("Admob HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("Admob HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("Admob HandleInterstitialClosing event received");
	}
	
	/// <summary>
	/// Only on iPhone does the close event advance the flow; elsewhere the resume path handles it.
	/// </summary>
	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("Admob HandleInterstitialClosed event received");
		
		delayFrames = 0;
		backFromPause = false;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			internalShowAd ();
	}
	
	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("Admob HandleInterstitialLeftApplication event received");
	}
	#endregion
	
	#region ADX
	private InterstitialAd adxInterstitial;

	private void AdxRestart ()
	{
		AdxCreateAndLoadInterstitial ();
	}
	
	/// <summary>
	/// Destroys the current Adx interstitial; AdxRestart creates and loads a new one.
	/// </summary>
	private void AdxStop ()
	{
		adxInterstitial.Destroy ();
	}
	
	/// <summary>
	/// Same scheme as AdmobInterstitial: the second phase always counts as seen, then replaces the
	/// used interstitial with a freshly loading one.
	/// </summary>
	public void AdxInterstitial ()
	{
		if (AdxActive && !adSeen) {
			if (!adStarted) {
				adStarted = true;
				delayFrames = 3;
				adxInterstitial.Show ();
				if (debugMessages)
					Debug.Log ("VAD*Adx*********************************** started");
			} else {
				adStarted = false;
				actualAd = actualAd + 1;
				adxInterstitial.Destroy ();
				AdxCreateAndLoadInterstitial ();
				if (debugMessages)
					Debug.Log ("VAD*Adx*********************************** adseen");
				adSeen = true;
				adViewed = false;
				StartCoroutine (adPlayedLog ("adx", string.Empty));
			}
		}
	}
	
	/// <summary>
	/// Creates a new interstitial with the Adx unit id, which testAdx may have replaced, and starts
	/// loading it with a plain request.
	/// </summary>
	public void AdxCreateAndLoadInterstitial ()
	{
		this.adxInterstitial = new InterstitialAd (adxPublisherId);
		
		this.adxInterstitial.AdLoaded += AdxHandleInterstitialLoaded;
		this.adxInterstitial.AdFailedToLoad += AdxHandleInterstitialFailedToLoad;
		this.adxInterstitial.AdOpened += AdxHandleInterstitialOpened;
		this.adxInterstitial.AdClosing += AdxHandleInterstitialClosing;
        this.adxInterstitial.AdClosed += AdxHandleInterstitialClosed;
		this.adxInterstitial.AdLeftApplication += AdxHandleInterstitialLeftApplication;
		
		this.adxInterstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	public void AdxHandleInterstitialLoaded (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("AdxHandleInterstitialLoaded event received.");
	}
	
	public void AdxHandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		if (debugMessages)
			Debug.Log ("AdxHandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void AdxHandleInterstitialOpened (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("AdxHandleInterstitialOpened event received");
	}
	
	public void AdxHandleInterstitialClosing (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("AdxHandleInterstitialClosing event received");
	}
	
	/// <summary>
	/// Advances the flow on iPhone only, matching the AdMob close handler.
	/// </summary>
	public void AdxHandleInterstitialClosed (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("AdxHandleInterstitialClosed event received");
		
		delayFrames = 0;
		backFromPause = false;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			internalShowAd ();
	}
	
	public void AdxHandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		if (debugMessages)
			Debug.Log ("AdxHandleInterstitialLeftApplication event received");
	}
	#endregion
	
	#region Windows

	/// <summary>
	/// Hooks for a platform bridge: this component raises Show, Close and Request with itself as
	/// the argument, and the bridge reports back through InterstitialStatusResult and
	/// InterstitialErrorReceived.
	/// </summary>
	public delegate void InterstitialStatus (object arg);

	public delegate void InterstitialErrorMessage (object arg);
	
	public delegate void ShowWindowsInterstitial (object arg);
	[HideInInspector]
	public ShowWindowsInterstitial ShowWindowsInterstitialEvent;

	public delegate void CloseWindowsInterstitial (object arg);
	[HideInInspector]
	public CloseWindowsInterstitial CloseWindowsInterstitialEvent;

	public delegate void RequestWindowsInterstitial (object arg);
	[HideInInspector]
	public RequestWindowsInterstitial RequestWindowsInterstitialEvent;

	/// <summary>
	/// Set by the bridge when an interstitial is loaded. The second phase clears it, and
	/// internalShowAd requires it before showing.
	/// </summary>
	[HideInInspector]
	public bool InterstitialWindowsReady = false;
	
	
	/// <summary>
	/// The second phase counts the ad as seen, clears readiness and raises the request event so the
	/// bridge can load the next one.
	/// </summary>
	public void WindowsInterstitial ()
	{
		if (WindowsInterstitalActive && !adSeen) {
			if (!adStarted) {
				adStarted = true;
				delayFrames = 3;
				backFromPause = false;
				if (ShowWindowsInterstitialEvent != null) {
					ShowWindowsInterstitialEvent (this);
				}
				if (debugMessages)
					Debug.Log ("VAD*Windows*********************************** started");
			} else {
				adStarted = false;
				actualAd = actualAd + 1;
				InterstitialWindowsReady = false;
				if (RequestWindowsInterstitialEvent != null) {
					RequestWindowsInterstitialEvent (this);
				}
				
				if (debugMessages)
					Debug.Log ("VAD*Windows*********************************** adseen");
				adSeen = true;
				adViewed = false;
				StartCoroutine (adPlayedLog ("windows", string.Empty));
			}
		}
	}
	
	public void WindowsCreateAndLoadInterstitial ()
	{
	
	}
	
	/// <summary>
	/// Reports the interstitial's end: it raises the close event and zeroes the countdown so the
	/// resume path runs the second phase at once.
	/// </summary>
	public void InterstitialStatusResult (string status)
	{
		if (debugMessages)
			Debug.Log ("VAD*Windows***********************************InterstitialStatus: " + status);
		Application.runInBackground = false;
		if (CloseWindowsInterstitialEvent != null) {
			CloseWindowsInterstitialEvent (this);
		}

		delayFrames = 0;
		backFromPause = false;

	}
	
	/// <summary>
	/// Zeroes the countdown and leaves the flow to the resume path.
	/// </summary>
	public void InterstitialErrorReceived (string error)
	{
		if (debugMessages)
			Debug.Log ("VAD*Windows***********************************InterstitialErrorReceived: " + error);

		delayFrames = 0;
		backFromPause = false;

	}
	#endregion
	
	#region iAd
	private bool iAdInterstitialReady = false;
	
	/// <summary>
	/// Starts the iAd show in the first phase by setting iAdShowed for Update. The second phase
	/// counts the ad as seen and clears every iAd flag.
	/// </summary>
	public void iAdInterstitial ()
	{
		if (debugMessages)
			Debug.Log ("VAD*iAd*********************************** ENTERED iADInterstitial");
		if (iAdActiveIOS && !adSeen) {
			if (!adStarted) {
				adStarted = true;
				delayFrames = 3;
				
				iAdShowed = true;
				if (debugMessages)
					Debug.Log ("VAD*iAd*********************************** started");
			} else {
				adStarted = false;
				actualAd = actualAd + 1;

				iAdInterstitialReady = false;
				if (debugMessages)
					Debug.Log ("VAD*iAd*********************************** adseen");
				adSeen = true;
				adViewed = false;
				iAdWait = false;
				iAdStopCheck = false;
				iAdShowed = false;
				StartCoroutine (adPlayedLog ("iAd", string.Empty));

			}
		}
	}
	
	/// <summary>
	/// Lets 1.5 seconds pass before Update treats the iAd view as finished.
	/// </summary>
	private IEnumerator iAdAfterShow ()
	{
		yield return new WaitForSeconds (1.5f);
		iAdWait = true;
	}
	
	public void interstitalAdFailed (string message)
	{
		if (debugMessages)
			Debug.Log ("VAD*iAd*********************************** error: " + message);
		
	}
	
	/// <summary>
	/// A true result zeroes the countdown and runs the second phase at once; false is ignored.
	/// </summary>
	public void adViewDidChange (bool result)
	{
		if (debugMessages)
			Debug.Log ("VAD*iAd*********************************** adViewDidChange = " + result);
		if (result) {
			if (debugMessages)
				Debug.Log ("VAD*iAd*********************************** adViewDidChange inside true!");
			delayFrames = 0;
			backFromPause = false;
			internalShowAd ();
		}
	}
	
	public void interstitialAdLoaded ()
	{
		iAdInterstitialReady = true;
	}

	#endregion
	
}
