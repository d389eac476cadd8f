/*
 * Starts the tutorial after a delay when the current level matches this setup. It hands the
 * tutorial its serialized data and enables the tutorial's object and script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartTutorialWithDelayScript : MonoBehaviour {
	public TutorialScript _tutorialScript;
	public float _delay;
	public string _tutorialLvl;
	public TextAsset _tutorialData;
	
	#region Unity Functions
	void Start () 
	{
		if(_tutorialScript != null)
		{
			// A numbered level needs an exact match with _tutorialLvl. A custom level only needs
			// _tutorialLvl to start with custom and the play GUI to be in edit mode. Both cases
			// need the Tutorial preference, which counts as 1 when unset.
			if((LoadScenePlay.CurrentLevel.Equals(_tutorialLvl) && !LoadScenePlay.CurrentLevel.StartsWith("custom") && PlayerPrefs.GetInt("Tutorial", 1) == 1)
				|| (LoadScenePlay.CurrentLevel.StartsWith("custom") && _tutorialLvl.StartsWith("custom") && PlayerPrefs.GetInt("Tutorial", 1) == 1 && ((FindObjectOfType(typeof(GUIScriptPlay)) as GUIScriptPlay).EditMode)))
			{
				StartCoroutine(StartTutorialWithDelay());
			}
		}
	}
	#endregion

	IEnumerator StartTutorialWithDelay()
	{
		yield return new WaitForSeconds(_delay);

		// The data is set before the object and script are enabled.
		_tutorialScript._tutorialSerializedData = _tutorialData;

		if(!_tutorialScript.gameObject.active)
		{
			_tutorialScript.gameObject.SetActiveRecursively(true);
		}

		_tutorialScript.enabled = true;
	}
}
