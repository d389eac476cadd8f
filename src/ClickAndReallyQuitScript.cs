/*
 * Quits the application whenever the attached clickable plane reports a click release.
 */
using UnityEngine;

[RequireComponent(typeof(ClickablePlaneScript))]
public class ClickAndReallyQuitScript : MonoBehaviour
{
	private void Start()
	{
		GetComponent<ClickablePlaneScript>().ClickedUp += () =>
		{
			Application.Quit();
		};
	}
}
