/*
 * Keeps one persistent music player across scene loads and plays each level's track, taken from a
 * MyAudioHelper found in the scene. Start destroys any later copy, keeps the survivor alive with
 * DontDestroyOnLoad and subscribes it to the static onPlayClip event. Update reads the MusicActive
 * preference every frame. It swaps tracks after a level change and stops or restarts music when
 * the preference changes. PayClip raises the event, so one-shot clips play through this object's
 * AudioSource.
 */
using UnityEngine;


public class MyAudioManager : MonoBehaviour {

	public static MyAudioManager instance = null;
    public string currentLevel;


	/// <summary>
	/// Starts at -1 so the first Update sees a change and applies the stored music setting.
	/// </summary>
	private int PrivStatus = -1;

	public delegate void PlayAudioClipdelegate(AudioClip Cp);
	public static event PlayAudioClipdelegate onPlayClip;

	void Start () {


		if(instance!= null)
		{
			Destroy (this.gameObject);
			return;
		}
		
		if(instance == null)
		{
			instance = this;
		}

		DontDestroyOnLoad(this.gameObject);
        currentLevel = Application.loadedLevelName;
        
        MyAudioHelper audioPlayer = FindObjectOfType(typeof(MyAudioHelper)) as MyAudioHelper;
        if (audioPlayer)
        {
            int Active = PlayerPrefs.GetInt("MusicActive", 1);
            if (Active == 0 && audioPlayer.Ac)
            {

                MyAudioManager.instance.GetComponent<AudioSource>().clip = audioPlayer.Ac;
                MyAudioManager.instance.GetComponent<AudioSource>().Play();
                MyAudioManager.instance.GetComponent<AudioSource>().volume = audioPlayer.volume;

            }
        }

        onPlayClip += HandleonPlayClip;

    }

	void HandleonPlayClip (AudioClip Cp)
	{
        if (Cp != null)
        {


            GetComponent<AudioSource>().PlayOneShot(Cp);
        }
    }

    void Update()
    {

        int Active = PlayerPrefs.GetInt("MusicActive", 1);

        if (currentLevel != Application.loadedLevelName)
        {
            MyAudioHelper a = FindObjectOfType(typeof(MyAudioHelper)) as MyAudioHelper;

            // Comparing clip names keeps the same track from restarting when consecutive levels
            // share music.
            if (a && Active == 1 && a.Ac && (GetComponent<AudioSource>().clip == null || GetComponent<AudioSource>().clip.name != a.Ac.name))
            {
                GetComponent<AudioSource>().clip = a.Ac;
                GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().volume = a.volume;

            }
            currentLevel = Application.loadedLevelName;
        }



        // Reacts only when the preference differs from last frame's value, so Stop or Play is not
        // called every frame.
        if (PrivStatus != Active)
        {
            if (Active == 0)
            {
                GetComponent<AudioSource>().Stop();


            }
            else
            {
                MyAudioHelper a = FindObjectOfType(typeof(MyAudioHelper)) as MyAudioHelper;
                if (a && Active == 1 && a.Ac)
                {
                    GetComponent<AudioSource>().clip = a.Ac;
                    GetComponent<AudioSource>().Play();
                    GetComponent<AudioSource>().volume = a.volume;


                }

            }
            PrivStatus = Active;
        }
    }
	
	public static void PayClip(AudioClip Cp)
	{
        // One-shot clips are raised only when MusicActive is 1; with no subscriber the event is
        // null and the call does nothing.
        if (PlayerPrefs.GetInt("MusicActive", 1) == 1)
        {


            if (onPlayClip != null)
            {

                onPlayClip(Cp);
            }
        }
	}
	
}
