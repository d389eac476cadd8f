/*
 * Drives camera zooms by building a one-off position animation clip at runtime and playing it on
 * this object's Animation component. ZoomIn and ZoomOut add a fresh instance to the main camera,
 * call Initialize to record the start position and a clip name, and then run the Zoom coroutine.
 * Zoom plays either an additive z offset or a linear move from ZoomInitialPos to ZoomTargetPos,
 * waits ZoomTime, removes the clip and destroys its own component. While an instance is alive,
 * LateUpdate clamps z between the shared ZMin and ZMax and stops animation whenever it clamps.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Transform))]
[RequireComponent(typeof(Animation))]
public class AdditiveZoomCameraScript : MonoBehaviour
{
	private static uint      _uniqueInt = 0;
	static public uint UniqueInt
	{
		get { return _uniqueInt; }
		// A counter shared by all instances that gives each clip a distinct name. The setter wraps
		// any value above 999 back to 0, so after the clip Zoom999 the next name is Zoom0.
		set { if(value > 999) value = 0 ; _uniqueInt = value; }

	}
	
	private float 	 _maxCameraHorizontalDisplacement = 50;
	public float MaxCameraHorizontalDisplacement
	{
		get { return _maxCameraHorizontalDisplacement; }
		set { _maxCameraHorizontalDisplacement = value; }
	}
	
	private float	 _maxCameraVerticalDisplacement   = 50;
	public float MaxCameraVerticalDisplacement
	{
		get { return _maxCameraVerticalDisplacement; }
		set { _maxCameraVerticalDisplacement = value; }

	}
	
	private float    _zoomInitialAugmentation = 0;
	public float ZoomInitialAugmentation
	{
		get { return _zoomInitialAugmentation; }
		set { _zoomInitialAugmentation = value; }
		}
	
	private float    _zoomTargetAugmentation = 0.1f;
	public float ZoomTargetAugmentation
	{
		get { return _zoomTargetAugmentation; }
		set { _zoomTargetAugmentation = value; }

	}
	
	/// <summary>
	/// Holds negative infinity in every axis until a caller sets it; only the non-additive path of
	/// Zoom reads ZoomTargetPos.
	/// </summary>
	private Vector3  _zoomInitialPos = new Vector3(float.NegativeInfinity,float.NegativeInfinity,float.NegativeInfinity);
	public Vector3 ZoomInitialPos
	{
		get { return _zoomInitialPos; }
		set { _zoomInitialPos = value; }
		
	}
	
	private Vector3  _zoomTargetPos = new Vector3(float.NegativeInfinity,float.NegativeInfinity,float.NegativeInfinity);
	public Vector3 ZoomTargetPos
	{
		get { return _zoomTargetPos; }
		set { _zoomTargetPos = value; }

	}
	
	private bool	 _isAdditive = false;
	public bool IsAdditive
	{
		get { return _isAdditive; }
		set { _isAdditive = value; }

	}
	
	/// <summary>
	/// Bounds on z applied by LateUpdate. They are static, so setting them affects every instance.
	/// </summary>
	private static float           _zMax = -2;
	private static float		   _zMin = -40;
	public static float ZMax
	{
		get { return _zMax; }
		set {  _zMax = value; }
		
	}
	
	public static float ZMin
	{
		get { return _zMin; }
		set { _zMin = value; }

	}
	
	private int	 _zoomLayer = 4;
	public int	ZoomLayer
	{
		get { return _zoomLayer; }
		set { _zoomLayer = value; }
		
	}
	
	private float	 _zoomTime = 1;
	public float ZoomTime
	{
		get { return _zoomTime; }
		set { _zoomTime = value; }
		}
	
	private bool   _ignoreBounds = false;
	public bool IgnoreBounds
	{
		get { return _ignoreBounds; }
		set { _ignoreBounds = value; }
		}

	private string _animationName = string.Empty; 
	public string AnimationName
	{
		get { return _animationName; }
		set { _animationName = value; }
	}
	
	/// <summary>
	/// Records the current position as the start of a non-additive move and takes the next clip
	/// name, for example Zoom4, so clips from overlapping zooms get different names.
	/// </summary>
	public void Initialize()
	{
		ZoomInitialPos = transform.position;
		AnimationName = string.Format("Zoom{0}",UniqueInt++);
	}

	void Start ()
	{
	
	}
	
	void LateUpdate ()
	{
		// Unless IgnoreBounds is set, a z past either bound is snapped back to that bound and
		// every animation on the component is stopped, which cuts off a zoom still running. With
		// the default bounds, z = -45 becomes -40.
		if(!IgnoreBounds)
		{
			if(transform.position.z < ZMin)
			{
				animation.Stop();
				transform.position = new Vector3(transform.position.x,transform.position.y,ZMin);
			}
			if(transform.position.z > ZMax)
			{
				animation.Stop();
				transform.position = new Vector3(transform.position.x,transform.position.y,ZMax);
			}
		}
	}

	public IEnumerator Zoom()
	{
		AnimationCurve curvex = null;
		AnimationCurve curvey = null;
		AnimationCurve curvez = null;
		AnimationClip clip = new AnimationClip();
			
		if(IsAdditive)
		{
			// The additive curve jumps to ZoomTargetAugmentation within 0.001 s and holds it until
			// ZoomTime, so the clip adds a near-instant z offset rather than a ramp; ZoomIn, for
			// example, adds +0.03.
			curvez = new AnimationCurve(new Keyframe(0,0), new Keyframe(0.001F,ZoomTargetAugmentation),new Keyframe(ZoomTime,ZoomTargetAugmentation));
		}
		else
		{
			// A non-additive zoom interpolates each axis in a straight line from the recorded
			// start to the target over ZoomTime.
			curvex = AnimationCurve.Linear(0,ZoomInitialPos.x,ZoomTime,ZoomTargetPos.x);
			curvey = AnimationCurve.Linear(0,ZoomInitialPos.y,ZoomTime,ZoomTargetPos.y);
			curvez = AnimationCurve.Linear(0,ZoomInitialPos.z,ZoomTime,ZoomTargetPos.z);
		}
		
		if(!IsAdditive)
		{
			clip.SetCurve(string.Empty,typeof(Transform),"localPosition.x",curvex);
			clip.SetCurve(string.Empty,typeof(Transform),"localPosition.y",curvey);
		}
		// Empty paths make the curves drive this object's own Transform.
		clip.SetCurve(string.Empty,typeof(Transform),"localPosition.z",curvez);
		
		
		animation.AddClip(clip,AnimationName);
		// Additive clips are added on top of other animation, while absolute ones use normal
		// blending. WrapMode.Once keeps the clip from looping.
		animation[AnimationName].blendMode = (IsAdditive) ? AnimationBlendMode.Additive : AnimationBlendMode.Blend;
		animation[AnimationName].wrapMode = WrapMode.Once;
		animation[AnimationName].layer = ZoomLayer;
		
		// Blend plays the additive clip without fading the others, whereas CrossFade fades out
		// other clips on the same layer.
		if(IsAdditive)
			animation.Blend(AnimationName);
		else
			animation.CrossFade(AnimationName);
		
		// After ZoomTime the clip is removed and the component destroys itself, so each zoom needs
		// a new instance, which ZoomIn and ZoomOut create.
		yield return new WaitForSeconds(ZoomTime);
		animation.RemoveClip(AnimationName);
		
		Destroy(this);
	}

	/// <summary>
	/// ZoomOut and ZoomIn differ only in sign: ZoomOut shifts local z by -0.03 and ZoomIn by +0.03
	/// on the main camera.
	/// </summary>
	public static void ZoomOut()
	{
		AdditiveZoomCameraScript script = Camera.mainCamera.gameObject.AddComponent<AdditiveZoomCameraScript>();
		script.Initialize();
		script.IsAdditive = true;
		script.ZoomTargetAugmentation = -0.03f;		
		script.StartCoroutine(script.Zoom());
	}
	
	public static void ZoomIn()
	{
		AdditiveZoomCameraScript script = Camera.mainCamera.gameObject.AddComponent<AdditiveZoomCameraScript>();
		script.Initialize();
		script.IsAdditive = true;
		script.ZoomTargetAugmentation = 0.03f;		
		script.StartCoroutine(script.Zoom());
	}
	
}
