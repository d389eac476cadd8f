using UnityEngine;
using System;

/// <summary>
/// Unit of a SliderGroupScript: a click switches it on or off. Its state is whether its renderer
/// shows.
/// </summary>
public class ToggleablePlaneScript : MonoBehaviour
{
	public event Action Toggled = delegate {};
	public event Action Untoggled = delegate {};

	/// <summary>
	/// Sets the state without raising an event.
	/// </summary>
	public void ManualToggle()
	{
		renderer.enabled = true;
	}

	public void ManualUntoggle()
	{
		renderer.enabled = false;
	}

	public void Toggle()
	{
		ManualToggle();
		Toggled();
	}

	private void OnMouseUpAsButton()
	{
		if(renderer.enabled)
		{
			ManualUntoggle();
			Untoggled();
		}
		else
			Toggle();
	}
}
