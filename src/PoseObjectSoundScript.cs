/*
 * Plays the pose clip or the delete clip through a newly added OneShotSoundPlayer, which restores
 * the audio source and removes itself when the clip ends.
 */
using UnityEngine;

public class PoseObjectSoundScript : MonoBehaviour {
	public AudioClip _poseSound = null;
	public AudioClip _deleteSound = null;
	
	#region Public Methods
	public void PlayPoseClip()
	{
		OneShotSoundPlayer player = this.gameObject.AddComponent<OneShotSoundPlayer>();
		player.PlayClip(_poseSound);
	}
	
	public void PlayDeleteClip()
	{
		OneShotSoundPlayer player = this.gameObject.AddComponent<OneShotSoundPlayer>();
		player.PlayClip(_deleteSound);
	}
	#endregion
}
