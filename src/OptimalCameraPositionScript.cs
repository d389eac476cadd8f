/*
 * On start, gathers the renderers on every WBSituatedObjectScript object and its children. It
 * computes how far back along z the main camera must sit, at x = y = 0, for all their bounds to
 * fit in view. It then animates the camera there over one second, clamped to the zoom range, and
 * holds the GUI in pinch mode during the move. Finally the component destroys itself. The collider
 * overload does the same calculation from collider bounds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class OptimalCameraPositionScript : MonoBehaviour {
	private float ComputeOptimalCameraZeroPosition(Type type)
	{
		// Component types and GameObject are each turned into a renderer list; any other type gets
		// the default -10.
		if (typeof(Component).IsAssignableFrom(type))
			return this.ComputeOptimalCameraZeroPosition(FindObjectsOfType(type).Cast<Component>()
							  .Aggregate(new List<Renderer>(), (seed, compo) =>
							  {
								  seed.AddRange(compo.GetComponents<Renderer>());
								  // GetComponentsInChildren also returns the object's own
								  // renderers, so those appear twice, which does not change the
								  // maximum.
								  seed.AddRange(compo.GetComponentsInChildren<Renderer>());
								  return seed;
							  }));

		if (typeof(GameObject).IsAssignableFrom(type))
			return this.ComputeOptimalCameraZeroPosition(FindObjectsOfType(type).Cast<GameObject>()
							  .Aggregate(new List<Renderer>(), (seed, compo) =>
							  {
								  seed.AddRange(compo.GetComponents<Renderer>());
								  seed.AddRange(compo.GetComponentsInChildren<Renderer>());
								  return seed;
							  }));

		return -10f;
	}

	private float ComputeOptimalCameraZeroPosition(IEnumerable<Renderer> RendererList)
	{
		// An empty list falls back to -10, the same default used for unsupported types.
		if (RendererList.Count() == 0)
			return -10f;

		float maxObstruction = float.MinValue;
		foreach (Renderer rend in RendererList)
		{
			// For each bound edge, the distance needed to keep that edge in view is |edge| /
			// tan(half the vertical FOV), with aspect applied for x, measured past the box's near
			// face min.z. With FOV 60, aspect 1, max.y 5 and min.z 0, this gives 5 / tan 30° ≈
			// 8.66.
			float tempMaxObstruction =
				Mathf.Max(	Mathf.Abs(rend.bounds.max.x)/(Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2))*Camera.mainCamera.aspect) - rend.bounds.min.z,
							Mathf.Abs(rend.bounds.min.x)/(Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2))*Camera.mainCamera.aspect) - rend.bounds.min.z,
							Mathf.Abs(rend.bounds.max.y)/Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2)) - rend.bounds.min.z,
							Mathf.Abs(rend.bounds.min.y)/Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2)) - rend.bounds.min.z);
			if (tempMaxObstruction > maxObstruction)
				maxObstruction = tempMaxObstruction;
		}
		// The largest distance is negated to become the camera z; 8.66 gives z = -8.66.
		return -maxObstruction;
	}

	private float ComputeOptimalCameraZeroPosition(IEnumerable<Collider> ColliderList)
	{
		if (ColliderList.Count() == 0)
			return -10f;

		float maxObstruction = float.MinValue;
		foreach (Collider coll in ColliderList)
		{
			float tempMaxObstruction =
				Mathf.Max(	Mathf.Abs(coll.bounds.max.x)/(Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2))*Camera.mainCamera.aspect) - coll.bounds.min.z,
							Mathf.Abs(coll.bounds.min.x)/(Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2))*Camera.mainCamera.aspect) - coll.bounds.min.z,
							Mathf.Abs(coll.bounds.max.y)/Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2)) - coll.bounds.min.z,
							Mathf.Abs(coll.bounds.min.y)/Mathf.Tan((Camera.mainCamera.fieldOfView*Mathf.PI/180/2)) - coll.bounds.min.z);
			if (tempMaxObstruction > maxObstruction)
				maxObstruction = tempMaxObstruction;
		}
		return -maxObstruction;
	}

	private IEnumerator PlayRepositionCameraAnimation(float animationTime, Vector3 targetPosition)
	{
        // Clamps the target z to the zoom camera's range from ZMin to ZMax before building the
        // curve.
        float tmpZ = (targetPosition.z < AdditiveZoomCameraScript.ZMin) ? AdditiveZoomCameraScript.ZMin : (targetPosition.z);
        tmpZ = (tmpZ > AdditiveZoomCameraScript.ZMax) ? AdditiveZoomCameraScript.ZMax : tmpZ;

		// Linear curves from the current position to the target over animationTime seconds drive
		// the camera's local position.
		AnimationCurve _curvex = AnimationCurve.Linear(0, Camera.mainCamera.transform.position.x, animationTime, targetPosition.x);
		AnimationCurve _curvey = AnimationCurve.Linear(0, Camera.mainCamera.transform.position.y, animationTime, targetPosition.y);
		AnimationCurve _curvez = AnimationCurve.Linear(0, Camera.mainCamera.transform.position.z, animationTime, tmpZ);
		AnimationClip _clip = new AnimationClip();
		_clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", _curvex);
		_clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", _curvey);
		_clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", _curvez);
		
		Animation tempAnim = Camera.mainCamera.gameObject.GetComponent<Animation>();
		if(tempAnim == null)
			tempAnim = Camera.mainCamera.gameObject.AddComponent<Animation>();
		
		tempAnim.AddClip(_clip, "PlayRepositionCameraAnimation");
		tempAnim.Play("PlayRepositionCameraAnimation");

        (FindObjectOfType(typeof(GUIScriptPlay)) as GUIScriptPlay).CurrentState
            = GUIScriptPlay.GUIState.PinchMode;

        // Waits a little past the animation length before stopping it and restoring the GUI state.
        yield return new WaitForSeconds(animationTime+0.01f);

        GUIScriptPlay play = FindObjectOfType(typeof(GUIScriptPlay)) as GUIScriptPlay;
        // EndLevel is not overwritten, so a level that finishes during the move stays in that
        // state.
        if (play != null && play.CurrentState != GUIScriptPlay.GUIState.EndLevel)
        {
            play.CurrentState = GUIScriptPlay.GUIState.None;
        }

		// Removing the clip leaves the camera's Animation component without it once the move is
		// done.
		tempAnim.Stop();
		if(tempAnim["PlayRepositionCameraAnimation"] != null)
			tempAnim.RemoveClip("PlayRepositionCameraAnimation");

		Destroy(this);

		yield return null ;
	}

	#region Unity Functions
	
	void Start ()
	{
		// Runs once: a one-second move to x = y = 0 and the computed z.
		StartCoroutine(this.PlayRepositionCameraAnimation(1, new Vector3(0, 0, this.ComputeOptimalCameraZeroPosition(typeof(WBSituatedObjectScript)))));
	}
	
	void Update () 
	{
	
	}
	#endregion
}
