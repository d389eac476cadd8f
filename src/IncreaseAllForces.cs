/*
 * Collects every force object reachable from the scene's initial global pivot and, while switched
 * on by an on-screen button, multiplies their force values once per second. The button handler
 * rebuilds the list, flips IsIncreasing and restarts the coroutine. The coroutine keeps scaling
 * until it finds the flag false at the top of its loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IncreaseAllForces : MonoBehaviour {

	/// <summary>
	/// Filled by GetForceObjects and iterated by IncreaseForces, so it must be built before the
	/// coroutine starts.
	/// </summary>
	private List<WBForceObject> ForceObjectsList {
		get;
		set;
	}

	public float _coefficient;
	public float Coefficient {
		get {
			return _coefficient;
		}
		set {
			// Values of zero or below are ignored and the previous coefficient stays.
			if (value > 0)
				_coefficient = value;
		}
	}

	public bool _isIncreasing;
	public bool IsIncreasing {
		get {
			return _isIncreasing;
		}
		set {
			_isIncreasing = value;
		}
	}

	// Use this for initialization
	void Start () {
		// Goes through the setter, so any inspector value in _coefficient is replaced by 1 at
		// start.
		Coefficient = 1;
	}

	void GetForceObjects()  {
		// Needs a WBInitialGlobalPivotScript in the scene; its Data is the root anchor the walk
		// starts from.
		WBInitialGlobalPivot initialPivot = ((WBInitialGlobalPivotScript)FindObjectOfType(typeof(WBInitialGlobalPivotScript))).Data;
		ForceObjectsList = new List<WBForceObject>();
		GetForceObjectsOfSons(initialPivot);
	}

	/// <summary>
	/// Depth-first walk: bars are descended through each of their anchors, force objects are
	/// collected, and any other attached kind is skipped without descending.
	/// </summary>
	void GetForceObjectsOfSons(WBAnchor parent) {
		foreach( WBPhysicComponent child in parent.AttachedObjects) {
			if(child is WBBar) {
				foreach( WBAnchor grandchild in child.Anchors) {
					GetForceObjectsOfSons(grandchild);
				}
			} else if (child is WBForceObject) {
				ForceObjectsList.Add((WBForceObject)child);
			}
		}
	}

	IEnumerator IncreaseForces() {
		while (IsIncreasing) {
			foreach(WBForceObject forceObject in ForceObjectsList) {
				// The factor is truncated to an int: Coefficient 1 gives ×2, 2.5 gives ×3, and a
				// coefficient below 1 gives ×1, leaving forces unchanged.
				forceObject.ForceValue *= (int)(1+Coefficient);
			}
			yield return new WaitForSeconds(1.0f);
		}
		yield return null;
	}

	void OnGUI() {
		if (GUI.Button(new Rect(0,Screen.height-100,150,50), "Increase!")) {
			GetForceObjects();
			// Pressing again sets the flag false; the running loop is stopped at once, so a new
			// press starts the only one.
			IsIncreasing = !IsIncreasing;
			StopCoroutine("IncreaseForces");
			StartCoroutine("IncreaseForces");
		}
	}

}
