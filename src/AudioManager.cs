/*
 * Plays music and sound effects raised through static events. Start reads the mute flags,
 * subscribes both handlers and takes the first child AudioSource for music, leaving the rest as
 * the effect pool. Each effect clip name gets at most one accepted play per MassSoundThrishHole
 * seconds. An accepted effect waits its delay and then plays on the first idle pooled source.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Per clip name, the earliest Time.time at which that clip may play again.
/// </summary>
public class StrSoundSthish
{
	public string SoundName;
	public float NextPlaySoud;

}
[System.Serializable]
public class clsAudio
{
	public AudioClip Clip; 
	public float delay =0;
	public float Volume = 1;
	public float pitch = 1;

}

public  class AudioManager : MonoBehaviour
{
	public delegate void DelegatePlayFx(clsAudio Fx);
	public static event DelegatePlayFx OnPlaySoundFx;

	public static event DelegatePlayFx OnPlayMusic;

	List<AudioSource> AudioSourceLIst = new List<AudioSource> ();

	AudioSource SoundAudio;

	int isMuteFx;
	int isMuteSound;

	public float MassSoundThrishHole = 0.1f;
	
	public List<StrSoundSthish>  SoundThrish = new List<StrSoundSthish> ();

	void Start ()
	{
		// A stored value of 1 mutes; any other value, including the default 0, plays.
		isMuteFx = PlayerPrefs.GetInt("playFx",0);
		isMuteSound =  PlayerPrefs.GetInt("playSound",0);

		OnPlaySoundFx +=HandleOnPlaySoundFx;
		OnPlayMusic +=HandleOnPlayMusic;
		AudioSourceLIst = GetComponentsInChildren<AudioSource> ().ToList ();
		SoundAudio = AudioSourceLIst [0];
		AudioSourceLIst.Remove (SoundAudio);
	}

	void OnDestroy ()
	{
		OnPlaySoundFx -= HandleOnPlaySoundFx;
		OnPlayMusic -= HandleOnPlayMusic;
	}

	void HandleOnPlayMusic (clsAudio Fx)
	{
		
		if (isMuteSound==1) {
			return;
		}
		if (Fx.Clip == null) {
			return;
		}
		SoundAudio.clip = Fx.Clip;
		SoundAudio.volume = Fx.Volume;
		SoundAudio.pitch = Fx.pitch;
		SoundAudio.loop = true;
		SoundAudio.Play();

	}

	void HandleOnPlaySoundFx (clsAudio Fx)
	{
		
		if (isMuteFx==1) {
			return;
		}
		if (Fx.Clip == null) {
			return;
		}
		StrSoundSthish SndSt = SoundThrish.Find (m => m.SoundName == Fx.Clip.name);
		if (SndSt!=null) {
			// With threshold 0.1, a clip accepted at 2.00 is dropped at 2.05 and accepted again at
			// 2.10.
			if (SndSt.NextPlaySoud>Time.time) {
				return;
			} else {
				SndSt.NextPlaySoud = Time.time+MassSoundThrishHole;
			}
		} else {
			SndSt = new StrSoundSthish();
			SndSt.SoundName = Fx.Clip.name;
			SndSt.NextPlaySoud = Time.time+MassSoundThrishHole;
			SoundThrish.Add(SndSt);
		}
		
		StartCoroutine(playSound(Fx));
	}

	IEnumerator playSound(clsAudio Fx)
	{
		yield return new WaitForSeconds(Fx.delay);
		AudioSource Ac = AudioSourceLIst.Find (m => m.isPlaying == false);
		// If every pooled source is busy after the delay, the effect is dropped.
		if (Ac == null) {
			yield break;
		}
		Ac.pitch = Fx.pitch;
		Ac.PlayOneShot (Fx.Clip, Fx.Volume);
	}
	public static void PlaySoundFx (clsAudio fx)
	{
		if (OnPlaySoundFx!=null) {
			OnPlaySoundFx(fx);
		}
	}
}
