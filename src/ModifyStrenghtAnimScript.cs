using UnityEngine;

/// <summary>
/// Plays the "Increase" clip when a force value rises and "Decrease" when it falls; an unchanged
/// value plays nothing.
/// </summary>
[RequireComponent (typeof(Animation))]
public class ModifyStrenghtAnimScript : MonoBehaviour {
	public void ChangedStrenght(WBForceObject forceObject, int oldValue, int newValue)
	{
		if(newValue > oldValue)
			animation.Play("Increase");
		else if(newValue < oldValue)
			animation.Play("Decrease");
	}
}
