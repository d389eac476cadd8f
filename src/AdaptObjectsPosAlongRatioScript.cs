/*
 * Shifts an object sideways at start so that one of its edges keeps its place on a screen whose
 * aspect ratio differs from _originalWidth:_originalHeight. The edge is the bounds' min x when the
 * main camera is at or right of the object, and max x otherwise. Bounds come from the object's own
 * renderer, or else from the widest extent over its child renderers. An object with an animation
 * component is then put under a new parent that carries the shift.
 */
using UnityEngine;
using System.Linq;

public class AdaptObjectsPosAlongRatioScript : MonoBehaviour {
	public float _originalWidth = 16;
	public float _originalHeight = 9;

	public string[] _affectedAnimations;

	// Use this for initialization
	public void Start () {
		int currentWidth = Screen.width;
		int currentHeight = Screen.height;
		Vector3 previousPos = transform.position;

		if (renderer != null) {
			float dirOfView = Mathf.Sign(Camera.main.transform.position.x - renderer.bounds.center.x);
			if(dirOfView == 1) {
				// The edge x is scaled by current aspect over design aspect, and the object moves
				// by the same amount as its edge. For 16:9 on 1024x768 the factor is 0.5625 × 1024
				// / 768 = 0.75. An edge at -8 with position -6 gives -8 × 0.75 + 2 = -4.
				transform.position = new Vector3((renderer.bounds.min.x * (_originalHeight/_originalWidth) * currentWidth / currentHeight) + (previousPos.x - renderer.bounds.min.x), transform.position.y, transform.position.z);
			}
			else {
				transform.position = new Vector3((renderer.bounds.max.x * (_originalHeight/_originalWidth) * currentWidth / currentHeight) + (previousPos.x - renderer.bounds.max.x), transform.position.y, transform.position.z);
			}
		}
		else {
			float dirOfView = Mathf.Sign(Camera.main.transform.position.x - transform.position.x);
			if(dirOfView == 1) {
				Renderer[] tmpRenderers = transform.GetComponentsInChildren<Renderer>();
				// With no renderer anywhere below it, the object keeps its position.
				if(tmpRenderers.Count() > 0) {
					float min = tmpRenderers[0].bounds.min.x;
						for(int k = 0; k < tmpRenderers.Count(); k++) {
							min = ((min > tmpRenderers[k].bounds.min.x)?tmpRenderers[k].bounds.min.x:min);
						}
					transform.position = new Vector3((min * (_originalHeight/_originalWidth) * currentWidth / currentHeight) + (previousPos.x - min), transform.position.y, transform.position.z);
				}
			}
			else {
				Renderer[] tmpRenderers = transform.GetComponentsInChildren<Renderer>();
				if(tmpRenderers.Count() > 0) {
					float max = tmpRenderers[0].bounds.max.x;
					for(int k = 0; k < tmpRenderers.Count(); k++) {
						max = ((max < tmpRenderers[k].bounds.max.x)?tmpRenderers[k].bounds.max.x:max);
					}
					transform.position = new Vector3((max * (_originalHeight/_originalWidth) * currentWidth / currentHeight) + (previousPos.x - max), transform.position.y, transform.position.z);
				}
			}
		}

		if (animation != null) {
            // The helper sits at the parent's position plus the shift. If the parent is unrotated
            // and unscaled, the object's local position after reparenting equals its old one, so
            // animation curves keyed on local position still play at the shifted spot.
            Transform helper = new GameObject("ResizedTransform").transform;
            helper.position = transform.parent != null ? transform.parent.position : new Vector3(0, 0, 0);
			helper.position += transform.position - previousPos;
			helper.rotation = Quaternion.identity;
			helper.parent = transform.parent;
			transform.parent = helper;
		}
	}
}
