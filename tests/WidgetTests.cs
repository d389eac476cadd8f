using System.Linq;
using UnityEngine;
using Xunit;

public class WidgetTests : GameTest
{
	static GameObject Find(string name) { return GameObject.Find(name); }

	static void Scene(string name)
	{
		Host.LoadScene(name);
		Host.Frame();
	}

	static bool[] Lit(SliderGroupScript slider) { return slider._sliderUnits.Select(u => u.renderer.enabled).ToArray(); }

	[Fact]
	public void J14_StoredVolumesScaleEverySourceButTheMusicThatOutlivesScenes()
	{
		Scene("WBIntroductionScene");
		AudioSource music = Find("aaaAmbientMusic").audio;
		PlayerPrefs.SetInt("SoundVolume", 2);
		PlayerPrefs.SetInt("MusicVolume", 1);
		Scene("WBIntroductionScene");
		Assert.Single(Object.FindObjectsOfType(typeof(AmbiantMusicScript)));
		GameObject bell = new GameObject("Bell");
		bell.AddComponent<AudioSource>().volume = 0.8f;
		AudioSource copy = ((GameObject)SoundManager.InstanciateAndSetVolume(bell)).audio;
		Assert.Equal(new[] { 0.4f, 0.4f, 0.25f }, new[] { bell.audio.volume, copy.volume, music.volume });
		SoundManager.SoundVolume = 1;
		Assert.Equal(new[] { 0.8f, 0.25f }, new[] { copy.volume, music.volume });
		Scene("WBCreateProfileScene");
		Assert.True(music && music.isPlaying);
		SoundManager.SoundVolume = SoundManager.MusicVolume = 0.75f;
	}

	[Fact]
	public void OneShotSoundsPlayTheirClipThenGiveTheSourceBack()
	{
		AudioClip loop = new AudioClip(), pose = new AudioClip(), delete = new AudioClip(), crack = new AudioClip();
		GameObject piece = new GameObject("Piece");
		AudioSource source = piece.AddComponent<AudioSource>();
		source.clip = loop;
		source.loop = true;
		PoseObjectSoundScript sounds = piece.AddComponent<PoseObjectSoundScript>();
		sounds._poseSound = pose;
		sounds.PlayPoseClip();
		Assert.True(source.clip == pose && source.isPlaying && source.volume == SoundManager.SoundVolume);
		Host.Wait(1.1f);
		Assert.True(source.clip == loop && source.loop && piece.GetComponent<OneShotSoundPlayer>() == null);
		// A piece without a source gets one that does not play on its own.
		GameObject bare = new GameObject("Bare");
		bare.AddComponent<PoseObjectSoundScript>()._deleteSound = delete;
		bare.GetComponent<PoseObjectSoundScript>().PlayDeleteClip();
		Assert.True(bare.audio.clip == delete && !bare.audio.playOnAwake);
		BreakingScript breaking = bare.AddComponent<BreakingScript>();
		breaking._breakSound = crack;
		breaking.PlayBreakSound();
		Assert.Equal(crack, bare.audio.clip);
	}

	[Fact]
	public void PivotSoundPitchFollowsTheAngularSpeedWhilePlaying()
	{
		PlaySoundAlongSpeedScript sound = new GameObject("Pivot").AddComponent<PlaySoundAlongSpeedScript>();
		Rigidbody body = sound.gameObject.AddComponent<Rigidbody>();
		body.angularVelocity = new Vector3(0, 0, 0.3f);
		sound.Play();
		Host.Frame();
		Assert.True(sound.audio.isPlaying);
		Assert.Equal(0.5f, sound.audio.pitch, 3);
		body.angularVelocity = new Vector3(0, 0, 3);
		Host.Frame();
		Assert.Equal(4f, sound.audio.pitch);
		sound.Stop();
		body.angularVelocity = Vector3.zero;
		Host.Frame();
		Assert.False(sound.audio.isPlaying);
		Assert.Equal(4f, sound.audio.pitch);
	}

	[Fact]
	public void DeleteModePlaysTheMisclickClipOnEmptyGround()
	{
		Profile();
		Scene("WBChooseEditLevel");
		Host.ClickGUI("Change Level To : custom_1");
		Host.Frame();
		Host.ClickGUI("Delete");
		Host.MoveMouse(new Vector3(7, 7, 0));
		Host.Click(null);
		GameObject gui = Find("GUI");
		Assert.Equal(gui.GetComponent<DeletionSounds>().MisclickSound, gui.audio.clip);
		Assert.Null(gui.GetComponent<DeleteOnClick>());
	}

	[Fact]
	public void J15_AFocusedNameBoxTakesKeysUntilEnterOrAClickElsewhere()
	{
		Scene("WBCreateProfileScene");
		GameObject box = Find("NameBox");
		Material normal = box.renderer.material;
		TextBoxScript name = Find("NameText").GetComponent<TextBoxScript>();
		Host.Keys("x");
		Host.Click(box);
		Assert.Equal("Focused", box.renderer.material.name);
		Host.Keys("Bobby\b");
		Assert.Equal("Bobb", name.Text);
		Host.Keys("\nzz");
		Host.Frame();
		Assert.Equal("Bobb", name.Text);
		Assert.Equal(normal, box.renderer.material);
		// At most 16 characters; a release elsewhere ends the typing.
		Host.Click(box);
		Host.Keys("abcdefghijklmnop");
		Assert.Equal("Bobbabcdefghijkl", name.Text);
		Host.Click(null);
		Host.Keys("\b");
		Assert.Equal("Bobbabcdefghijkl", name.Text);
		Assert.Equal(normal, box.renderer.material);
	}

	[Fact]
	public void CreditsTextWrapsAtSpacesInsideItsBox()
	{
		Scene("WBIntroductionScene");
		GameObject credits = Find("Credits");
		string text = "Made by a small team with the help of many friends who tested every level again and again";
		credits.GetComponent<TextAreaScript>().Text = text;
		Host.Frame();
		string[] lines = credits.GetComponent<TextMesh>().text.Split('\n');
		Assert.True(lines.Length > 2 && lines.All(l => l.Length <= 40));
		Assert.Equal(text, string.Join(" ", lines));
	}

	[Fact]
	public void J16_AClickOnTheThirdUnitLightsThreeAndZeroClears()
	{
		Scene("WBIntroductionScene");
		SliderGroupScript slider = Find("VolumeSlider").GetComponent<SliderGroupScript>();
		Renderer zero = Find("ZeroButton").renderer;
		Material normal = zero.material;
		Host.Click(Find("Unit2"));
		Assert.Equal(2, slider.Value);
		Assert.Equal(new[] { true, true, true, false }, Lit(slider));
		// A click on a lit unit brings the slider down to it.
		Host.Click(Find("Unit1"));
		Assert.Equal(1, slider.Value);
		Assert.Equal(new[] { true, true, false, false }, Lit(slider));
		Host.Click(Find("ZeroButton"));
		Assert.Equal(0, slider.Value);
		Assert.Equal(new[] { true, false, false, false }, Lit(slider));
		Assert.Equal("Zero", zero.material.name);
		Host.Click(Find("Unit3"));
		Assert.Equal(normal, zero.material);
	}

	[Fact]
	public void J18_CreditsStopOnPressFollowTheDragAndResumeFromThere()
	{
		Scene("WBIntroductionScene");
		Transform credits = Find("Credits").transform;
		Host.Wait(3);
		float y = credits.position.y;
		Assert.InRange(y, -3.2f, -2.8f);
		Host.Press(credits.gameObject);
		Host.Frames(5);
		Assert.Equal(y, credits.position.y, 1);
		Input.mousePosition += Vector3.up * 2;
		Host.Frame();
		Assert.Equal(y + 2, credits.position.y, 1);
		Host.Release(credits.gameObject);
		Host.Wait(1);
		Assert.Equal(y + 3, credits.position.y, 1);
		// A drag out of the scroll's range starts it again from the beginning.
		Host.Press(credits.gameObject);
		Input.mousePosition += Vector3.up * 20;
		Host.Frame();
		Assert.InRange(credits.position.y, -6, -5.9f);
	}

	[Fact]
	public void J22_ARecorderWithTwoChildrenMakesOneClipOfBoth()
	{
		GameObject root = new GameObject("Recording");
		root.AddComponent<MyPhysicsToAnimationTool>();
		Transform[] parts = new[] { "Arm", "Weight" }.Select(n =>
		{
			GameObject part = new GameObject(n);
			part.transform.parent = root.transform;
			MyPTAScript recorder = part.AddComponent<MyPTAScript>();
			recorder.Parent = root.transform;
			recorder.FramesPerSecond = 10;
			recorder.MaximumNumberOfPoints = 5;
			return part.transform;
		}).ToArray();
		parts[1].localPosition = new Vector3(0, 2, 0);
		root.AddComponent<BreakingScript>();
		BreakingScript crack = parts[1].gameObject.AddComponent<BreakingScript>();
		crack._breakSound = new AudioClip();
		for (int i = 0; i < 20; i++)
		{
			parts[0].localPosition = new Vector3(i * 0.1f, 0, 0);
			if (i == 5) parts[0].GetComponent<MyPTAScript>().AddBreakSoundEvent(crack);
			Host.Frame();
		}
		AnimationClip clip = root.animation.GetClip("Recording");
		Assert.Empty(root.GetComponentsInChildren<MyPTAScript>());
		parts[0].localPosition = parts[1].localPosition = new Vector3(9, 9, 9);
		root.animation.Play("Recording");
		Assert.Equal(new[] { Vector3.zero, new Vector3(0, 2, 0) }, parts.Select(p => p.localPosition));
		Assert.Null(parts[1].audio);
		Host.Wait(clip.length);
		Assert.InRange(parts[0].localPosition.x, 0.5f, 1.9f);
		Assert.Equal(new Vector3(0, 2, 0), parts[1].localPosition);
		Assert.Equal(crack._breakSound, parts[1].audio.clip);
	}
}
