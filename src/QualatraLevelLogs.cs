/*
 * Posts a level result to a stats server in the background, as a persistent singleton. makeLog
 * starts a coroutine that, only when a network is reachable, builds a form from the level, the
 * group, a y/n success flag, and every key=value pair of an app query string. The app name and
 * query default to built-in values, unless a global-variables object in the scene supplies its
 * own.
 */
using System;
using System.Collections;
using UnityEngine;

public class QualatraLevelLogs : MonoBehaviour {
	
	public static QualatraLevelLogs instance;
	
	private void Awake(){
		// The first instance wins; later ones stay alive but don't replace it.
		if (null != instance) {
			return;}
		instance = this;
	}
	
	
	// Use this for initialization
	private void Start () {
		
		// Kept across scene loads so logging works from every level.
		DontDestroyOnLoad(gameObject);
		
	}
	
	
	public void makeLog(int currentLevel, int currentGroup, bool success){
	StartCoroutine(log(currentLevel, currentGroup, success));
		
	}
	
	private IEnumerator log(int myLevel, int myGroup, bool success){
		if (Application.internetReachability != NetworkReachability.NotReachable){
			WWWForm form = new WWWForm();
			
			string global_app_query = "own_apps=com.example.Guns|com.example.OrbWarsStarBattle&app_ver=com.example.test&r_adtype=l&app_name=test&app_id=com.example.test&app_la=de&app_code=1&user_id=test&udid=test&vers_incr=89015.2&vers_rel=4.0.4&vers_sdk=15&build_board=unknown&build_brand=htc_europe&build_dev=endeavoru&build_display=IMM76D&build_fingerprint=htc_europe%2Fendeavoru%2Fendeavoru%3A4.0.4%2FIMM76D%2F89015.2%3Auser%2Frelease-keys&build_host=ABM041&build_id=IMM76D&build_model=HTC+One+X&build_product=endeavoru&build_tags=release-keys&build_time=1344347715000&build_type=user&build_user=unknown&disp_ver=2&dev_width=720&dev_height=1280&dev_density=2.0";
			string global_app_name = "qualatragameessentials";
			// The object is looked up by name twice, once to test for it and once to read its
			// GlobalVariables component.
			if (GameObject.Find("_KC Global Variable - do not destroy")){
				GlobalVariables myScript = (GlobalVariables) GameObject.Find("_KC Global Variable - do not destroy").GetComponent(typeof(GlobalVariables));
				global_app_name= myScript.global_app_name;
				global_app_query=myScript.global_app_query;	
			}
		
			
			string myURL = "http://"+global_app_name+".android.stats.example/android/ad/pread/a.pl";
			
			form.AddField("a", myLevel);
			form.AddField("g", myGroup);
			
			string mySuccessText= "n";
			
			if (success){
				mySuccessText="y";
			}
			
			form.AddField("s",mySuccessText);
			
			// The query is split on '&' and then '='. For example, "a=1&b=2" adds the fields a=1
			// and b=2, and pairs with an empty name are skipped.
			string[] postArray = global_app_query.Split("&"[0]); 
			
		    foreach (string parameter in postArray) {
		     	string[] parameterSplit = parameter.Split("="[0]);
				if (parameterSplit[0]!=string.Empty){
					form.AddField(parameterSplit[0],parameterSplit[1]);
				}
		    }
			
			WWW w = new WWW(myURL, form);
			
			// Waits until the request finishes. The response is never read.
			yield return w;
	    
		}
	}
}
