/*
 * While enabled, checks the play script's solution every _checkValidityFrequency seconds, skips
 * the current tutorial step once it passes, and then stops checking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckValidityAndChangeTutorialStepScript : MonoBehaviour {
	public float _checkValidityFrequency;

	public TutorialScript _tutorial = null;
	public GUIScriptPlay _playScript = null;
	
	#region Unity Functions
	public void OnEnable()
	{
		// The coroutine is started by name so that OnDisable can stop it by the same name.
		if(_tutorial != null && _playScript != null)
        	StartCoroutine("CheckStructureValidity");
	}
	
	public void OnDisable()
	{
		if(_tutorial != null && _playScript != null)
        	StopCoroutine("CheckStructureValidity");
	}
	
	public IEnumerator CheckStructureValidity()
	{
		while(true)
		{
			// The check runs before the first wait, so an already valid structure skips the step
			// at once.
			if(_playScript.TestSolution())
			{
				_tutorial.SkipStep();
				break;
			}

			yield return new WaitForSeconds(_checkValidityFrequency);
		}
	}
	#endregion
}
