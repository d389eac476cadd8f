/*
 * Destroys this object at start unless the build rules enable the ad button.
 */
using UnityEngine;

public class DestroyIfNoAddButtonScript : MonoBehaviour
{

	private void Start()
	{
		if (SvcBuildRules.Instance.isAdBtn == false)
		{
			Destroy(gameObject);
		}
	}
}
