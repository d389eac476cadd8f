/*
 * Component with an empty Start that requires a FocusableScript on its object.
 */
using UnityEngine;

[RequireComponent(typeof(FocusableScript))]
public class TextBoxContainerScript : MonoBehaviour {

	void Start () {
	}
}
