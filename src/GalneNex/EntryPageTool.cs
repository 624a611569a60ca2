/*
 * Spawns either a portrait or a landscape entry-page object from prefabs and shows a draggable
 * on-screen window. The window swaps orientation and displays a frames-per-second reading. Start
 * sets the frame-rate cap and builds the current orientation, Update averages the frame rate over
 * updateInterval seconds, and OnGUI draws the window. The two orientation builders share the
 * spawned-object fields and the HomeButtonPressedInGame preference with StartLevelManager, which
 * either activates matching objects already in memory or loads a scene.
 */
using UnityEngine;

namespace GalneNex {
  public class EntryPageTool : MonoBehaviour {
    public GameObject portraitPrefab;
    public GameObject landscapePrefab;
    // variables for FPS count
    float accum  = 0; // FPS accumulated over the interval
    int   frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    /// <summary>
    /// Text of the last averaged rate as a whole number; it stays unset until the first interval
    /// ends, so the label shows only the prefix before then.
    /// </summary>
    string format;
    float fps;

    public bool  drawWindow = true;
    public bool isPortraitMode = true;
    private GameObject portraitGameObject;
    private GameObject landscapeGameObject;
    public int   fpsLimit = 300;
    public float updateInterval = 0.5f;
    private Rect windowRect = new Rect (0, 0, 333, 40);
    public bool forceLoadScene = false;
    public string sceneName = "Level_Manager";
    public string activatePrefabInScene = "LEVEL_MANAGER";

    // Use this for initialization
    void Start () {
      this.portraitGameObject = this.landscapeGameObject = null;
      Application.targetFrameRate = fpsLimit;
      this.timeleft = this.updateInterval;
      // Places the window near the right edge: 333 * 1.275 is about 424.6, so x becomes
      // Screen.width - 424.6.
      windowRect.x = Screen.width - this.windowRect.width * 1.275f;
      if(this.isPortraitMode) {
        this.InitPortrait();
      }else{
        this.InitLandscape();
      }
    }
    // Update is called once per frame
    void Update () {
      this.timeleft -= Time.deltaTime;
      // Summing the instantaneous rates and dividing by the frame count gives their mean: 30
      // frames of 1/60 s at timeScale 1 add up to 1800, and 1800 / 30 = 60.
      this.accum += Time.timeScale/Time.deltaTime;
      ++frames;
      // Interval ended
      if(this.timeleft <= 0) {
        this.fps = this.accum/frames;
        this.format = string.Format("{0:F0}",this.fps);
        this.timeleft = this.updateInterval;
        this.accum = 0;
        this.frames = 0;
      }
    }
    void OnGUI () {
      if(this.drawWindow) {
        this.DrawWindowFPS();
      }
    }
    void DrawWindowFPS () {
      // Id 23 identifies this window to the immediate-mode GUI, and storing the returned rect
      // keeps any drag the user made.
      this.windowRect = GUILayout.Window (23, this.windowRect, DoControlsWindow, "Entry Page Tool");
    }
    void DoControlsWindow(int windowID) {
      GUILayout.BeginHorizontal();
      // Only the button for the other orientation is drawn, because the mode test short-circuits
      // before GUILayout.Button is called.
      if(!this.isPortraitMode && GUILayout.Button("Portrait", GUILayout.Width(200), GUILayout.Height(55))){
        this.InitPortrait();
        this.isPortraitMode = true;
      }else if(this.isPortraitMode && GUILayout.Button("Landscape", GUILayout.Width(200), GUILayout.Height(55))){
        this.InitLandscape();
        this.isPortraitMode = false;
      }
      // clear space so label is right aligned
      GUILayout.FlexibleSpace();
      // Display FPS
      GUILayout.Label ("FPS: "+this.format);
      GUILayout.EndHorizontal();
      // Lets the user drag the window by any part of it.
      GUI.DragWindow();
    }
    void InitPortrait() {
      if(null != this.portraitGameObject){
        // Both old instances are destroyed immediately, so only one orientation exists at a time.
        Object.DestroyImmediate(this.portraitGameObject);
      }
      if(null != this.landscapeGameObject) {
        Object.DestroyImmediate(this.landscapeGameObject);
      }
      this.portraitGameObject = Instantiate(this.portraitPrefab);
      // Removing the (Clone) suffix gives the instance the prefab's own name, which the Find call
      // below looks up.
      this.portraitGameObject.name = this.portraitGameObject.name.Replace("(Clone)",string.Empty);
      this.portraitGameObject.SetActive(true);
      // A stored 1 skips the entry page and goes straight to the level manager.
      if(1 == PlayerPrefs.GetInt ("HomeButtonPressedInGame", 0)){
        this.StartLevelManager();
      }else{
        // If the new instance is inactive or no object with the expected name exists, the flag is
        // reset and the current scene is reloaded, unless a load is already running.
        if(!this.portraitGameObject.activeSelf || !GameObject.Find("ENTRY_PAGE_PORTRAIT")){
          PlayerPrefs.SetInt ("HomeButtonPressedInGame", 0);
          if(!Application.isLoadingLevel) {
            Application.LoadLevelAsync(Application.loadedLevelName);
          }
        }
      }
    }

    void InitLandscape() {
      if(null != this.portraitGameObject) {
        Object.DestroyImmediate(this.portraitGameObject);
      }
      if(null != this.landscapeGameObject) {
        Object.DestroyImmediate(this.landscapeGameObject);
      }
      this.landscapeGameObject = Instantiate(this.landscapePrefab);
      this.landscapeGameObject.name = this.landscapeGameObject.name.Replace("(Clone)",string.Empty);
      this.landscapeGameObject.SetActive(true);
      if(1 == PlayerPrefs.GetInt ("HomeButtonPressedInGame", 0)){
        this.StartLevelManager();
      }else{
        if(!this.landscapeGameObject.activeSelf || !GameObject.Find("ENTRY_PAGE_LANDSCAPE")){
          PlayerPrefs.SetInt ("HomeButtonPressedInGame", 0);
          if(!Application.isLoadingLevel) {
            Application.LoadLevelAsync(Application.loadedLevelName);
          }
        }
      }
    }
    void StartLevelManager() {
      // With forceLoadScene set, the load is requested but the search below still runs in this
      // call.
      if(this.forceLoadScene) {
        Application.LoadLevel(this.sceneName);
      }
      bool found = false;
      // FindObjectsOfTypeAll also returns inactive objects, so manager objects that are switched
      // off can still be found and activated.
      foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]) {
        if(this.activatePrefabInScene + "_LANDSCAPE" == go.name ||
           this.activatePrefabInScene + "_PORTRAIT" == go.name ||
          this.activatePrefabInScene + "_TOOL" == go.name) {
          go.SetActive(true);
          found = true;
        }
      }
      // If anything was activated, the prefab and instance for the current orientation are
      // deactivated; otherwise sceneName is loaded.
      if(found){
        if(this.isPortraitMode) {
          this.portraitPrefab.SetActive(false);
          this.portraitGameObject.SetActive(false);
        }else{
          this.landscapePrefab.SetActive(false);
          this.landscapeGameObject.SetActive(false);
        }
      }else{
        Application.LoadLevel(this.sceneName);
      }
    }
  }
}
