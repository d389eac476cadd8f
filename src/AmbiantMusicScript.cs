using UnityEngine;

public class AmbiantMusicScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the music object alive across scene loads, so it plays without restarting.
		DontDestroyOnLoad(this.gameObject);
	}
}
