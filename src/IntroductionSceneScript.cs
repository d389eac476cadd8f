/*
 * Shows each splash material on the screen object for three seconds, then the final splash, and
 * only then draws the Quit and start buttons. Starting records a launch flag and opens either
 * profile creation or the profile list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroductionSceneScript : MonoBehaviour {

	public List<Material> _splashList;

	public Material _wellBalancedSplash;

	public GameObject _screenSupport;

	private bool IsReadyToStart {
		get;
		set;
	}

	// Use this for initialization
	void Start () {
		IsReadyToStart = false;
		StartCoroutine(SplashSwitcher());
	}

	IEnumerator SplashSwitcher() {
		foreach(Material s in _splashList) {
			// With an empty list the final splash appears at once.
			_screenSupport.renderer.sharedMaterial = s;
			yield return new WaitForSeconds(3);
		}
		_screenSupport.renderer.sharedMaterial = _wellBalancedSplash;
		IsReadyToStart = true;
		yield return null;
	}

	void OnGUI () {
		if (IsReadyToStart) {
			if(GUI.Button(new Rect(0,0,150,20),"Quit")) Application.Quit();

			if(GUI.Button(new Rect(Screen.width/2-75,Screen.height/2,150,20),"START THE GAME")) {
				PlayerPrefs.SetInt("AlreadyLaunched", 1);
				// AlreadyLaunched is written before this check runs.
				if(WBProfileManager.Instance.CheckFirstLaunch()) Application.LoadLevel("WBCreateProfileScene"); 
				else Application.LoadLevel("WBProfileManagerScene");
			}
		}
	}
}
