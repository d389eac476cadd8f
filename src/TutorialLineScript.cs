/*
 * Requires a TextMesh and stores a maximum character count set in the inspector, zero by default.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TutorialLineScript : MonoBehaviour {
	public int _maxCharCount = 0;
}
