using UnityEngine;

/// <summary>
/// Translates everything on screen into the profile's language when loaded.
/// </summary>
public class TranslateOnLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		LocalisationKit.Instance.TranslateAllOnScreen ("id", WBProfileManager.Instance.GetLang());
	}
}
