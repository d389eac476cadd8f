using UnityEngine;

/// <summary>
/// Marker: when an oriented force object turns, its Orientation setter puts this object back in
/// place and upright.
/// </summary>
public class InvariantRotationScript : MonoBehaviour {
}
