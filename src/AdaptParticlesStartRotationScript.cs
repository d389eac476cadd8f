/*
 * Sets particle start rotation each frame to the grandparent's negated z angle, in radians.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AdaptParticlesStartRotationScript : MonoBehaviour {
	
	void Start () {
		
	}
	
	
	void Update () {
		particleSystem.startRotation = -transform.parent.parent.rotation.eulerAngles.z / 180 * Mathf.PI;
	}
}
