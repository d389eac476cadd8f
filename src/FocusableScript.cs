/*
 * Tracks focus for an object with a clickable plane. A click sets the focus flag and raises
 * Focused, and a click release outside the plane clears the flag and raises UnFocused. Start
 * subscribes handlers that swap in _focusedMaterial on focus and put the saved material back on
 * unfocus.
 */
using UnityEngine;

[RequireComponent(typeof(ClickablePlaneScript))]
public class FocusableScript : MonoBehaviour
{
	public event System.Action Focused;
	public event System.Action UnFocused;

	public Material _oldMaterial = null;
	public Material _focusedMaterial = null;

	private bool _gotFocus = false;
	public bool GotFocus 
	{
		get
		{
			return _gotFocus;
		}
		set
		{
			_gotFocus = value; 		
		}
	}



	private bool _isStarted = false;
	
	/// <summary>
	/// Changes only the flag; no event is raised and no material is swapped.
	/// </summary>
	public void ManualFocus()
	{
		GotFocus = true;
	}

	public void ManualUnFocus()
	{
		GotFocus = false;
	}

	public void Focus()
	{
		Focused();
	}

	public void UnFocus()
	{
		UnFocused();
	}

	public void Start()
	{
		// Start is public, so this flag keeps the handlers from being attached more than once.
		if (_isStarted == false)
		{
			_isStarted = true;
			ClickablePlaneScript cps = GetComponent<ClickablePlaneScript>();
			cps.Clicked += () =>
			{
				GotFocus = true;
				Focus();
			};
			cps.ExternalClickedUp += () =>
			{
				if (GotFocus == true)
				{
					GotFocus = false;
					UnFocus();
				}
			};
			Focused += () =>
			{
				// Saving only when _oldMaterial is null keeps a repeated focus from overwriting
				// the original material.
				if (renderer != null && _focusedMaterial != null && GotFocus && _oldMaterial == null)
				{
					_oldMaterial = renderer.material;
					renderer.materials[0] = _focusedMaterial;
					renderer.material = _focusedMaterial;
				}
			};

			UnFocused += () =>
			{
				if (renderer != null && _focusedMaterial != null && GotFocus == false && _oldMaterial != null)
				{
					renderer.material = _oldMaterial;
					renderer.materials[0] = _oldMaterial;
					_oldMaterial = null;
				}
			};
		}
	}
}
