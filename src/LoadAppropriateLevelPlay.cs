using UnityEngine;

public class LoadAppropriateLevelPlay : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Always loads through the play loader, whatever scene this is in.
		LoadScenePlay.LoadLevel();
	}
}
