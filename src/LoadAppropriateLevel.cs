/*
 * Loads the level into the play scene's tree if a GUIScriptPlay exists, otherwise into the
 * editor's.
 */
using UnityEngine;

public class LoadAppropriateLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (  FindSceneObjectsOfType(typeof(GUIScriptPlay)).Length > 0 ) {
			LoadScenePlay.LoadLevel();
		} else {
			LoadSceneEditor.LoadLevel();
		}
	}
}
