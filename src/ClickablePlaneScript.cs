using UnityEngine;
using System;

/// <summary>
/// Click surface: a press on the object raises ClickedDown, the release on it ClickedUp then
/// Clicked, and a release anywhere else ExternalClickedUp. A disabled plane raises nothing.
/// </summary>
public class ClickablePlaneScript : MonoBehaviour
{
	// Empty handlers let the events be raised before anyone subscribes.
	public virtual event Action Clicked = delegate {};
	public virtual event Action ClickedDown = delegate {};
	public virtual event Action ClickedUp = delegate {};
	public virtual event Action ExternalClickedUp = delegate {};

	private bool _pressed;

	public virtual void Start()
	{
	}

	/// <summary>
	/// Runs after the mouse messages, so a release of a press made on this plane is not external.
	/// </summary>
	public virtual void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			if(!_pressed)
				ExternalClickedUp();
			_pressed = false;
		}
	}

	private void OnMouseDown()
	{
		if(!enabled)
			return;
		_pressed = true;
		ClickedDown();
	}

	private void OnMouseUpAsButton()
	{
		if(!enabled)
			return;
		ClickedUp();
		Clicked();
	}
}
