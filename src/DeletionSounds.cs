/*
 * Holds a destroy sound and a misclick sound set in the inspector, and exposes both read-only to
 * other scripts.
 */
using UnityEngine;

public class DeletionSounds : MonoBehaviour {
	public AudioClip _destroySound;
    public AudioClip _misclickSound;
	
	#region Properties
    public AudioClip DestroySound
	{
		get { return _destroySound;}
	}
    
    public AudioClip MisclickSound
    {
        get { return _misclickSound; }
    }
	#endregion
}
