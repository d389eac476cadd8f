// The example host's scene builder: creates the objects that each scene of the game holds, with
// the fields a Unity scene would set (prefabs from Resources, blank materials and clips as art).
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// The level editor's debug tools (TestScript, IncreaseAllForces, click logging) are added.
	public static bool DebugTools;

	/// <summary>
	/// Every scene first gets a main camera, or keeps the existing one. An unknown scene name gets
	/// nothing more.
	/// </summary>
	public static void Build(string scene)
	{
		Camera("Main Camera");
		switch (scene)
		{
			case "WBSplashScene": Splash(); break;
			case "WBIntroductionScene": Introduction(); break;
			case "WBCreateProfileScene": CreateProfile(); break;
			case "WBProfileManagerScene": Obj("Profiles").AddComponent<ProfileManagerSceneScript>(); break;
			case "WBPlayOrEditScene": Obj("Menu").AddComponent<PlayOrEditSceneScript>(); break;
			case "WBChoosePlayLevel": ChoosePlayLevel(); break;
			case "WBChooseEditLevel": Obj("Levels").AddComponent<LoadSceneEditor>(); break;
			case "WBPlayScene": Play(); break;
			case "WBEditorScene": Editor(); break;
		}
	}

	// The host's first scene: a splash that changes to the intro after 5 s, or at once on a returning
	// player's tap, once a new version has wiped the saved data.
	static void Splash()
	{
		GameObject screen = Obj("Screen");
		Add<Renderer>(screen);
		Add<CheckVersionAndWipeDataScript>(screen, s => s._versionNumber = "1");
		AutoChangeLevelScript change = Add<AutoChangeLevelScript>(screen, s => s._nextScene = "WBIntroductionScene");
		// The click script is handed the same AutoChangeLevelScript instance, so the tap and the
		// timeout both lead to its _nextScene.
		Add<ClickAndChangeLevelScript>(screen, s => s._changeLevelScript = change);
	}

	static void Introduction()
	{
		// The object named "Main Camera" exists here because Build made or kept it before calling
		// Introduction.
		Add<DetectAndSetMaxResolutionScript>(GameObject.Find("Main Camera"));
		GameObject screen = Obj("Screen");
		Add<Renderer>(screen);
		GameObject intro = Obj("Intro");
		Add<IntroductionSceneScript>(intro, s => { s._splashList = new[] { Mat("Splash1"), Mat("Splash2") }.ToList(); s._wellBalancedSplash = Mat("Title"); s._screenSupport = screen; });
		Add<SoundManager>(intro);
		// A second music object is never made while a search finds one with this name.
		if (GameObject.Find("aaaAmbientMusic") == null)
		{
			GameObject music = Obj("aaaAmbientMusic");
			Add<AudioSource>(music, a => a.loop = true);
			Add<AmbiantMusicScript>(music);
		}
		// Each scene that has music gives ChangePhasisMusicScript the same count of six clips.
		Add<ChangePhasisMusicScript>(Obj("Music"), s => s._ambiantMusics = Clips(6));
		Transform root = Obj("ROOT").transform;
		Add<TranslateOnLoad>(root.gameObject);
		Add<ClickAndChangeLanguage>(Text("LanguageButton", root, "LANGUAGE", -6, -3));
		GameObject quit = Text("QuitButton", root, "QUIT", -8, 4);
		Add<ClickAndReallyQuitScript>(quit);
		Add<AdaptObjectsPosAlongRatioScript>(quit);
		GameObject credits = Text("Credits", root, "CREDITS", 6, -6);
		// The credits get a collider 4 units wide and 8 high, which is the surface that takes the
		// drag.
		Add<BoxCollider>(credits, b => b.size = new Vector3(4, 8, 1));
		Add<TextAreaScript>(credits);
		// Dragged by the world units of a pixel at their depth, 20 in front of the camera's 60° view.
		Add<DraggableCreditsScript>(credits, s => { s._beginPosition = new Vector3(6, -6, 0); s._endPosition = new Vector3(6, 6, 0); s._speed = new Vector3(1, 1, 1); s._dragSpeed = 2 * 20 * Mathf.Tan(Mathf.PI / 6) / Screen.height; });
		VolumeSlider("Music", -4);
		VolumeSlider("Sound", -5);
	}

	// A volume slider of five units (steps 0 to 4), unlit until the slider lights them, and its zero button.
	static void VolumeSlider(string volume, float y)
	{
		// For Music at y = -4, the slider sits at x = -4 and its zero button at x = -6. The units
		// sit at x = -5 to -1, all as children of the slider.
		GameObject slider = Obj(volume + "Slider", null, -4, y);
		GameObject zero = Obj(volume + "Zero", slider.transform, -6, y);
		Add<Renderer>(zero);
		Add<ClickablePlaneScript>(zero);
		// The array is in index order, so _sliderUnits[i] is the unit at x = i - 5.
		Add<SliderGroupScript>(slider, s => s._sliderUnits = Enumerable.Range(0, 5).Select(i =>
		{
			GameObject unit = Obj(volume + "Unit" + i, slider.transform, i - 5, y);
			Add<Renderer>(unit, r => r.enabled = false);
			return Add<ToggleablePlaneScript>(unit);
		}).ToArray());
		// The keys come out as "MusicVolume" and "SoundVolume".
		Add<VolumeSliderScript>(slider, s => s._volumeKey = volume + "Volume");
		Add<ZeroButtonToSetSlider>(slider);
		// These two fields are set by name through Set, which looks up public and non-public
		// instance fields. A name that is not found makes GetField return null, and SetValue then
		// throws.
		Set(slider.GetComponent<ZeroButtonToSetSlider>(), "gobjToZero", zero);
		Set(slider.GetComponent<ZeroButtonToSetSlider>(), "matToZero", Mat("Zero"));
	}

	static void CreateProfile()
	{
		Obj("CreateProfile").AddComponent<CreateProfileScript>();
		GameObject box = Obj("NameBox");
		Add<Renderer>(box, r => r.material = Mat("Box"));
		// The name box is stretched to 6 units wide, with the text as its child.
		box.transform.localScale = new Vector3(6, 1, 1);
		// The FocusableScript is read back after the container is added. Its focused material is
		// set, and the same instance is handed to the child text box.
		FocusableScript focus = Add<TextBoxContainerScript>(box).GetComponent<FocusableScript>();
		focus._focusedMaterial = Mat("Focused");
		Add<TextBoxScript>(Obj("NameText", box.transform), s => { s._textBoxFocus = focus; s._maxChars = 16; s._maxVisibleChars = 16; }).gameObject.AddComponent<Renderer>();
	}

	static void ChoosePlayLevel()
	{
		Obj("Levels").AddComponent<LoadScenePlay>();
		for (int i = 1; i <= 60; i++)
		{
			// The lambda runs inside Add before the loop moves on, so each Level and Lock pair
			// receives its own i, from 1 to 60.
			Add<DestroyIfLevelLockedScript>(Obj("Level" + i), s => s._levelID = i);
			Add<DestroyIfLevelUnlockedScript>(Obj("Lock" + i), s => s._levelID = i);
		}
		Add<GenerateEditLevelIconsScript>(Obj("CustomLevels"), s => { s._editIcon = Prefab("Icons/EditLevelIcon"); s._alternateIcon = Prefab("Icons/EmptyLevelIcon"); });
		Add<ChangePhasisMusicScript>(Obj("Music"), s => s._ambiantMusics = Clips(6));
	}

	static void Play()
	{
		GameObject gui = Obj("GUI");
		GUIScriptPlay play = Add<GUIScriptPlay>(gui, s =>
		{
			// The piece prefabs are filled in first, then the two interface panels.
			Prefabs(s);
			s.ForceObjectInterface = Prefab("Interface/ForceObjectInterface");
			s.WinLoosePrompt = Prefab("Interface/WinLoosePrompt");
		});
		Add<LoadAppropriateLevel>(gui);
		// Frames the level once LoadAppropriateLevel has built it.
		Add<OptimalCameraPositionScript>(gui);
		Add<DeletionSounds>(gui, s => { s._destroySound = new AudioClip(); s._misclickSound = new AudioClip(); });
		// The background sits at z = 10, 30 units in front of the camera at z = -20.
		GameObject background = Obj("Background", null, 0, 0, 10);
		// This gives five materials, Phase1 to Phase5, indexed 0 to 4.
		Add<ChangePhasisBackgroundScript>(background, s => s._backgroundMaterials = Enumerable.Range(1, 5).Select(i => Mat("Phase" + i)).ToArray());
		Add<StayVisibleScript>(background);
		Add<ChangePhasisMusicScript>(Obj("Music"), s => s._ambiantMusics = Clips(6));
		Transform root = Obj("ROOT").transform;
		Add<TranslateOnLoad>(root.gameObject);
		Add<ClickAndOpenFacebookScript>(Text("ShareButton", root, "SHARE", 8, 5), s => { s._appId = "0"; s._link = "https://example.com/balance"; s._name = "Balance"; s._caption = "Level <LVL>: <NB> stars"; s._description = "Balanced!"; s._redirectUri = s._link; });
		Add<ClickAndUpdateTweeterScript>(Text("TweetButton", root, "TWEET", 8, 4), s => s._statusText = "I balanced level <LVL> with <NB> stars");
		Add<ClickAndFollowTweeterScript>(Text("FollowButton", root, "FOLLOW", 8, 3), s => s._screenName = "balancegame");
		// The level number starts empty, and ShowLvlIDScript writes into the TextMesh on its own
		// object.
		TextMesh number = Text("LevelNumber", root, "", -8, 5).GetComponent<TextMesh>();
		Add<ShowLvlIDScript>(number.gameObject, s => s._lvlIDText = number);
		// The tutorial: its text zone and script wait inactive until the starter's delay is over.
		GameObject zone = Obj("TutorialTextZone", null, 0, -5);
		ClickablePlaneScript next = Add<ClickablePlaneScript>(Obj("NextText", zone.transform, 3, -6));
		ClickablePlaneScript previous = Add<ClickablePlaneScript>(Obj("PreviousText", zone.transform, -3, -6));
		TutorialTextZoneScript text = Add<TutorialTextZoneScript>(zone, s =>
		{
			// This gives two tutorial lines, Line1 and Line2, each a child of the zone and limited
			// to 40 characters.
			s._lines = new[] { "Line1", "Line2" }.Select(n => Add<TutorialLineScript>(Obj(n, zone.transform), l => l._maxCharCount = 40)).ToArray();
			s._nextTextButton = next;
			s._previousTextButton = previous;
		});
		Add<ClickablePlaneScript>(Obj("NextStepButton", null, 5, -6));
		GameObject tutorialObject = Obj("Tutorial");
		TutorialScript tutorial = Add<TutorialScript>(tutorialObject, s =>
		{
			s._hightlightedZonePrefab = Prefab("Tutorial/HighlightedZone");
			s._hightlightedInfoZonePrefab = Prefab("Tutorial/HighlightedInfoZone");
			s._textZonePrefab = zone;
			s._textZone = text;
		});
		Add<CheckValidityAndChangeTutorialStepScript>(tutorialObject, s => { s._checkValidityFrequency = 1; s._tutorial = tutorial; s._playScript = play; });
		tutorialObject.SetActiveRecursively(false);
		zone.SetActiveRecursively(false);
		Add<StartTutorialWithDelayScript>(Obj("TutorialStarter"), s =>
		{
			s._tutorialScript = tutorial;
			s._delay = 1;
			s._tutorialLvl = "1";
			// Resources.Load returns null when no asset is at the path, and the cast keeps it
			// null.
			s._tutorialData = (TextAsset)Resources.Load("Tutorials/tutorial_1", typeof(TextAsset));
		});
		// Decorations. A recorder makes one clip of the cloud's turns and its puff's.
		GameObject recorder = Obj("CloudRecorder", null, -6, 6, 5);
		Add<MyPhysicsToAnimationTool>(recorder);
		GameObject cloud = Obj("Cloud", recorder.transform, -6, 6, 5);
		Add<RandomRotationScript>(cloud, s => s._timeBetweenRotation = 1);
		GameObject puff = Obj("Puff", cloud.transform, -6, 6, 5);
		foreach (GameObject part in new[] { cloud, puff })
			Add<MyPTAScript>(part, s => { s.Parent = recorder.transform; s.FramesPerSecond = 10; s.MaximumNumberOfPoints = 30; });
		// The sparkles turn with the cloud, their grandparent.
		GameObject sparkles = Obj("Sparkles", puff.transform, -6, 6, 5);
		Add<AdaptParticlesStartRotationScript>(sparkles);
		Add<AdjustParticleSizeAlongScaleScript>(sparkles);
		GameObject flag = Obj("Flag", null, 0, 6, 5);
		Add<Renderer>(flag);
		Animation waving = Add<Animation>(flag);
		// The clip is added under the name "OnEnable" and then set to loop through that name.
		waving.AddClip(new AnimationClip { name = "OnEnable" }, "OnEnable");
		waving["OnEnable"].wrapMode = WrapMode.Loop;
		Add<PlayOnEnableOnEnableScript>(flag);
	}

	static void Editor()
	{
		GameObject gui = Obj("GUI");
		Add<GUIScript>(gui, Prefabs);
		Add<LoadAppropriateLevel>(gui);
		Add<DeletionSounds>(gui, s => { s._destroySound = new AudioClip(); s._misclickSound = new AudioClip(); });
		// Debug tools of the level editor, on request only: the panel works on profile slot 1.
		if (!DebugTools) return;
		GameObject debug = Obj("Debug");
		Add<TestScript>(debug);
		Add<IncreaseAllForces>(debug);
		Add<ClickableHandlersScript>(Obj("DebugPlane", null, 9, -6));
	}

	// The pieces that the editor and the play screen create, as their scenes set them.
	static void Prefabs(MonoBehaviour screen)
	{
		// The names match the public piece fields of GUIScriptPlay. Set works by reflection on
		// whatever type is passed, so Editor fills GUIScript through the same method.
		foreach (string name in new[] { "SoftRigidPivot", "LocalPivot", "GlobalPivot" })
			Set(screen, name, Prefab("Joints/" + name));
		for (int i = 2; i <= 5; i++)
		{
			Set(screen, "HorizontalBar" + i, Prefab("Bars/HorizontalBars/HorizontalBar" + i));
			Set(screen, "VerticalBar" + i, Prefab("Bars/VerticalBars/VerticalBar" + i));
			// The pulley prefabs are numbered one lower: Pulley2 gets Pulleys/Pulley1, and Pulley5
			// gets Pulleys/Pulley4.
			Set(screen, "Pulley" + i, Prefab("Pulleys/Pulley" + (i - 1)));
		}
		foreach (string name in new[] { "Pan", "Fan", "Rocket", "Balloon" })
			Set(screen, name, Prefab("ForceObjects/" + name));
	}

	static void Camera(string name)
	{
		// A camera left from an earlier build under this name is kept, and no second one is added.
		if (GameObject.Find(name) != null) return;
		// At z = -20, objects on the z = 0 plane are 20 units away, the depth used for the
		// credits' drag speed.
		Add<Camera>(Obj(name, null, 0, 0, -20));
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x, y and z are world coordinates even for
		// children.
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Text(string name, Transform parent, string text, float x, float y)
	{
		GameObject g = Obj(name, parent, x, y);
		Add<TextMesh>(g, t => t.text = text);
		Add<Renderer>(g);
		Add<ClickablePlaneScript>(g);
		return g;
	}

	static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		// An existing component of type T is reused, so a second Add for the same type only runs
		// set again.
		T c = g.GetComponent<T>() ?? g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// The result is null when nothing is found at the path.
	/// </summary>
	static GameObject Prefab(string path) { return (GameObject)Resources.Load(path, typeof(GameObject)); }
	/// <summary>
	/// Each call makes a new blank material carrying only its name.
	/// </summary>
	static Material Mat(string name) { return new Material { name = name }; }
	static AudioClip[] Clips(int count) { return Enumerable.Range(0, count).Select(i => new AudioClip()).ToArray(); }
}
