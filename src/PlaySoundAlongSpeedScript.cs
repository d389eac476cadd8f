using UnityEngine;

/// <summary>
/// Movement sound of a pivot: while playing, the pitch follows the rigidbody's angular speed.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class PlaySoundAlongSpeedScript : MonoBehaviour {
	private bool _playing;

	public void Play()
	{
		_playing = true;
		audio.Play();
	}

	public void Stop()
	{
		_playing = false;
		audio.Stop();
	}

	void Update()
	{
		// Same rule as MyPTAScript.CalculatePitch: speed / 0.6, clamped to 0.1..4.
		if(_playing)
			audio.pitch = Mathf.Clamp(rigidbody.angularVelocity.magnitude / 0.6f, 0.1f, 4.0f);
	}
}
