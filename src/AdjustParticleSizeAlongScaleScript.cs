/*
 * On start, sets the particle start size to the object's world x scale and multiplies the start
 * speed by that same scale.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AdjustParticleSizeAlongScaleScript : MonoBehaviour {
	#region Unity Functions
	void Start ()
	{
		particleSystem.startSize=transform.lossyScale.x;
		particleSystem.startSpeed*=transform.lossyScale.x;
	}
	#endregion
}
