using UnityEngine;

/// <summary>
/// Joins a volume slider to SoundManager. Its value is a step out of 4, stored under _volumeKey
/// ("MusicVolume" or "SoundVolume", the keys SoundManager reads at start): the slider starts at
/// the stored step, and a new step is stored and applied at once.
/// </summary>
public class VolumeSliderScript : MonoBehaviour {
	public string _volumeKey;

	// Runs before the slider's Start, which lights its units up to Value.
	void Awake () {
		SliderGroupScript slider = GetComponent<SliderGroupScript>();
		// SoundManager's own volumes start at 0.75, step 3.
		slider.Value = PlayerPrefs.GetInt(_volumeKey, 3);
		slider.ValueModified += SetVolume;
	}

	private void SetVolume(int step) {
		PlayerPrefs.SetInt(_volumeKey, step);
		if (_volumeKey == "MusicVolume")
			SoundManager.MusicVolume = step / 4.0f;
		else
			SoundManager.SoundVolume = step / 4.0f;
	}
}
