using UnityEngine;

public class ClickAndChangeLevelScript : MonoBehaviour {
	
	public AutoChangeLevelScript _changeLevelScript;
	
	// Update is called once per frame
	public void Update () {
		
		// Any touch, or a left mouse release, counts as a tap. The change happens only after the
		// "AlreadyLaunched" key exists.
		if(Input.touchCount > 0 || Input.GetMouseButtonUp(0)){
			//first time launched ?
			if(PlayerPrefs.HasKey("AlreadyLaunched")){
				// Zeroing the delay makes the change immediate; this also modifies the shared
				// script's field.
				this._changeLevelScript._timeAfterChange = 0;			
				StartCoroutine(this._changeLevelScript.ChangeLevel());
			}
		}
	}
}
