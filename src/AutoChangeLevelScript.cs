/*
 * Waits _timeAfterChange seconds after Start when _autoChange is set, then loads the scene named
 * _nextScene, or quits the application when that name is "QUIT"; other scripts can also start
 * ChangeLevel themselves.
 */
using UnityEngine;
using System.Collections;

public class AutoChangeLevelScript : MonoBehaviour {
	
	public string _nextScene;
	public bool _autoChange = true;
	public float _timeAfterChange = 5;
	
	// Use this for initialization
	public void Start () {
		if(this._autoChange)
			StartCoroutine(this.ChangeLevel());
	}
	
	public IEnumerator ChangeLevel(){
			yield return new WaitForSeconds(_timeAfterChange);
		if (this._nextScene.Equals("QUIT"))
		{
			Application.Quit();
		}
		else
		{
			Application.LoadLevel(_nextScene);
		}
			yield return null;
	}
}
