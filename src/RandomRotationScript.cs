/*
 * Turns the object by a random angle about its local forward axis every _timeBetweenRotation
 * seconds, for as long as the object runs coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomRotationScript : MonoBehaviour {
	public float _timeBetweenRotation = 0.01f;
	
	/* Iterators */
	#region Iterators
	IEnumerator Rotate()
	{
		while(true)
		{
			// Each step adds a random turn to the current rotation instead of setting an absolute
			// angle.
			transform.RotateAroundLocal(Vector3.forward, Random.Range(0f, 360f));
			yield return new WaitForSeconds(_timeBetweenRotation);
		}
	}
	#endregion
	
	#region Unity Functions
	void Start ()
	{
		StartCoroutine("Rotate");
	}
	
	void Update ()
	{
	
	}
	#endregion
}
