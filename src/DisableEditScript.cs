using UnityEngine;

/// <summary>
/// Sits on an editing control of a force object: fixing the object hides it and stops its clicks,
/// freeing it shows it again. The object stays active so GetComponentsInChildren still finds it.
/// </summary>
public class DisableEditScript : MonoBehaviour {
	public void Disable()
	{
		renderer.enabled = collider.enabled = false;
	}

	public void Enable()
	{
		renderer.enabled = collider.enabled = true;
	}
}
