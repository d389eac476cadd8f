/*
 * Scrolls an object's local position linearly from _beginPosition to _endPosition and lets the
 * user drag it with the mouse. Start and OnEnable put it back at the begin point and play a
 * generated clip named ScrollAnimation. A press removes that clip, which stops the scroll, and
 * turns on drag mode; Update then follows the mouse on the enabled axes. A release rebuilds the
 * clip from wherever the object now is. Update also restarts the scroll from the beginning once
 * the object leaves the range or nears the end.
 */
using UnityEngine;

[RequireComponent(typeof(ClickablePlaneScript))]
[RequireComponent(typeof(Animation))]
public class DraggableCreditsScript : MonoBehaviour {

	public Vector3 _beginPosition;
	public Vector3 _endPosition;
	/// <summary>
	/// Time per unit of distance on each axis, so an axis's full scroll lasts the absolute distance
	/// times its entry.
	/// </summary>
	public Vector3 _speed;
	public bool _dragX, _dragY = true, _dragZ;
	public float _dragSpeed = 1.0f;

	private Vector3 _distance;
	private Vector3 _totalTime;
	private ClickablePlaneScript _cps;

	private Vector3 _dragStartPosition;
	private Vector3 _dragMouseStartPosition;
	private bool _dragMode;

	void Start()
	{
		_distance = _endPosition - _beginPosition;
		_totalTime = new Vector3(Mathf.Abs(_distance.x) * _speed.x, Mathf.Abs(_distance.y) * _speed.y, Mathf.Abs(_distance.z) * _speed.z);
		_cps = GetComponent<ClickablePlaneScript>();
		_cps.ClickedDown += () =>
		{
			// Removing the clip stops the scroll, so the drag in Update can move the transform
			// freely.
			if (animation.GetClip("ScrollAnimation") != null)
				animation.RemoveClip("ScrollAnimation");
			_dragStartPosition = transform.position;
			_dragMouseStartPosition = Input.mousePosition;
			_dragMode = true;
		};
		_cps.ClickedUp += () =>
		{
			_dragMode = false;
			CreateScrollAnimation();
			animation.Play("ScrollAnimation");
		};
		CreateAndStartAnimation();
	}

	private void CreateScrollAnimation()
	{
		AnimationClip ac = new AnimationClip();
		if (_distance.x != 0)
		{
			// The curve runs from the current position to the end over the full time minus the
			// share already covered, so the rate stays the same: with begin 0, end 10 and speed 2
			// the full scroll takes 20 s, and starting from 5 the curve lasts 10 s.
			AnimationCurve curveX = AnimationCurve.Linear(0, transform.localPosition.x, _totalTime.x - Mathf.Abs((transform.localPosition.x - _beginPosition.x) / _distance.x) * _totalTime.x, _endPosition.x);
			ac.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
		}
		if (_distance.y != 0)
		{
			AnimationCurve curveY = AnimationCurve.Linear(0, transform.localPosition.y, _totalTime.y - Mathf.Abs((transform.localPosition.y - _beginPosition.y) / _distance.y) * _totalTime.y, _endPosition.y);
			ac.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
		}
		if (_distance.z != 0)
		{
			AnimationCurve curveZ = AnimationCurve.Linear(0, transform.localPosition.z, _totalTime.z - Mathf.Abs((transform.localPosition.z - _beginPosition.z) / _distance.z) * _totalTime.z, _endPosition.z);
			ac.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);
		}
		// Replacing any existing clip under this name keeps a single ScrollAnimation.
		if (animation.GetClip("ScrollAnimation") != null)
			animation.RemoveClip("ScrollAnimation");
		animation.AddClip(ac, "ScrollAnimation");
	}

	private void OnEnable()
	{
		CreateAndStartAnimation();
	}

	public void CreateAndStartAnimation()
	{
		transform.localPosition = _beginPosition;
		CreateScrollAnimation();
		animation.Play("ScrollAnimation");
	}

	private void Update()
	{
		if (_dragMode)
		{
			// The mouse offset since the press, scaled by _dragSpeed, is added to the world
			// position recorded at the press; axes with dragging turned off keep their current
			// value.
			Vector3 delta = Input.mousePosition - _dragMouseStartPosition;
			float x = _dragX ? _dragStartPosition.x + delta.x * _dragSpeed : transform.position.x;
			float y = _dragY ? _dragStartPosition.y + delta.y * _dragSpeed : transform.position.y;
			float z = _dragZ ? _dragStartPosition.z + delta.z * _dragSpeed : transform.position.z;
			transform.position = new Vector3(x, y, z);
		}
		// Leaving the range on any axis, or reaching 99% of the way to the end, restarts the scroll; a
		// zero distance gives a sign of 1, so that axis only checks against its begin and end values.
		if (
			Mathf.Sign(_distance.x) * transform.localPosition.x > Mathf.Sign(_distance.x) * (_beginPosition.x + _distance.x * 0.99f) ||
			Mathf.Sign(_distance.x) * transform.localPosition.x < Mathf.Sign(_distance.x) * (_beginPosition.x) ||
			Mathf.Sign(_distance.y) * transform.localPosition.y > Mathf.Sign(_distance.y) * (_beginPosition.y + _distance.y * 0.99f) ||
			Mathf.Sign(_distance.y) * transform.localPosition.y < Mathf.Sign(_distance.y) * (_beginPosition.y) ||
			Mathf.Sign(_distance.z) * transform.localPosition.z > Mathf.Sign(_distance.z) * (_beginPosition.z + _distance.z * 0.99f) ||
			Mathf.Sign(_distance.z) * transform.localPosition.z < Mathf.Sign(_distance.z) * (_beginPosition.z)
			)
		{
			_dragMode = false;
			CreateAndStartAnimation();
		}
	}
}
