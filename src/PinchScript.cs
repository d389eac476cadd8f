/*
 * Zooms its object along z with a two-finger pinch, measured against the position and finger
 * distance captured in Start. When the touch count is no longer two, it resets the active GUI
 * state and removes itself.
 */
using UnityEngine;

public class PinchScript : MonoBehaviour {
	public float _coefficient = 0.03f;

	private float Distance {
		get;
		set;
	}
	private Vector3 OriginalPosition {
		get;
		set;
	}
	
	public float Coefficient {
		get {
			return _coefficient;
		}
		set {
			if (value > 0)
				_coefficient = value;
		}
	}

	public float _zMin = -40.0f;
	public float ZMin {
		get {
			return _zMin;
		}
		set {
			// The ZMin and ZMax setters ignore values of zero or below, so the negative defaults
			// can only be changed through the serialized fields.
			if (value > 0)
				_zMin = value;
		}
	}

	public float _zMax = -2.0f;
	public float ZMax {
		get {
			return _zMax;
		}
		set {
			if (value > 0)
				_zMax = value;
		}
	}

	// Use this for initialization
	void Start () {
		if(Input.touchCount == 2) {
			OriginalPosition = gameObject.transform.position;
			Distance = Vector2.Distance (Input.touches[0].position,Input.touches[1].position);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 2) {
			// Spreading the fingers raises z: starting 200 pixels apart and now 300, with
			// coefficient 0.03, gives z = original + 3.
			gameObject.transform.position = OriginalPosition - new Vector3(0,0,(Distance-Vector2.Distance (Input.touches[0].position,Input.touches[1].position))*Coefficient);
			// Clamped to [ZMin, ZMax], −40 to −2 by default; x and y are reset to the start
			// position.
			if(gameObject.transform.position.z < ZMin) gameObject.transform.position = new Vector3(OriginalPosition.x,OriginalPosition.y,ZMin);
			else
			if(gameObject.transform.position.z > ZMax) gameObject.transform.position = new Vector3(OriginalPosition.x,OriginalPosition.y,ZMax);
		} else {
			// A play-scene GUI takes priority; otherwise a GUIScript must be present.
			if (FindSceneObjectsOfType(typeof(GUIScriptPlay)).Length > 0) {
				(FindSceneObjectsOfType(typeof(GUIScriptPlay))[0] as  GUIScriptPlay).CurrentState = GUIScriptPlay.GUIState.None;
			} else {
				(FindSceneObjectsOfType(typeof(GUIScript))[0] as  GUIScript).CurrentState = GUIScript.GUIState.None;
			}
			Destroy(this);
		}
	}

}
