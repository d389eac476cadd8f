/*
 * A component whose Start is empty, so it has no effect at runtime.
 */
using UnityEngine;

public class SetupIphoneOriPadSCript : MonoBehaviour {
	#region Unity Functions
	void Start ()
	{
	}
	#endregion
}
