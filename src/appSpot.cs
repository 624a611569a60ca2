/*
 * Shows one tappable cross-promotion icon on the screen, fetching its list and image from a server
 * and opening a redirect link when it is tapped. Awake picks a per-platform set of URLs from the
 * GameObject's name and reads any pre-fetched list from the global-variables object. Start decides
 * whether the spot is active and, if so, starts createIconList. That coroutine turns the name list
 * into a weighted pick, loads the chosen image from the globals, the local cache or the server,
 * and sizes it with placeImage. OnGUI then redraws the icon each frame with a grow-in and pulse
 * effect, starts getRedirect on a tap, shows a rotating spinner while loading, and reruns
 * createIconList after waitTimeNextReload seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class appSpot : MonoBehaviour
{
	
	/// <summary>
	/// When true and running in the Windows or macOS editor, placeImage skips the screen-size
	/// reduction and uses iconSize as it is.
	/// </summary>
	public bool SimulatePhoneInEditor = true;
	[Space(20)]
	public bool debugOn = false;
	/// <summary>
	/// Millimetres per inch, used to turn pixels and dpi into a physical screen diagonal.
	/// </summary>
	private float inch = 25.4f;
	private float rotAngle;
	private float guiRatio;
	private float placingx,placingy;
	private float sWidth,sHeigth;
	private float dpi;
	/// <summary>
	/// savedTime paces the spinner's rotation steps; timerForReload holds the realtime at which the
	/// last list reload started.
	/// </summary>
	private float savedTime,timerForReload;
	private bool premiumApp;
	
	// Nine Sections of Screen for Icon Placement
	public bool LeftTop=false;
	public bool MiddleTop=false;
	public bool RightTop=false;
	public bool LeftMiddle=false;
	public bool Middle=false;
	public bool RightMiddle=false;
	public bool LeftBottom=false;
	public bool MiddleBottom=false;
	public bool RightBottom=false;
	
	[Space(20)]
	// Margins
	public int marginOverall;
	/// <summary>
	/// Margins are in texture-pixel units and are scaled by myProportion in placeImage;
	/// marginOverall is added to whichever side margin a corner uses.
	/// </summary>
	public int marginLeft = 0;
	public int marginRight = 0;
	public int marginTop = 0;
	public int marginBottom = 0;
	
	[Space(20)]
	// Icon
	public float iconSize;
	[Space(20)]
	public bool IconPulseON=true;
	/// <summary>
	/// Pulse amplitude in texture pixels; iconGrow swings between plus and minus this value times
	/// myProportion.
	/// </summary>
	public float IconPulseSize=2;
	
	/// <summary>
	/// Current edge length during the grow-in animation that runs before pulsing starts.
	/// </summary>
	private float IconGrowLoad;
	private bool IconGrowLoadON = true;
	private float myPulseTime;
	/// <summary>
	/// Pixels currently taken off the icon's edge; a negative value makes the icon larger than its
	/// base size.
	/// </summary>
	private float iconGrow=0;
	public float PulseChangeTime = 0.05f;
	/// <summary>
	/// Step added to or taken from iconGrow each time PulseChangeTime elapses.
	/// </summary>
	public int growPerFrame = 1;
	
	private float myProportion;
	private float adX ,adY;
	private Rect rectIcon;
	private float rectIconSize;
	private float rectIconX;
	private float rectIconY;
	/// <summary>
	/// True while iconGrow is counting down toward the lower pulse limit.
	/// </summary>
	private bool minusState;
	
	private string myIconUrl;
	private string myIconList;
	private string myRedirectURL;
	
	/// <summary>
	/// listArray holds icon names; listArrayPrioClean repeats them by rank so earlier names are
	/// picked more often.
	/// </summary>
	private string[] listArray;
	private string[] listArrayPrioClean;
	
	/// <summary>
	/// Icon texture drawn as the button background; it is set to null if a download fails.
	/// </summary>
	private Texture2D tempImage;
	
	[Space(20)]
	public GUIStyle myGuiStyle;
	
	private string myPictureName;
	private bool appSpotActive = false;
	private bool appSpotShow = false;
	/// <summary>
	/// Seconds between list reloads; a server or globals value above 10 replaces this default.
	/// </summary>
	public float waitTimeNextReload = 300;
	
	/// <summary>
	/// True from a tap until five seconds pass or the app resumes from pause; drives the spinner.
	/// </summary>
	private bool loading = false;
	
	[Space(20)]
	public Texture2D loadImage;
	public Texture2D backgroundTexture;
	
	public GameObject GlobalVariables;
	
	/// <summary>
	/// Lower GUI.depth values draw on top, so this large negative value keeps the icon in front of
	/// other OnGUI content.
	/// </summary>
	public int setToFront = -1000000;
	
	/// <summary>
	/// The §§§ token in every URL is replaced with the app name at the start of createIconList.
	/// </summary>
	private string myIconListAndroid="http://§§§.android.appspot-server.example/android/ad/appspot/appspot_list.pl";
	private string myIconUrlAndroid="http://§§§.android.appspot-server.example/android/ad/appspot/";
	private string myRedirectURLAndroid="http://§§§.android.appspot-server.example/android/ad/appspot/redirect.pl";	
	
	private string myIconListIosPremium="http://§§§.iphone.appspot-server.example/games/ad/appspot/appspot_list.pl";
	private string myIconUrlIosPremium="http://§§§.iphone.appspot-server.example/games/ad/appspot/";
	private string myRedirectURLIosPremium="http://§§§.iphone.appspot-server.example/games/ad/appspot/redirect.pl";
	
	private string myIconListIosFree="http://§§§.iphone.appspot-server.example/games/ad/appspot/appspot_list.pl";
	private string myIconUrlIosFree="http://§§§.iphone.appspot-server.example/games/ad/appspot/";
	private string myRedirectURLIosFree="http://§§§.iphone.appspot-server.example/games/ad/appspot/redirect.pl";
	
	private string myIconListWindowsPhone="http://§§§.wp.appspot-server.example/games/wp/ad/appspot/appspot_list.pl";
	private string myIconUrlWindowsPhone="http://§§§.wp.appspot-server.example/games/wp/ad/appspot/";
	private string myRedirectURLWindowsPhone="http://§§§.wp.appspot-server.example/games/wp/ad/appspot/redirect.pl";
	
	private float deltaTimeStamp;
	/// <summary>
	/// Count from the globals; above 10 it also becomes the reload interval, and only above 0 are
	/// pre-loaded global images searched.
	/// </summary>
	private int appSpotnumber;
		
	// Use this for initialization
	void Awake () {
		if (debugOn)
			Debug.Log ("Appspot: Awake");
		// Screen size is read again in placeImage, so these first values only seed placingx and
		// placingy.
		sWidth = Screen.width;
		sHeigth = Screen.height;
		dpi = Screen.dpi;
		placingx = sWidth/2;
		placingy = sHeigth/2;
		// Placeholder texture that LoadImage later fills and resizes in place.
		tempImage = new Texture2D(128,128, TextureFormat.RGBA32, false);
		
		// Check Installation
		if (this.gameObject.name.Contains ("Android")) {
			// Names are tested in this order, so a name containing "Android" takes that branch
			// even if it also contains another platform string.
			myIconList = myIconListAndroid;
			myIconUrl = myIconUrlAndroid;
			myRedirectURL = myRedirectURLAndroid;
			// The spot is only marked active when the global-variables object exists; its
			// pre-fetched list and count are copied for this platform.
			if (GameObject.Find ("_KC Global Variable - do not destroy")){
				appSpotActive = true;
				listArray = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotlistArrayAndroid;
				appSpotnumber = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotNumberAndroid;
			}
		} else if (this.gameObject.name.Contains ("IOS Premium")) {
			myIconList = myIconListIosPremium;
			myIconUrl = myIconUrlIosPremium;
			myRedirectURL = myRedirectURLIosPremium;
			if (GameObject.Find ("_KC Global Variable - do not destroy")){
				appSpotActive = true;
				listArray = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotlistArrayIOSPremium;
				appSpotnumber = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotNumberIOSPremium;
			}
		} else if (this.gameObject.name.Contains ("IOS Free")) {
			myIconList = myIconListIosFree;
			myIconUrl = myIconUrlIosFree;
			myRedirectURL = myRedirectURLIosFree;
			if (GameObject.Find ("_KC Global Variable - do not destroy")){
				appSpotActive = true;
				listArray = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotlistArrayIOS;
				appSpotnumber = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotNumberIOS;
			}
		} else if (this.gameObject.name.Contains ("Windows Phone")) {
			myIconList = myIconListWindowsPhone;
			myIconUrl = myIconUrlWindowsPhone;
			myRedirectURL = myRedirectURLWindowsPhone;
			if (GameObject.Find ("_KC Global Variable - do not destroy")){
				appSpotActive = true;
				listArray = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotlistArrayWindows;
				appSpotnumber = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().appSpotNumberWindows;
			}
		}
		if (debugOn)
			Debug.Log ("Appspot: Awake END");
	}
	
	// Use this for initialization 
	private void Start () {
		// Start overrides Awake's flag: with the globals present, only non-premium objects whose
		// name lacks the iOS and Windows Phone strings stay active.
		if (GameObject.Find ("_KC Global Variable - do not destroy")) {
			appSpotActive = true;
			if (this.gameObject.name.Contains ("IOS Premium") || this.gameObject.name.Contains ("IOS Free") || this.gameObject.name.Contains ("Windows Phone")) {
				appSpotActive = false;
			}
			
			premiumApp = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
			
			if (premiumApp) {
				appSpotActive = false;
			}
		}	
		
		if (appSpotActive) {
			// Marks the start of the reload interval that OnGUI checks.
			timerForReload = Time.realtimeSinceStartup;
			StartCoroutine( createIconList());
		}
		if (debugOn)
			Debug.Log ("Appspot: Active = " + appSpotActive);
	}

	/// <summary>
	/// Coroutine that builds the weighted name list on first run, picks one name at random, obtains
	/// its PNG and enables drawing. A later reload finds listArrayPrioClean already set and only
	/// picks and loads a new image; the placeholder replacements then find no token and change
	/// nothing.
	/// </summary>
	private IEnumerator createIconList() {
		string myAppName = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name;
		myRedirectURL =myRedirectURL.Replace("§§§",myAppName);
		myIconUrl =myIconUrl.Replace("§§§",myAppName);
		myIconList =myIconList.Replace("§§§",myAppName);
		string postQuery = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
		
		if (debugOn)
			Debug.Log ("Appspot: Get Icon List - postQuery: " + postQuery);
		
		WWWForm form = new WWWForm();
		// A query such as "a=1&b=2" becomes POST fields a=1 and b=2; empty segments, such as after
		// a trailing "&", are skipped.
		string[] postArray = postQuery.Split("&"[0]);
        foreach (string parameter in postArray) {
            string[] parameterSplit = parameter.Split("="[0]);
            if (parameterSplit[0] != string.Empty) {
                form.AddField(parameterSplit[0], parameterSplit[1]);
            }
        }
		// Premium-named objects mark their requests with spottype=p.
		if (this.gameObject.name.Contains ("IOS Premium") || this.gameObject.name.Contains ("WP Premium") || this.gameObject.name.Contains ("Android Premium")) {
			form.AddField("spottype","p");
        }
		form.AddField("pl","y");
		form.AddField("version","2");
		
		// Wait till appspotpredownload is completed
		yield return new WaitForSeconds(2f);	
		
		// The list is built only once; if it stays null after a failed fetch, the next reload
		// tries again.
		if (listArrayPrioClean == null) {
			// An empty pre-fetched list means the list must come from the server.
			if (listArray.Length <=0) {
				QualatraWeb.KCWeb myWeb = QualatraWeb.KCWeb.Instance;
				myWeb.retrieveText(myIconList,form,4,10);
				
				if (debugOn)
					Debug.Log ("Appspot: Get Icon List - url: " + myIconList);
				while (!myWeb.status) {
					yield return null;
				}	
				
				if (myWeb.error == null) {
					string result = myWeb.textResult;
					if (debugOn)
						Debug.Log ("Appspot: Get Icon List - List received: " + result);
					if (result!= string.Empty){
						// The reply is "seconds,name1,name2,...": for "600,a,b" the interval
						// becomes 600 and listArray becomes [a, b].
						int number=int.Parse(result.Remove(result.IndexOf(",")));
						if (number > 10) {
							waitTimeNextReload = number;
						}
						result = result.Substring(result.IndexOf(",")+1);
						listArray = result.Split(","[0]);
						
						// Priorize List
						int i = 10;
						
						// Create additional list with spots to priorize
						int myPosition = 0;
						// The first name is copied 10 times, the next 9, and so on down; names
						// past the tenth get no copies. For [A, B, C] that gives 27 slots, so A is
						// picked with chance 10/27. At most 55 slots are used.
						string[] listArrayPrio = new string[1000];
						
						foreach (string mytext in listArray) {
							int myCount = 0;
							while (myCount < i) {
								listArrayPrio[myPosition] = mytext;
								myPosition++;
								myCount++;
							}
							i--;
						}
						
						// Clean Array to correct length
						listArrayPrioClean = new string[myPosition];
						// Trims the 1000-slot buffer to the filled length so Random.Range draws
						// only real names.
						Array.Copy(listArrayPrio, listArrayPrioClean, myPosition);
					} 
					
				} else {
					if (debugOn)
						Debug.Log ("Appspot: Get Icon List - Error: " + myWeb.error);
				}
				// The web helper is released after each request so the next call gets a fresh
				// instance.
				myWeb.destroyInstance();
			} else {
				// Read ListArray from appspotpredownload
				if (debugOn)
					Debug.Log ("Appspot: Get the listarray from appspotpredownload - " + listArray.Length);
				
				//Chnage within appspotpredownload
				int number=appSpotnumber;
				// Uses the pre-fetched list and count in place of the server reply, then weights
				// them the same way.
				if (number > 10) {
					waitTimeNextReload = number;
				}
				
				// Priorize List
				int i = 10;
				
				// Create additional list with spots to priorize
				int myPosition = 0;
				string[] listArrayPrio = new string[1000];
				
				foreach (string mytext in listArray) {
					int myCount = 0;
					while (myCount < i) {
						listArrayPrio[myPosition] = mytext;
						myPosition++;
						myCount++;
					}
					i--;
				}
				
				// Clean Array to correct length
				listArrayPrioClean = new string[myPosition];
				Array.Copy(listArrayPrio, listArrayPrioClean, myPosition);
			}
		}
				
		if (listArray != null && listArray.Length > 0) {
			
			// Download Image
			myPictureName = listArrayPrioClean[UnityEngine.Random.Range(0,(listArrayPrioClean.Length))] + ".png";
			
			
			// The chosen name plus ".png" is both the download path under myIconUrl and the cache
			// file name.
			string myURL = myIconUrl + myPictureName;
			
			bool found = false;
			// Check in GlobalVariables
			if (GameObject.Find ("_KC Global Variable - do not destroy")){
				GlobalVariables global = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>();
				int i=0;
				// A name match takes the image at the same index from this platform's pre-loaded
				// array in the globals; if several entries match, the last one wins.
				if (appSpotnumber > 0) {
					foreach (string mytext in listArray) {
						if (debugOn)
							Debug.Log("Appspot: My Picture Name Equal? " + mytext + " = " + myPictureName + " lenght:" + listArray.Length);
						if (mytext + ".png" == myPictureName) {
							if (this.gameObject.name.Contains ("Android")) {
								tempImage =global.appSpotsImgAndroid[i];
							} else if (this.gameObject.name.Contains ("IOS Free")) {
								tempImage =global.appSpotsImgIOS[i];
							} else if (this.gameObject.name.Contains ("Windows Phone")) {
								tempImage =global.appSpotsImgWindows[i];
							} else if (this.gameObject.name.Contains ("IOS Premium")) {
								tempImage =global.appSpotsImgIOSPremium[i];
							}
							found = true;
						}
						i++;
					}
				}
			}
			// Without a global image, a file cache in the "appspot" directory is tried before the
			// server.
			if (!found) { 
				if (debugOn)
					Debug.Log ("Appspot: Get Icon Image: " + myURL);
				
				string myDir = KCSave.createdirectories("appspot");
				string myPath = Path.Combine(myDir,myPictureName);
				// Caching is only used when the combined path resolves inside the cache directory;
				// otherwise the image is downloaded and not written to disk.
				bool cacheable = isInsideFolder(myDir, myPath);
				if (!cacheable || !File.Exists(myPath)) {
					if (debugOn)
						Debug.Log ("Appspot: Download from Server");
					QualatraWeb.KCWeb myWeb = QualatraWeb.KCWeb.Instance;	
					// use post to get additional Adjust-Data
					myWeb.retrieveBinary(myURL,form,4,15,true);
					while (!myWeb.status) {
						yield return null;
					}
					
					if (myWeb.error == null) {
						if (cacheable) {
							// Saves the downloaded bytes so later loads of the same name read from
							// disk.
							FileStream fs = File.OpenWrite (myPath);
					       	fs.Write (myWeb.bytesResult, 0, myWeb.bytesResult.Length);
					        fs.Close ();
						}
						
						tempImage.LoadImage(myWeb.bytesResult);
					} else {
						// A failed download hides the spot until a later reload succeeds.
						tempImage = null;
						appSpotShow = false;
					}
					myWeb.destroyInstance();
				} else {
					if (debugOn)
						Debug.Log ("Appspot: Load it from Cache");
					// Reads the whole cached file into memory and decodes it into the placeholder
					// texture.
					byte[] data = null;
					FileStream fs = File.OpenRead(myPath); 
					data = new byte[fs.Length];
					fs.Read(data, 0, (int) fs.Length);
					fs.Close ();
					tempImage.LoadImage(data);
				}
			}
			// Load Image
			if (tempImage != null) {
				if (debugOn)
					Debug.Log ("Appspot: Image Loaded");
				// Clamp stops edge pixels wrapping around when the texture is scaled; placeImage
				// then sets the base rectangle before drawing is enabled.
				tempImage.wrapMode = TextureWrapMode.Clamp;
				tempImage.Apply();
				placeImage();
				appSpotShow =true;
				IconGrowLoadON = true;
			}
		}
	}
	
	/// <summary>
	/// Returns true when path resolves to a location under baseDir. The base gets exactly one
	/// trailing separator, so a directory named "appspot2" does not count as inside "appspot"; an
	/// empty or null base means the current directory.
	/// </summary>
	private static bool isInsideFolder(string baseDir, string path) {
		string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string fullPath = Path.GetFullPath(path);
		return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
	}
	
	/// <summary>
	/// Computes the icon's base rectangle from screen size, physical diagonal, texture size, the
	/// chosen screen section and margins; OnGUI calls it every event, so screen changes are picked
	/// up.
	/// </summary>
	private void placeImage() {
		// Adjust to device
		sWidth = Screen.width;
		sHeigth = Screen.height;
		dpi = Screen.dpi;
		// Some devices report 0 dpi, which would divide by zero below; 300 is used in its place.
		if (dpi == 0) {
			dpi = 300f;
		}
		
		placingx = sWidth/2;
		placingy = sHeigth/2;
		
		// Screen diagonal in millimetres: 1080x1920 at 440 dpi gives about 62 by 111 mm, a
		// diagonal near 127, so the icon keeps iconSize.
		float mul = Mathf.Sqrt(Mathf.Pow((sWidth * inch /dpi),2)+ Mathf.Pow((sHeigth * inch / dpi),2));
		
		float sizePlaying = iconSize;
		// Thresholds rise, so the last one passed wins: a 2048x1536 screen at 132 dpi has a
		// diagonal near 493 mm and gets iconSize/1.9.
		if (mul >200) {
			sizePlaying = iconSize/1.5f;
		}
		if (mul >250) {
			sizePlaying = iconSize/1.7f;
		}
		if (mul >300) {
			sizePlaying = iconSize/1.8f;
		}
		if (mul >400) {
			sizePlaying = iconSize/1.9f;
		}
		if (mul >500) {
			sizePlaying = iconSize/2f;
		}
		if (mul >600) {
			sizePlaying = iconSize/2.1f;
		}
		if (mul >800) {
			sizePlaying = iconSize/2.3f;
		}
		if (SimulatePhoneInEditor) {
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
				sizePlaying = iconSize;
			}
		}
		
		// The scale that fits the icon texture on screen: a 1920x1080 screen and a 128x128 texture
		// give 15 and 8.44, so myProportion is 8.44.
		float adjustImageHeight=((float)Screen.height)/((float)tempImage.height);
		float adjustImageWidth=((float)Screen.width)/((float)tempImage.width);
		
		//Adjust Image to screen
		if (adjustImageHeight<adjustImageWidth) {
			myProportion=adjustImageHeight;
		} else {
			myProportion=adjustImageWidth;
		}
		
		// Calculate Placement
		if (LeftTop) {
			adX=(marginOverall+marginLeft)*myProportion;
			adY=(marginOverall+marginTop)*myProportion;
		}
		            
		// Each section flag is tested in turn, so if several are set the last true one wins; with
		// none set adX and adY keep their earlier values.
		if (MiddleTop) {
			adX=placingx-sizePlaying/2*myProportion;
			adY=(marginOverall+marginTop)*myProportion;
		}
		
		if (RightTop) {
			adX=(sWidth-(sizePlaying+marginOverall+marginRight)*myProportion);
			adY=(marginOverall+marginTop)*myProportion;
		}
		          
		if (LeftMiddle) {
			adX=(marginOverall+marginLeft)*myProportion;
			// In the middle row marginTop moves the icon down from centre and marginBottom moves
			// it up; marginTop wins when both are set.
			if (marginTop > 0) {
				adY=placingy+(marginTop+sizePlaying/2)*myProportion;
			} else if (marginBottom > 0) {
				adY=placingy-(marginBottom+sizePlaying/2)*myProportion;
			} else {
				adY=placingy-sizePlaying/2*myProportion;
			}
		}
		
		if (Middle) {
			adX=(placingx-sizePlaying/2*myProportion);
			if (marginTop > 0) {
				adY=placingy+(marginTop+sizePlaying/2)*myProportion;
			} else if (marginBottom > 0) {
				adY=placingy-(marginBottom+sizePlaying/2)*myProportion;
			} else {
				adY=placingy-sizePlaying/2*myProportion;
			}
		}
		          
		if (RightMiddle) {
			adX=(sWidth-(sizePlaying+marginOverall+marginRight)*myProportion);
			if (marginTop > 0) {
				adY=placingy+(marginTop+sizePlaying/2)*myProportion;
			} else if (marginBottom > 0) {
				adY=placingy-(marginBottom+sizePlaying/2)*myProportion;
			} else {
				adY=placingy-sizePlaying/2*myProportion;
			}
		}
		         
		if (LeftBottom) {
			adX=(marginOverall+marginLeft)*myProportion;
			adY=(sHeigth-(sizePlaying+marginOverall+marginBottom)*myProportion);
		}
		          
		if (MiddleBottom) {
			adX=(placingx-sizePlaying/2*myProportion);
			adY=(sHeigth-(sizePlaying+marginOverall+marginBottom)*myProportion);
		}
		         
		if (RightBottom) {
			adX=(sWidth-(sizePlaying+marginOverall+marginRight)*myProportion);
			adY=(sHeigth-(sizePlaying+marginOverall+marginBottom)*myProportion);
		}
		
		
		// With pulsing on, the rectangle is built four times larger and OnGUI draws it under a
		// 0.25 scale matrix, so each whole-pixel pulse step shows as a quarter-pixel change.
		if (IconPulseON) {
			rectIcon = new Rect(adX *4, adY*4,sizePlaying*myProportion*4,sizePlaying*myProportion*4);
		} else {
			rectIcon = new Rect(adX, adY,sizePlaying*myProportion,sizePlaying*myProportion);
		}
		
		// These base values are what the grow-in and pulse rectangles in OnGUI are offset from.
		rectIconSize = rectIcon.width;
		rectIconX = rectIcon.x;
		rectIconY = rectIcon.y;
		
	}
	
	/// <summary>
	/// Draws the icon and spinner and also drives the reload timer; a tap on the icon starts the
	/// redirect.
	/// </summary>
	void OnGUI() {
		if (appSpotShow && !premiumApp) {
			GUI.depth = setToFront;
			// Recomputing here resets rectIcon to its base size before the animation below adjusts
			// it.
			placeImage();
			Matrix4x4 tempMat = GUI.matrix;
			if (IconPulseON && !IconGrowLoadON) {
			// Shrinks the rectangle by iconGrow and moves it by half that amount so it stays
			// centred.
			rectIcon = new Rect(rectIconX+iconGrow/2,rectIconY+iconGrow/2,rectIconSize-iconGrow, rectIconSize-iconGrow);
			if (myPulseTime < Time.realtimeSinceStartup) {
					// Direction flips at either limit, so iconGrow swings between the two limits
					// in growPerFrame steps every PulseChangeTime seconds.
					if (iconGrow >= IconPulseSize*myProportion) {
						minusState = true;
					}
					if (iconGrow <= -(IconPulseSize*myProportion)) {
						minusState = false;
					}
					if (!minusState) {
						iconGrow = iconGrow + growPerFrame;
					} else {
						iconGrow = iconGrow - growPerFrame;
					}
					myPulseTime = Time.realtimeSinceStartup + PulseChangeTime;
				}
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(0.25f,0.25f,1));
			}
			
			// Grow-in: the square expands from zero at 350 units per second around the icon's
			// centre, then hands over to the pulse.
			if (IconGrowLoadON) {				
				if (IconGrowLoad < rectIconSize) {
					rectIcon = new Rect(rectIconX + (rectIconSize/2 - IconGrowLoad/2),rectIconY + (rectIconSize/2 - IconGrowLoad/2),IconGrowLoad, IconGrowLoad);
					IconGrowLoad = IconGrowLoad + (350*Time.deltaTime);
				} else {
					rectIcon = new Rect(rectIconX+iconGrow/2,rectIconY+iconGrow/2,rectIconSize-iconGrow, rectIconSize-iconGrow);
					IconGrowLoad = 0;	
					IconGrowLoadON = false;
				}
				
				if (IconPulseON) {
					GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(0.25f,0.25f,1));
				}
			}
            myGuiStyle.normal.background = tempImage;
						
			// An empty label with the icon as background makes the whole texture the tap area.
			if (GUI.Button(rectIcon,string.Empty,myGuiStyle)) {
				loading = true;
				deltaTimeStamp = 0;
                StartCoroutine(getRedirect(myRedirectURL,myPictureName));
			}
		// Restores the matrix saved before the 0.25 scale; without pulsing it was never changed.
		if (IconPulseON) {
			GUI.matrix = tempMat;
		}
			
		// Reloads are held back while the spinner shows, then start once waitTimeNextReload
		// seconds have passed since the last one.
		if (!loading) {
		 	if (timerForReload + waitTimeNextReload < Time.realtimeSinceStartup) {
				timerForReload = Time.realtimeSinceStartup;
				StartCoroutine(createIconList());
			}
		}
			
		}
		
		// The spinner runs even when the icon is hidden, and stops after 5 seconds of frame time.
		if (loading) {
			deltaTimeStamp = deltaTimeStamp + Time.deltaTime;
			if (deltaTimeStamp > 5) {
				loading = false;
			}
			// Same fit-to-screen scale as placeImage, here for the spinner texture; it is then
			// drawn at one fifth of that size.
			float adjustImageHeight=((float)Screen.height)/((float)loadImage.height);
			float adjustImageWidth=((float)Screen.width)/((float)loadImage.width);
			float myProportionLoad=0;
		
			//Adjust Image to screen
			if (adjustImageHeight<adjustImageWidth) {
				myProportionLoad=adjustImageHeight;
			} else {
				myProportionLoad=adjustImageWidth;
			}
		
			GUI.color = Color.white;
			Matrix4x4 tempMat = GUI.matrix;
		
		
			// Turns 30 degrees every 0.1 seconds, one full turn per 1.2 seconds, and wraps to 0 at
			// 360.
			if (savedTime < Time.realtimeSinceStartup) {
				rotAngle = rotAngle + 30;
				if (rotAngle >= 360) {rotAngle = 0;}
				savedTime = Time.realtimeSinceStartup + 0.1f;
			}
		
			GUI.depth = setToFront;
			Vector2 pivot = new Vector2(Screen.width/2,Screen.height/2);
			GUI.DrawTexture(new Rect(Screen.width/2f - (loadImage.width/2f *myProportionLoad)/5,
			                         Screen.height/2f -(loadImage.height/2f *myProportionLoad)/5,
			                         (loadImage.width*myProportionLoad)/5,
			                         (loadImage.height*myProportionLoad)/5),backgroundTexture);
			// The background is drawn before this call and stays still; only loadImage rotates,
			// and the matrix is restored afterwards.
			GUIUtility.RotateAroundPivot(rotAngle,pivot);
			GUI.DrawTexture(new Rect(Screen.width/2f - (loadImage.width/2f *myProportionLoad)/5,
			                         Screen.height/2f -(loadImage.height/2f *myProportionLoad)/5,
			                         (loadImage.width*myProportionLoad)/5,
			                         (loadImage.height*myProportionLoad)/5),loadImage);
			GUI.matrix = tempMat;
		}
	}
	
	/// <summary>
	/// Coming back from pause, as after the browser opened by a tap, clears the spinner.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			loading = false;
		}
	}
	
	/// <summary>
	/// Posts the app query plus the picture name to the redirect URL, e.g. "redirect.pl?name.png",
	/// and opens the URL text returned; it does not send the version field.
	/// </summary>
	private IEnumerator getRedirect(string url, string query) {
        url = url + "?" + query;
        WWWForm formRedirect = new WWWForm();
		string postQuery = GameObject.Find ("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
		string[] postArray = postQuery.Split("&"[0]);
        foreach (string parameter in postArray) {
            string[] parameterSplit = parameter.Split("="[0]);
            if (parameterSplit[0] != string.Empty) {
                formRedirect.AddField(parameterSplit[0], parameterSplit[1]);
            }
        }
		if (this.gameObject.name.Contains ("IOS Premium") || this.gameObject.name.Contains ("WP Premium") || this.gameObject.name.Contains ("Android Premium")) {
			formRedirect.AddField("spottype","p");
        }
		formRedirect.AddField("pl","y");
		formRedirect.AddField("redirect_id", query);
        QualatraWeb.KCWeb myWeb = QualatraWeb.KCWeb.Instance;
        myWeb.retrieveText(url,formRedirect,2,5);
        while (!myWeb.status) {
            yield return null;
        }
		
        if (myWeb.error == null) {
			string myNewURL = myWeb.textResult;
            // Any "/?" in the reply is reduced to "?" before it is opened.
            Application.OpenURL(myNewURL.ToString().Replace("/?","?"));
        }
        myWeb.destroyInstance();
	}
	
}
