using UnityEngine;
using System.Linq;

/// <summary>
/// Attempts to place a dragged object on the grid when the left mouse button is released.
/// </summary>
public class TryToAddOnRelease : MonoBehaviour {

	public WBSituatedObjectScript _situatedObject;
	
	// Use this for initialization
	void Start () {
	
		_situatedObject = GetComponent<WBSituatedObjectScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	    if (Input.GetKeyUp(KeyCode.Mouse0))
        { 
	    		// On a valid placement the object stays; otherwise it is removed. Either way the menu
	    		// of the scene's screen, GUIScript or else GUIScriptPlay, is closed.
	    		var editor = FindSceneObjectsOfType(typeof(GUIScript)).FirstOrDefault() as GUIScript;
	    		if(_situatedObject.Data.ReleaseOnGrid())
				{	
		
					PoseObjectSoundScript sound = GetComponent<PoseObjectSoundScript>();
					if(sound != null)
					{
						sound.PlayPoseClip();
					}
				
					// If the object has a force script
					WBForceObjectScript forceObject = GetComponent<WBForceObjectScript>();
					if(forceObject != null)
					{
						forceObject.Data.ResetValues();
					}
				
					// Removing the follow and release scripts fixes the object in place and stops
					// further release handling.
					Destroy(GetComponent<FollowMouseSnapOnGrid>());
					
					// Destroy only takes effect after this frame, so the lines below still run.
					Destroy(this);
				
					if (editor != null) editor.CurrentMenu = GUIScript.CurrentMenuEnum.None;
					else (GameObject.FindSceneObjectsOfType(typeof(GUIScriptPlay)).First() as GUIScriptPlay).CheckMaxObjects(gameObject);
				}
				else{
					if (editor != null) editor.CurrentMenu = GUIScript.CurrentMenuEnum.None;
					else (GameObject.FindSceneObjectsOfType(typeof(GUIScriptPlay)).First() as GUIScriptPlay).CurrentMenu = GUIScriptPlay.CurrentMenuEnum.None;
		            Destroy(gameObject);
				}
		}	
	}
}
