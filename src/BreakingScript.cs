using UnityEngine;

/// <summary>
/// Holds the clip played when a joint breaks.
/// </summary>
public class BreakingScript : MonoBehaviour {
	public AudioClip _breakSound;

	public void PlayBreakSound()
	{
		OneShotSoundPlayer player = this.gameObject.AddComponent<OneShotSoundPlayer>();
		player.PlayClip(_breakSound);
	}

	/// <summary>
	/// Target of the "BreakSoundForSource" event MyPTAScript records; its object parameter is the
	/// BreakingScript that broke.
	/// </summary>
	public void BreakSoundForSource(Object source)
	{
		((BreakingScript)source).PlayBreakSound();
	}
}
