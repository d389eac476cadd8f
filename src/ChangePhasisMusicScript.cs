/*
 * Sets and plays the clip on the object named aaaAmbientMusic. In the play scene the clip follows
 * the level's block of twelve, or is random for custom levels; other scenes play the first clip.
 */
using UnityEngine;

public class ChangePhasisMusicScript : MonoBehaviour {
	public AudioClip[] _ambiantMusics = null;
	
	#region Unity Functions
	void Start ()
	{
        GameObject ambient = GameObject.Find("aaaAmbientMusic");
        // Without that object, the music is left unchanged.
        if (ambient == null)
        {
            return;
        }
        AudioSource source = GameObject.Find("aaaAmbientMusic").audio;

		// Requires exactly six clips; any other count changes nothing.
		if (_ambiantMusics != null && _ambiantMusics.Length == 6 && source != null)
        {
            if (Application.loadedLevelName.Equals("WBPlayScene"))
            {
                AudioClip clip = null;
                // The int overload of Random.Range excludes 6, so custom levels get an index from
                // 0 to 5; level 25 gives (25-1)/12 = 2.
                if (LoadScenePlay.CurrentLevel.StartsWith("custom_"))
                    clip = _ambiantMusics[Random.Range(0,6)];
                else
				    clip = _ambiantMusics[(int.Parse(LoadScenePlay.CurrentLevel) - 1) / 12];
				source.clip = clip;
				source.Play();
            }
            else
            {
                source.clip = _ambiantMusics[0];
                source.Play();
            }
			  
        }

	}
	#endregion
}
