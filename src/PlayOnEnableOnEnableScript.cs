/*
 * Plays the animation clip named OnEnable when the renderer becomes visible to a camera and stops
 * it when the renderer is no longer visible. Objects without that clip are ignored.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))]
public class PlayOnEnableOnEnableScript : MonoBehaviour {
    private bool _appeared = false;

	#region Unity Functions
	void Start ()
	{
	}
		
	void Update () 
	{
	}

    void OnBecameVisible()
    {
        // Indexing a missing clip name returns null, which guards both callbacks.
        if (animation["OnEnable"] != null)
        {
            animation.Play("OnEnable");
        }
    }

    /// <summary>
    /// Stops the clip when the object leaves the view.
    /// </summary>
    void OnBecameInvisible()
    {
        if (animation["OnEnable"] != null)
        {
            animation.Stop("OnEnable");
        }
    }
	#endregion
}
