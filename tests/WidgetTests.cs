/*
 * Drives game scenes through the test host's frames, clicks, keys and mouse moves, then asserts on
 * what the scripts leave behind: audio volumes, delete-mode misclicks, name box focus, credits
 * wrapping and dragging, and slider steps. Tests share PlayerPrefs and SoundManager's static
 * volumes, so J14 puts both volumes back to 0.75 at its end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WidgetTests : GameTest
{
	static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Each load is followed by one frame before the test reads the scene.
	/// </summary>
	static void Scene(string name)
	{
		Host.LoadScene(name);
		Host.Frame();
	}

	/// <summary>
	/// A unit counts as lit when its renderer is on. The lit count is the step plus one, so step 0
	/// still lights the first unit.
	/// </summary>
	static bool[] Lit(SliderGroupScript slider) { return slider._sliderUnits.Select(u => u.renderer.enabled).ToArray(); }

	[Fact]
	public void J14_StoredVolumesScaleEverySourceButTheMusicThatOutlivesScenes()
	{
		Scene("WBIntroductionScene");
		AudioSource music = Find("aaaAmbientMusic").audio;
		PlayerPrefs.SetInt("SoundVolume", 2);
		PlayerPrefs.SetInt("MusicVolume", 1);
		Scene("WBIntroductionScene");
		// Reloading leaves a single AmbiantMusicScript, so the music found before the reload is
		// the one still playing.
		Assert.Single(Object.FindObjectsOfType(typeof(AmbiantMusicScript)));
		GameObject bell = new GameObject("Bell");
		bell.AddComponent<AudioSource>().volume = 0.8f;
		AudioSource copy = ((GameObject)SoundManager.InstanciateAndSetVolume(bell)).audio;
		// Volume is the step times 0.25. Sound step 2 halves the bell's 0.8 to 0.4, on the bell
		// and on its copy, and music step 1 gives 0.25.
		Assert.Equal(new[] { 0.4f, 0.4f, 0.25f }, new[] { bell.audio.volume, copy.volume, music.volume });
		SoundManager.SoundVolume = 1;
		// The copy keeps its base volume, giving 0.8 times the new 1, and the music is untouched.
		Assert.Equal(new[] { 0.8f, 0.25f }, new[] { copy.volume, music.volume });
		Scene("WBCreateProfileScene");
		Assert.True(music && music.isPlaying);
		SoundManager.SoundVolume = SoundManager.MusicVolume = 0.75f;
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
		// A click at (7, 7, 0) in delete mode hits nothing, so the GUI plays its misclick clip and
		// gains no DeleteOnClick.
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
		// Keys typed before the box has focus are dropped, so no x shows up.
		Host.Keys("x");
		Host.Click(box);
		Assert.Equal("Focused", box.renderer.material.name);
		Host.Keys("Bobby\b");
		Assert.Equal("Bobb", name.Text);
		// Enter ends the typing, so zz is not taken and the normal material returns.
		Host.Keys("\nzz");
		Host.Frame();
		Assert.Equal("Bobb", name.Text);
		Assert.Equal(normal, box.renderer.material);
		// At most 16 characters; a release elsewhere ends the typing.
		Host.Click(box);
		Host.Keys("abcdefghijklmnop");
		// Bobb plus twelve letters reaches 16, and the last four keys are dropped.
		Assert.Equal("Bobbabcdefghijkl", name.Text);
		Host.Click(null);
		Host.Keys("\b");
		Assert.Equal("Bobbabcdefghijkl", name.Text);
		Assert.Equal(normal, box.renderer.material);
	}

	[Fact]
	public void CreditsTextWrapsAtSpacesInsideItsBoxAndKeepsALongFirstWord()
	{
		Scene("WBIntroductionScene");
		GameObject credits = Find("Credits");
		string text = "Made by a small team with the help of many friends who tested every level again and again";
		credits.GetComponent<TextAreaScript>().Text = text;
		Host.Frame();
		string[] lines = credits.GetComponent<TextMesh>().text.Split('\n');
		Assert.True(lines.Length > 2 && lines.All(l => l.Length <= 40));
		// Joining the lines with spaces gives the text back, so each break replaced a space.
		Assert.Equal(text, string.Join(" ", lines));
		// A first word wider than the box stays whole on its line.
		credits.GetComponent<TextAreaScript>().Text = new string('w', 50) + " end";
		Host.Frame();
		Assert.Equal(new string('w', 50) + "\nend", credits.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void J16_AVolumeSliderClickSetsTheVolumeAtOnceAndIsStoredAndZeroClears()
	{
		Scene("WBIntroductionScene");
		SliderGroupScript slider = Find("MusicSlider").GetComponent<SliderGroupScript>();
		// No step stored: SoundManager's 0.75, step 3.
		Assert.Equal(new[] { true, true, true, true, false }, Lit(slider));
		Host.Click(Find("MusicUnit2"));
		Assert.Equal(new[] { true, true, true, false, false }, Lit(slider));
		// The clicked unit's index becomes the step and is stored under MusicVolume, and the music
		// plays at 2 times 0.25.
		Assert.Equal(new[] { 2, 2 }, new[] { slider.Value, PlayerPrefs.GetInt("MusicVolume") });
		Assert.Equal(0.5f, Find("aaaAmbientMusic").audio.volume);
		// A click on a lit unit brings the slider down to it.
		Host.Click(Find("MusicUnit1"));
		Assert.Equal(new[] { true, true, false, false, false }, Lit(slider));
		Scene("WBIntroductionScene");
		slider = Find("MusicSlider").GetComponent<SliderGroupScript>();
		// The stored step 1 survives the reload.
		Assert.Equal(new[] { true, true, false, false, false }, Lit(slider));
		Host.Click(Find("MusicZero"));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicVolume"));
		Assert.Equal(new[] { true, false, false, false, false }, Lit(slider));
		Assert.Equal("Zero", Find("MusicZero").renderer.material.name);
		Host.Click(Find("MusicUnit3"));
		Assert.Equal(0.75f, SoundManager.MusicVolume);
		// Leaving zero clears the Zero material.
		Assert.NotEqual("Zero", Find("MusicZero").renderer.material?.name);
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
		// Held down, the credits stop scrolling. Heights are compared to one decimal place.
		Assert.Equal(y, credits.position.y, 1);
		// They follow the mouse: the pointer two units higher at their depth takes them there.
		Host.MoveMouse(credits.position + Vector3.up * 2);
		Host.Frame();
		Assert.Equal(y + 2, credits.position.y, 1);
		Host.Release(credits.gameObject);
		Host.Wait(1);
		// After release they go on from the dragged height, one unit higher a second later.
		Assert.Equal(y + 3, credits.position.y, 1);
		// A drag out of the scroll's range starts it again from the beginning.
		Host.Press(credits.gameObject);
		Host.MoveMouse(credits.position + Vector3.up * 20);
		Host.Frame();
		Assert.InRange(credits.position.y, -6, -5.9f);
	}
}
