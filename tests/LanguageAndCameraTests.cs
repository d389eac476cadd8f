/*
 * Tests that run the intro, editor and play scenes through the Host's input, frame and wait calls
 * and read the result back from the scene. They cover three things: the language button's text and
 * where the choice is stored, the camera's wheel, drag and pinch limits and the play scene's
 * framing, and the intro's layout and resolution. Some tests change static limits, the resource
 * root or the resolution list, and they put these back in a finally block. Tests run one at a
 * time, so later tests see the defaults again.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageAndCameraTests : GameTest
{
	/// <summary>
	/// Read afresh on every use, so it follows the camera of whichever scene was loaded last.
	/// </summary>
	static Transform Cam { get { return Camera.main.transform; } }
	/// <summary>
	/// The text the language button shows right now, read again after each click.
	/// </summary>
	static string Language { get { return GameObject.Find("LanguageButton").GetComponent<TextMesh>().text; } }

	/// <summary>
	/// Moving the pointer and running one frame lets the camera script read the new position; the
	/// drag itself starts only after Host.Press.
	/// </summary>
	static void Drag(Vector3 to)
	{
		Host.MoveMouse(to);
		Host.Frame();
	}

	[Fact]
	public void J11_IntroShowsTheProfilesLanguageAndTheButtonCyclesAndSavesIt()
	{
		// Set before the scene loads, so the intro starts in French.
		Profile().LangSetting = "French";
		Host.LoadScene("WBIntroductionScene");
		Host.Frame();
		Assert.Equal(new[] { "Français", "Quitter", "Crédits : merci d'avoir joué !" }, Host.Texts());
		// One click steps French on to German.
		Host.Click(GameObject.Find("LanguageButton"));
		Assert.Equal("Deutsch", Language);
		Assert.Equal("German", WBProfileManager.Instance.ActiveProfile.LangSetting);
		// The new setting is written to slot 0's file at once, not only kept in memory.
		Assert.Contains("German", File.ReadAllText(Path.Combine(Save, "profile_0.xml")));
		// Seven more clicks go once round the seven languages and end on German again, so the list
		// wraps after its last entry.
		string[] seen = Enumerable.Range(0, 7).Select(i => { Host.Click(GameObject.Find("LanguageButton")); return Language; }).ToArray();
		Assert.Equal(new[] { "Nederlands", "Italiano", "Português", "Español", "English", "Français", "Deutsch" }, seen);
		// Texts other than the button's follow the new language too.
		Assert.Equal("Beenden", GameObject.Find("QuitButton").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void WithoutProfileTheChoiceGoesToPrefsAndAnUnsupportedSystemLanguageFallsBackToEnglish()
	{
		// Japanese is not in the language list, so the intro starts in English.
		Application.systemLanguage = SystemLanguage.Japanese;
		Host.LoadScene("WBIntroductionScene");
		Host.Frame();
		Assert.Equal("English", Language);
		Host.Click(GameObject.Find("LanguageButton"));
		Assert.Equal("Français", Language);
		// With no profile chosen, the choice is stored in PlayerPrefs under "Language", and a
		// fresh profile still starts in English.
		Assert.Equal("French", PlayerPrefs.GetString("Language"));
		Assert.Equal("English", new WBProfile().LangSetting);
	}

	[Fact]
	public void ALanguageWithATextTwiceOrAnEmptyCellLoadsAndTheButtonMovesOn()
	{
		// The root is kept and pointed at the temporary folder, so the scene reads the small table
		// written below; the finally block restores it.
		string root = Resources.Root;
		Resources.Root = Save;
		// A semicolon-separated table: a header row of ids, then one row per language. English
		// gives SHARE and TWEET the same text, and French leaves CREDITS empty.
		File.WriteAllText(Path.Combine(Save, "LocFile.txt"), "id;LANGUAGE;QUIT;CREDITS;SHARE;TWEET\r\nEnglish;English;Quit;Credits;Share;Share\r\nFrench;Français;Quitter;;Partager;Tweeter\r\n");
		try
		{
			// A French system language makes French the starting choice.
			Application.systemLanguage = SystemLanguage.French;
			Host.LoadScene("WBIntroductionScene");
			Host.Frame();
			// French misses an entry, so the screen keeps its ids; the button goes on to English.
			Assert.Equal(new[] { "LANGUAGE", "QUIT", "CREDITS" }, Host.Texts());
			Host.Click(GameObject.Find("LanguageButton"));
			Assert.Equal(new[] { "English", "Quit", "Credits" }, Host.Texts());
			// There is no profile, so the new choice goes to PlayerPrefs.
			Assert.Equal("English", PlayerPrefs.GetString("Language"));
			// A text translated by itself, as the tutorial's lines are, keeps an id that French leaves empty.
			Assert.Equal("CREDITS", LocalisationKit.Instance.Translate("id", "French", "CREDITS"));
		}
		finally { Resources.Root = root; }
	}

	[Fact]
	public void J13_EditorWheelZoomDragAndPinchStayInTheirLimits()
	{
		Profile();
		// The editor reads its own level key, separate from the play scene's.
		LoadSceneEditor.CurrentLevel = "1";
		Host.LoadScene("WBEditorScene");
		Host.Frame();
		// Kept so the pinch below can check the GUI state.
		GUIScript gui = (GUIScript)Object.FindObjectOfType(typeof(GUIScript));
		// The range is narrowed to half a unit so that forty wheel steps, each followed by 25
		// frames, reach either end. The finally block restores -2 and -40, which the pinch checks
		// rely on.
		AdditiveZoomCameraScript.ZMax = -19;
		AdditiveZoomCameraScript.ZMin = -19.5f;
		try
		{
			// Scrolling up brings the camera to the near limit, ZMax; scrolling down takes it to
			// ZMin.
			for (int i = 0; i < 40; i++) { Host.Scroll(1); Host.Frames(25); }
			Assert.Equal(-19, Cam.position.z);
			for (int i = 0; i < 40; i++) { Host.Scroll(-1); Host.Frames(25); }
			Assert.Equal(-19.5f, Cam.position.z);
		}
		finally { AdditiveZoomCameraScript.ZMax = -2; AdditiveZoomCameraScript.ZMin = -40; }
		// A drag on empty space moves the camera the other way, up to 22.
		Drag(Vector3.zero);
		// A press on no object is a press on empty space, which starts the camera drag from the
		// origin.
		Host.Press(null);
		Host.Frame();
		// The pointer moves by (-10, 5) and the camera moves by (10, -5), the opposite way.
		Drag(new Vector3(-10, 5, 0));
		Assert.Equal(10, Cam.position.x, 3);
		Assert.Equal(-5, Cam.position.y, 3);
		// A further drag to -100 would move x to 100, but x stops at 22.
		Drag(new Vector3(-100, 5, 0));
		Assert.Equal(22, Cam.position.x);
		Host.Release(null);
		// Releasing removes the drag component from the camera.
		Assert.Null(Cam.GetComponent<InvertedDragObjectScript>());
		// Two touches pinch along z between -40 and -2, and the release hands the state back.
		Host.Touch(new Vector2(0, 0), new Vector2(3000, 0));
		Assert.Equal(GUIScript.GUIState.PinchMode, gui.CurrentState);
		// Closing the fingers by 100 pixels moves the camera back to -22.5.
		Host.Touch(new Vector2(0, 0), new Vector2(2900, 0));
		Assert.Equal(-22.5f, Cam.position.z, 3);
		// Fingers almost together stop at the far limit, -40; fingers 6000 apart stop at the near
		// limit, -2.
		Host.Touch(new Vector2(0, 0), new Vector2(1, 0));
		Assert.Equal(-40, Cam.position.z);
		Host.Touch(new Vector2(0, 0), new Vector2(6000, 0));
		Assert.Equal(-2, Cam.position.z);
		// With no touches left, one frame ends the pinch.
		Host.Touch();
		Host.Frame();
		Assert.Equal(GUIScript.GUIState.None, gui.CurrentState);
		Assert.Null(Cam.GetComponent<PinchScript>());
	}

	[Fact]
	public void PlaySceneFramesAtStartZoomsOntoTheSelectionAndTheEndCubeZoomsBack()
	{
		Profile();
		Host.LoadScene("WBPlayScene");
		Host.Frame();
		GUIScriptPlay play = (GUIScriptPlay)Object.FindObjectOfType(typeof(GUIScriptPlay));
		// The camera is framing the level, so the GUI starts in pinch mode.
		Assert.Equal(GUIScriptPlay.GUIState.PinchMode, play.CurrentState);
		// Just over a second lets the framing finish.
		Host.Wait(1.1f);
		// The bar's right end, 2.5 from the centre, fits the 60° view at 4:3.
		float framed = Cam.position.z;
		// tan 30° is about 0.577, and 0.577 × 4/3 is about 0.770, so the 2.5 half-width needs
		// about 3.248 of depth. With the extra 0.5, z comes to about -3.748.
		Assert.Equal(-2.5f / (Mathf.Tan(Mathf.PI / 6) * 4 / 3) - 0.5f, framed, 3);
		Assert.Equal(GUIScriptPlay.GUIState.None, play.CurrentState);
		// Clicking the balloon moves the camera over it, to (1, 0) at z -2, within a second.
		Host.Click(GameObject.Find("Balloon(Clone)"));
		Host.Wait(1);
		Assert.Equal(new[] { 1f, 0, -2 }, new[] { Cam.position.x, Cam.position.y, (float)System.Math.Round(Cam.position.z, 3) });
		// Pressing End returns the camera to the framed view, closes the force panel and leaves
		// the GUI state at None.
		Host.Press(GameObject.Find("End"));
		Host.Wait(1);
		Assert.Equal(new[] { 0f, 0, framed }, new[] { Cam.position.x, Cam.position.y, Cam.position.z });
		Assert.Null(GameObject.Find("ForceObjectInterface(Clone)"));
		Assert.Equal(GUIScriptPlay.GUIState.None, play.CurrentState);
		// The custom seed holds the initial pivot alone: the camera comes as near as the zoom allows.
		LoadScenePlay.CurrentLevel = "custom_1";
		Host.LoadScene("WBPlayScene");
		Host.Wait(1.1f);
		// The nearest z the zoom allows is ZMax.
		Assert.Equal(AdditiveZoomCameraScript.ZMax, Cam.position.z);
	}

	[Fact]
	public void IntroShiftsTheQuitButtonOnA4To3ScreenAndTakesTheWidestResolution()
	{
		Host.LoadScene("WBIntroductionScene");
		Host.Frame();
		Transform quit = GameObject.Find("QuitButton").transform;
		// Its left edge, at -8.2, scaled by (9/16)·(4/3), keeps its offset to the pivot: -8.2 · 0.75 + 0.2.
		Assert.Equal(-5.95f, quit.position.x, 3);
		// The list is replaced by three sizes. The widest, 1920×1080, is chosen full screen even
		// though 1600×1200 is taller. The finally block restores the list and a windowed 1024×768.
		Resolution[] before = Screen.resolutions;
		Screen.resolutions = new[] { new Resolution { width = 1024, height = 768 }, new Resolution { width = 1920, height = 1080 }, new Resolution { width = 1600, height = 1200 } };
		try
		{
			Host.LoadScene("WBIntroductionScene");
			Host.Frame();
			Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
			Assert.True(Screen.fullScreen);
		}
		finally { Screen.resolutions = before; Screen.SetResolution(1024, 768, false); }
	}
}
