/*
 * Destroys this object at start when level _levelID, counted from 1, is already unlocked in the
 * active profile.
 */
using UnityEngine;

public class DestroyIfLevelUnlockedScript : MonoBehaviour {

	public int _levelID;

	// Use this for initialization
	void Start () {
		if ( WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus[_levelID-1].Unlocked == true )
		{
			Destroy(gameObject);
		}
	}
	
}
