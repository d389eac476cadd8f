/*
 * Plays a clip on the object's audio source, adding a source if there is none. After the clip's
 * length it restores the previous clip and loop flag and removes itself. PoseObjectSoundScript
 * adds a new instance for each sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OneShotSoundPlayer : MonoBehaviour {
	
	private AudioClip TempClip
	{
		get;
		set;
	}
	private bool Loop
	{
		get;
		set;
	}
	
	#region Public Methods
	public void PlayClip(AudioClip clip)
	{
		if(this.audio == null)
		{
			this.gameObject.AddComponent<AudioSource>();
			this.audio.playOnAwake = false;
		}
		
		// Saved before the clip is overwritten so that ChangeBackIn can put them back.
		TempClip = this.audio.clip;
		Loop = this.audio.loop;
		this.audio.clip = clip;
        this.audio.volume = SoundManager.SoundVolume;
		this.audio.Play();
		
		StartCoroutine(this.ChangeBackIn(clip.length));
	}
	
	private IEnumerator ChangeBackIn(float time)
	{
		yield return new WaitForSeconds(time);
		
		this.audio.clip = TempClip;
		this.audio.loop = Loop;
	
		Destroy(this);
	}
	#endregion
}
