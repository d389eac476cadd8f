/*
 * Advances the localisation to its next language each time the required clickable plane on this
 * object is clicked.
 */
using UnityEngine;

[RequireComponent(typeof(ClickablePlaneScript))]
public class ClickAndChangeLanguage : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		ClickablePlaneScript clickableScript = GetComponent<ClickablePlaneScript> ();
		if (clickableScript != null) {
			clickableScript.Clicked += delegate {
				LocalisationKit.Instance.NextLanguage();
			};
		}
	}
}
