/*
 * Applies two global volume levels to every AudioSource the engine can find. Sound sources get
 * their first seen volume times SoundVolume. The object named "aaaAmbientMusic" gets MusicVolume
 * directly. Setting either property, or instantiating through InstanciateAndSetVolume, reapplies
 * the levels. Start records base volumes and loads saved levels.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	private static float _soundVolume = 0.75f;
	public static float SoundVolume
	{
		get { return _soundVolume; }
		set { _soundVolume = value; VolumeChanged (); }
	}
	private static float _musicVolume = 0.75f;
	public static float MusicVolume
	{
		get { return _musicVolume; }
		set { _musicVolume = value; VolumeChanged (); }
	}
	/// <summary>
	/// Base volumes let scaling start from the original level each time. With a base of 0.8,
	/// SoundVolume 0.5 gives 0.4, and a later 1.0 gives 0.8 again, not 0.4.
	/// </summary>
	public static Dictionary<AudioSource, float> OriginalAudioSourcesState;

	public static UnityEngine.Object InstanciateAndSetVolume(UnityEngine.Object o) {
		UnityEngine.Object obj = UnityEngine.Object.Instantiate (o);
		// Reapplying after instantiation registers and scales the new clone's sources.
		VolumeChanged ();
		return obj;
	}

	public static UnityEngine.Object InstanciateAndSetVolume(UnityEngine.Object o,Vector3 pos, Quaternion quat) {
		UnityEngine.Object obj = UnityEngine.Object.Instantiate (o,pos, quat);
		VolumeChanged ();
		return obj;
	}

	// Use this for initialization
	void Start () {
		OriginalAudioSourcesState = new Dictionary<AudioSource, float> ();
		IEnumerable<AudioSource> aSrcList = Resources.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>();

		foreach (AudioSource tmpASrc in aSrcList) {
			OriginalAudioSourcesState.Add(tmpASrc, tmpASrc.volume);
		}

		if(PlayerPrefs.HasKey("MusicVolume")) {
			// Saved levels are integer steps divided by 4: a stored 3 becomes 0.75. The setter
			// reapplies volumes at once.
			MusicVolume = PlayerPrefs.GetInt("MusicVolume") / 4.0f;
		}

		if(PlayerPrefs.HasKey("SoundVolume")) {
			SoundVolume = PlayerPrefs.GetInt("SoundVolume") / 4.0f;
		}
	}

	public static void VolumeChanged() {
		IEnumerable<AudioSource> aSrcList = Resources.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>();
		GameObject gobjMusic = GameObject.Find ("aaaAmbientMusic");

		// Before Start has built the map, only the music volume is applied.
		if (OriginalAudioSourcesState != null) {
			foreach (AudioSource tmpASrc in aSrcList) {
				if(OriginalAudioSourcesState.ContainsKey(tmpASrc)) {
					if(tmpASrc != gobjMusic) {
						tmpASrc.volume = OriginalAudioSourcesState[tmpASrc] * SoundVolume;
					}
				} else {
					// A source not seen before is recorded at its current volume and then scaled.
					OriginalAudioSourcesState.Add(tmpASrc, tmpASrc.volume);
					tmpASrc.volume = OriginalAudioSourcesState[tmpASrc] * SoundVolume;
				}
			}
		}
		if (gobjMusic != null) {
			gobjMusic.audio.volume = MusicVolume;
		}
	}
}
