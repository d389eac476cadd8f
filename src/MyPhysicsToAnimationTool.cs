using UnityEngine;

/// <summary>
/// Root of a recording: its MyPTAScript children hand it their curves and events, which go into
/// one clip, added to its Animation under its own name once every child has handed its curves over.
/// </summary>
[RequireComponent (typeof(Animation))]
public class MyPhysicsToAnimationTool : MonoBehaviour
{
	/// <summary>
	/// Empty, so the children's curve paths start at their own names.
	/// </summary>
	public string CurrentRoot = string.Empty;

	private AnimationClip _clip;
	private int _numberObjects;
	private int _currentNumberObjects;

	/// <summary>
	/// Children whose curves have been handed over; the last one completes the clip.
	/// </summary>
	public int CurrentNumberObjects
	{
		get { return _currentNumberObjects; }
		set
		{
			_currentNumberObjects = value;
			if(_currentNumberObjects == _numberObjects)
				animation.AddClip(_clip, name);
		}
	}

	void Awake()
	{
		_clip = new AnimationClip();
	}

	/// <summary>
	/// Pitch and volume curves ("m_Pitch", "m_Volume") bind to the AudioSource, the others to the
	/// Transform.
	/// </summary>
	public void AddAnimation(string path, string property, AnimationCurve curve)
	{
		_clip.SetCurve(path, property.StartsWith("m_") ? typeof(AudioSource) : typeof(Transform), property, curve);
	}

	public void AddEvent(AnimationEvent animationEvent)
	{
		_clip.AddEvent(animationEvent);
	}

	/// <summary>
	/// Called by each child when it stops sampling. At the first call no child has handed its
	/// curves over or removed itself yet, so all of them are counted.
	/// </summary>
	public void AddFinalAnimation()
	{
		if(_numberObjects == 0)
			_numberObjects = GetComponentsInChildren<MyPTAScript>().Length;
	}
}
