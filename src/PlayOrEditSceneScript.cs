/*
 * Fills the screen with three full-width buttons stacked top to bottom that load the play chooser,
 * the edit chooser or the profile scene.
 */
using UnityEngine;

public class PlayOrEditSceneScript : MonoBehaviour {

	void OnGUI () {
	    if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height / 3f), "PLAY")) 
			Application.LoadLevel("WBChoosePlayLevel");
			
	    if (GUI.Button(new Rect(0, Screen.height / 3f, Screen.width, Screen.height / 3f), "EDIT")) 
			Application.LoadLevel("WBChooseEditLevel");
			
	    // With a 900-pixel-high screen, BACK starts at y = 600 and is 300 high.
	    if (GUI.Button(new Rect(0, 2f * Screen.height / 3f, Screen.width, Screen.height / 3f), "BACK"))
			Application.LoadLevel("WBProfileManagerScene");
	}

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
}
