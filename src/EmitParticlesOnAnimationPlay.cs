/*
 * A component with no members, so adding it has no effect of its own.
 */
using UnityEngine;

public class EmitParticlesOnAnimationPlay : MonoBehaviour {
}
