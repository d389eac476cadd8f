/*
 * Switches to fullscreen at the widest listed resolution and requests 60 frames per second. The
 * current resolution is replaced only by a strictly wider one.
 */
using UnityEngine;

public class DetectAndSetMaxResolutionScript : MonoBehaviour {
	private void Start () {
		int maxWidth = Screen.currentResolution.width;
		Resolution maxResol = Screen.currentResolution;
		foreach(Resolution currResol in Screen.resolutions) {
			if(currResol.width > maxWidth) {
				maxWidth = currResol.width;
				maxResol = currResol;
			}
		}

		Screen.SetResolution (maxResol.width, maxResol.height, true);
		Application.targetFrameRate = 60;
	}
}
