using UnityEngine;

/// <summary>
/// This class is the part of the physics to animation design pattern
/// that is attached to a child. It will record the needed information
/// to transform a transform's immediate physics to an animation, it 
/// will save the needed pitch curve for musical programming and it will
/// save the situations when a volume/collision happens.
/// 
/// A child in this project is any object that has rigidbodies integrated
/// in its architecture, plus the following features:
/// - a MyPTAScript component
/// - a PlaySoundAlongSpeedScript component
/// A user can choose to have every single object with those components or just
/// part of them with those components. 
/// 
/// This class works closely to the MyPhysicsToAnimationTool. It will
/// send all calculations to the Physics to Animation tool in order to 
/// recreate the animation clips.
/// </summary>
public class MyPTAScript : MonoBehaviour
{
	/// <summary>
	/// The parent that holds the MyPhysicsToAnimationTool. This is the root
	/// parent of the animation. It is required that a MyPhysicsToAnimationTool
	/// is included into its architecture to lead all calculations.
	/// </summary>
	public Transform Parent;
      
    /// <summary>
	/// Vector3 class that holds X,Y,Z local positions
	/// for easy animation.
	/// The size of the vectorclass is established by MaximumNumberOfPoints
	/// </summary>
	public Vector3[] Positions;
	/// <summary>
	/// Vector3 class that holds X,Y,Z local rotations as Quaternions
	/// for easy animation.
	/// The size of the vectorclass is established by MaximumNumberOfPoints
	/// </summary>
	public Quaternion[] Rotations;
	/// <summary>
	/// Float class that holds Pitch information, is responsible of changing the pitch
	/// of an audiosource based on the speed/rpm of the physics. Works as an enhancement
	/// to the animations created.
	/// </summary>
	public float[] Pitches;
	/// <summary>
	/// Float class that holds Volume information, is responsible of changing the volume
	/// of an audiosource. Works as an enhancement
	/// to the animations created.
	/// </summary>
	public float[] Volumes;
	/// <summary>
	/// Events class that holds the events that happen in the physics state.
	/// </summary>
	public AnimationEvent[] Events;
	/// <summary>
	/// Float class that holds the times in which all datas were being recorded.
	/// </summary>
	public float[] Times;
	/// <summary>
	/// The frames per second in which the pta tool will record the physics
	/// </summary>
	public float FramesPerSecond;
	/// <summary>
	/// The maximum number of points to record from an object.
	/// </summary>
	public int MaximumNumberOfPoints;
	/// <summary>
	/// Whether or not the pitch of the audio sources is adapted to the speed
	/// of the simulation.
	/// </summary>
	public bool AdaptPitch {get; set;}
	/// <summary>
	/// Whether or not the user wants to adapt the volume to be reproduced by the audio
	/// sources.
	/// </summary>
	public bool AdaptVolume {get; set;}
	public float Speed {get; set;}
	/// <summary>
	/// The speed of the audio clip; the angular speed of the rigidbody is divided
	/// by it to get the pitch.
	/// </summary>
	public float audioClipSpeed = 0.6F;
	private bool NeverUpdate = true;
	/// <summary>
	/// Checks to check if animations are ready, already done or
	/// still work is being done.
	/// </summary>
	private bool AnimationsReady;
	private bool AnimationsDone;
	private float AnimationDuration = 5.0F;	
	/// <summary>
	/// Operational fields that work with sending data to the
	/// parent and recording values.
	/// </summary>
	private float NextTime;	
	private int CurrentVectorPosition;
	private float InitialTime;
    /// <summary>
	/// The string to link the hierarchical structure into the animation clips
	/// created.
	/// </summary>
	public string CurrentRoot;
	/// <summary>
	/// When set, the recorded pitch is 1.
	/// </summary>
	public bool StopPitchChanging {get; set;}
	/// <summary>
	/// When set, the recorded volume is 1.
	/// </summary>
	public bool StopVolumeChanging {get; set;}
	/// <summary>
	/// Whether or not the PTA tool will stop recording animations/aspects of physics.
	/// </summary>
	private bool _stopRecording;
	public bool StopRecording { get {return _stopRecording;} set {_stopRecording = value;} }
    //Use this for initialization
	void Awake()
	{
		//First check for certain flags like: the absolutely presence of audio clips
		AdaptPitch &= GetComponentInChildren<PlaySoundAlongSpeedScript>() != null;
		// Both flags stay true only if a PlaySoundAlongSpeedScript is on this object or a child.
		// Awake runs before Start, so Start sizes the Pitches and Volumes arrays from the reduced
		// flags.
		AdaptVolume &= GetComponentInChildren<PlaySoundAlongSpeedScript>() != null;
		InitialTime = Time.time;
		StopPitchChanging = false;
		StopVolumeChanging = false;
	}
	// Use this for initialization
	void Start () 
	{
		// The buffers are sized once from MaximumNumberOfPoints as it is when Start runs. Changing
		// it afterwards does not resize them.
		Positions = new Vector3[MaximumNumberOfPoints];
		Rotations = new Quaternion[MaximumNumberOfPoints];
		Times = new float[MaximumNumberOfPoints];
		
		if(this.AdaptPitch)
		{
			Pitches = new float[MaximumNumberOfPoints];
		}
		
		if(this.AdaptVolume)
		{
			Volumes = new float[MaximumNumberOfPoints];
		}
		
		// Create the hierarchy structure for animation clips
		if(this.transform.parent != null)
		{
                // The path is taken from the parent's CurrentRoot. It is therefore correct only if
                // the parent's Start has already set that value.
                if(this.transform.parent.gameObject.GetComponent<MyPhysicsToAnimationTool>() || this.transform.parent.gameObject.GetComponent<MyPTAScript>())
                {
                    string tmpName = string.Empty;
                    if(this.transform.parent.gameObject.GetComponent<MyPTAScript>())
                    {
                        tmpName = this.transform.parent.gameObject.GetComponent<MyPTAScript>().CurrentRoot;
                    }else if(this.transform.parent.gameObject.GetComponent<MyPhysicsToAnimationTool>())
                    {
                        tmpName = this.transform.parent.gameObject.GetComponent<MyPhysicsToAnimationTool>().CurrentRoot;
                    }
					if(tmpName == string.Empty)
					{
						// With an empty parent path, the object's own name is the path, with no
						// leading slash. For example, "Arm" under an empty root gives "Arm", and
						// under "Body" it gives "Body/Arm".
						this.CurrentRoot = tmpName + this.name;
					}else
					{
						this.CurrentRoot = tmpName + "/" + this.name;
					}
				}
					if(this.GetComponent<MyPTAScript>())
					{
						this.GetComponent<MyPTAScript>().CurrentRoot = this.CurrentRoot;
					}
		}
		
		// Sets the sampling interval. At 30 FramesPerSecond the next sample is due about 0.033 s
		// later. At 0 the interval is infinite and no further samples are taken.
		this.NextTime = Time.time + (1/FramesPerSecond);
		this.Positions[0] = this.transform.localPosition;
		this.Rotations[0] = this.transform.localRotation;		
		if(this.AdaptPitch)
		{
			this.Pitches[0] = this.StopPitchChanging ? 1F : this.CalculatePitch();
		}
		
		if(this.AdaptVolume)
		{
			this.Volumes[0] = this.StopVolumeChanging ? 1F : this.CalculateVolume();
		}
		
		this.Times[0] = 0F;
		// Slot 0 is filled here, so LateUpdate continues from slot 1.
		this.CurrentVectorPosition++;
	}
	// Update is called once per frame
	void Update () 
	{
		// The curves are built on the first Update after sampling ends. On the next frame only
		// this component is destroyed; the GameObject stays.
		if(this.AnimationsReady && !this.AnimationsDone)
		{
			this.MakeAnimations(gameObject);
		}else if(this.AnimationsDone)
		{	
			Destroy(this);
		}
	}
	/// <summary>
	/// Fill all the arrays until the max number of points has been
	/// recorded
	/// </summary>
	void LateUpdate()
	{		
        // Sampling happens in LateUpdate, after this frame's Update calls have moved things. A
        // sample is taken on the first frame past NextTime, so the real spacing is at least one
        // frame. Times keeps the actual elapsed time rather than the nominal one.
        if(!this.AnimationsReady && this.NextTime < Time.time)
        {
			this.NextTime = Time.time + (1/FramesPerSecond);
			
			this.Positions[CurrentVectorPosition] = this.transform.localPosition;
			this.Rotations[CurrentVectorPosition] = this.transform.localRotation;
			
			this.Times[CurrentVectorPosition] = Time.time - InitialTime;
			if(this.AdaptPitch)
			{
				this.Pitches[CurrentVectorPosition] = this.StopPitchChanging ? 1F : this.CalculatePitch();
			}
			
			if(this.AdaptVolume)
			{
				this.Volumes[CurrentVectorPosition] = this.StopVolumeChanging ? 1F : this.CalculateVolume();
			}
			
			// On the last sample the index is not advanced, so CurrentVectorPosition ends as the
			// index of the last filled slot. With MaximumNumberOfPoints = 100, slots 0..99 are
			// filled and it ends at 99.
			if(this.CurrentVectorPosition < this.MaximumNumberOfPoints-1 && !this.StopRecording)
			{
				this.CurrentVectorPosition++;
			}else
			{
				// AnimationsReady stops further sampling, so AddFinalAnimation is reached once per
				// component.
				this.Parent.GetComponent<MyPhysicsToAnimationTool>().AddFinalAnimation();
				this.AnimationsReady = true;
			}
		}
	}
	/// <summary>
	/// Calculate the animations based on the raw X, Y and Z positions of the transform, also
	/// calculate the pitch curves needed and volume if needed. This method builds the animation curves and
	/// sends them to the Physics to Animation parent.
	/// </summary>
	/// <param name="CurrentObject">
	/// This Game Object is the one used to check up the physics components of the one attached to that animation clip.
	/// </param>
	void MakeAnimations(GameObject CurrentObject)
	{
		AnimationClip tmpAnimationClip = new AnimationClip();
		tmpAnimationClip.name = CurrentObject.name;
		// The +1 is needed because CurrentVectorPosition is the last filled index, not a count.
		// With an end value of 99, each curve gets 100 keys.
		Keyframe[] tKF = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF0 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF1 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF2 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF3 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF4 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF5 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF6 = new Keyframe[CurrentVectorPosition+1];
		Keyframe[] tKF7 = new Keyframe[CurrentVectorPosition+1];
		for(int i = 0;i < CurrentVectorPosition+1; i++)
		{
			tKF[i] = new Keyframe(Times[i], Positions[i].x);
			tKF0[i] = new Keyframe(Times[i], Positions[i].y);
			tKF1[i] = new Keyframe(Times[i], Positions[i].z);
			tKF2[i] = new Keyframe(Times[i], Rotations[i].x);
			tKF3[i] = new Keyframe(Times[i], Rotations[i].y);
			tKF4[i] = new Keyframe(Times[i], Rotations[i].z);
			tKF5[i] = new Keyframe(Times[i], Rotations[i].w);
			if(this.AdaptPitch)
			{
				tKF6[i] = new Keyframe(Times[i], Pitches[i]);
			}
			
			if(this.AdaptVolume)
			{
				tKF7[i] = new Keyframe(Times[i], Volumes[i]);
			}
		}
		
		AnimationCurve tAC = new AnimationCurve(tKF);
		AnimationCurve tAC0 = new AnimationCurve(tKF0);
		AnimationCurve tAC1 = new AnimationCurve(tKF1);
		AnimationCurve tAC2 = new AnimationCurve(tKF2);
		AnimationCurve tAC3 = new AnimationCurve(tKF3);
		AnimationCurve tAC4 = new AnimationCurve(tKF4);
		AnimationCurve tAC5 = new AnimationCurve(tKF5);
		// The pitch and volume curves are built every time, but they are handed to the parent only
		// when their flag is set.
		AnimationCurve tAC6 = new AnimationCurve(tKF6);
		AnimationCurve tAC7 = new AnimationCurve(tKF7);
		
		// Only the interior keys are smoothed, with weight 0. The first key (index 0) and the last
		// key (index CurrentVectorPosition) keep their default tangents.
		for(int i = 1; i < CurrentVectorPosition; i ++)
		{
			tAC.SmoothTangents(i,0);
			tAC0.SmoothTangents(i,0);
			tAC1.SmoothTangents(i,0);
			tAC2.SmoothTangents(i,0);
			tAC3.SmoothTangents(i,0);
			tAC4.SmoothTangents(i,0);
			tAC5.SmoothTangents(i,0);
			if(this.AdaptPitch)
			{
				tAC6.SmoothTangents(i,0);
			}
			
			if(this.AdaptVolume)
			{
				tAC7.SmoothTangents(i,0);
			}
		}
        // The curves are keyed by CurrentRoot, the slash-separated name path from the tool's root,
        // so the clip can bind them to this object.
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localPosition.x", tAC);
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localPosition.y", tAC0);
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localPosition.z", tAC1);
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localRotation.x", tAC2);
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localRotation.y", tAC3);
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localRotation.z", tAC4);
        Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "localRotation.w", tAC5);
		if(this.AdaptPitch)
		{
            Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "m_Pitch", tAC6);
		}
		
		if(this.AdaptVolume)
		{
            Parent.GetComponent<MyPhysicsToAnimationTool>().AddAnimation(CurrentRoot, "m_Volume", tAC7);
		}
		
        // This counts objects whose curves have been handed over. It is incremented only after all
        // of this object's curves are added.
        Parent.GetComponent<MyPhysicsToAnimationTool>().CurrentNumberObjects++;
		this.AnimationsDone = true;
	}
	/// <summary>
	/// Calculate a virtual pitch on top of the speed of the rigidbody. This will change the
	/// pitches of the audio sources to an adaptive effective behavior.
	/// </summary>
	/// <returns>
	/// A float type of value always between 0.1 and 4 to be at between the boundaries of the
	/// audiosources.
	/// </returns>
	float CalculatePitch()
	{
		// Angular speed in rad/s divided by audioClipSpeed, then clamped. For example, 0.3 / 0.6 =
		// 0.5, and 3 / 0.6 = 5 is clamped to 4. A body at rest gives 0, which is clamped up to
		// 0.1.
		float speed = this.rigidbody.angularVelocity.magnitude/audioClipSpeed;
		return Mathf.Clamp(Mathf.Abs(speed), 0.1f, 4.0f);
	}
	/// <summary>
	/// Calculates the virtual volume.
	/// </summary>
	/// <returns>
	/// Always 1.
	/// </returns>
	float CalculateVolume()
	{
		return 1F;
	}
	/// <summary>
	/// Add a break sound volume change around the hierarchical structure of fracturing.
	/// </summary>
	/// <param name='script'>
	/// The Fracture Obj script. Everytime a fracture is too hard, changes the sound of the audio source as well.
	/// </param>
	public void AddBreakSoundEvent(BreakingScript script)
	{
		if(script != null)
		{
			AnimationEvent tmpAnimationEvent = new AnimationEvent();
			// Same timeline as Times (seconds since Awake), so the event lines up with the
			// recorded keys.
			tmpAnimationEvent.time = Time.time - InitialTime;
			tmpAnimationEvent.objectReferenceParameter = script;
			tmpAnimationEvent.functionName = "BreakSoundForSource";
			Parent.GetComponent<MyPhysicsToAnimationTool>().AddEvent(tmpAnimationEvent);
		}
		// After any break, later samples record a pitch of 1. This happens even when script is
		// null and no event is sent.
		this.StopPitchChanging = true;
	}
}
