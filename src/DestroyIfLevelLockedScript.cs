/*
 * Destroys this object at start when the active profile has level _levelID locked; level IDs count
 * from 1, so index _levelID - 1 is read.
 */
using UnityEngine;

public class DestroyIfLevelLockedScript : MonoBehaviour
{
	public int _levelID;

	private void Start()
	{
		if (WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus[_levelID - 1].Unlocked == false)
		{
			Destroy(gameObject);
		}
	}

}
