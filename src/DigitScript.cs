using UnityEngine;

/// <summary>
/// One digit shape of a force object's value: _factor is its place (1, 10) and _digit the digit
/// it shows. WBForceObject.ChangeDigits shows its renderer only when the value matches.
/// </summary>
public class DigitScript : MonoBehaviour {
	public int _factor;
	public int _digit;
}
