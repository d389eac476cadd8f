/*
 * Tests that play and edit levels in the play scene. Pieces are dragged from a menu onto grid
 * points, and Play judges whether the structure balances. The tests then check what reaches the
 * profile and level files, whether a custom level is saved and reloaded, which sounds and broken
 * joints appear, and how the tutorial steps forward. Drop is the shared placement path, and
 * Levels() reads results from disk by clearing the profile manager's singleton.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	// Drags the piece of the menu named so onto the grid point.
	internal static GameObject Drop(string name, float x, float y, string menu = "Objects")
	{
		// Opening the menu and clicking the piece creates a held piece that follows the mouse.
		// Single fails unless exactly one piece is held.
		Host.ClickGUI(menu);
		Host.ClickGUI(name);
		GameObject held = Object.FindSceneObjectsOfType(typeof(FollowMouseSnapOnGrid)).Cast<FollowMouseSnapOnGrid>().Single().gameObject;
		// Each of press, move and release is followed by a frame, so the snapping script sees the
		// grid point before the release.
		Host.Press(null);
		Host.MoveMouse(new Vector3(x, y, 0));
		Host.Frame();
		Host.Release(null);
		Host.Frame();
		// The object is returned even if the drop failed and it was destroyed; J6 checks this.
		return held;
	}

	/// <summary>
	/// Deserialises a level file written as XML into its data root.
	/// </summary>
	internal static WBDataRoot Read(string file) { return (WBDataRoot)new System.Xml.Serialization.XmlSerializer(typeof(WBDataRoot)).Deserialize(new StringReader(File.ReadAllText(file))); }

	// The current level, level 1 unless set, in the play scene, once the camera has framed it.
	static void PlayLevel1()
	{
		Profile();
		Host.LoadScene("WBPlayScene");
		// Two seconds covers the camera's framing at the start of the scene, which takes just over
		// a second.
		Host.Wait(2);
	}

	// The first custom level in the play scene, in edit mode.
	static void PlayCustomLevel()
	{
		// PlayLevel1 loads whatever level key is set, so this key makes it load custom level 1.
		LoadScenePlay.CurrentLevel = "custom_1";
		PlayLevel1();
	}

	// The first profile's level statuses as read back from its file.
	static WBLevelStatus[] Levels()
	{
		// Clearing the singleton makes the manager read the files again. Slot 0 is read from the
		// list of profiles, not from ActiveProfile.
		typeof(WBProfileManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		return WBProfileManager.Instance.ListOfProfiles[0].OriginalLevelsStatus;
	}

	static WBForceObjectScript[] ForceObjects { get { return Object.FindSceneObjectsOfType(typeof(WBForceObjectScript)).Cast<WBForceObjectScript>().ToArray(); } }

	[Fact]
	public void J6_LevelLoadsAndAPanDroppedOnAFreePivotIsAttached()
	{
		PlayLevel1();
		// Loading level 1 writes both its level file and a temporary copy into the save folder.
		Assert.True(File.Exists(Path.Combine(Save, "lvl_1.xml")) && File.Exists(Path.Combine(Save, "lvl_temporary.xml")));
		// Level 1 starts with a single force object.
		Assert.Single(ForceObjects);
		GameObject pan = Drop("Pan", 2, 0);
		// The pan's data is now in the attached list of the anchor at x 2, and the pan no longer
		// follows the mouse.
		Assert.Contains(pan.GetComponent<WBForceObjectScript>().Data, Object.FindSceneObjectsOfType(typeof(WBAnchorScript)).Cast<WBAnchorScript>().Single(a => a.Data.X == 2).Data.AttachedObjects);
		Assert.Null(pan.GetComponent<FollowMouseSnapOnGrid>());
		Assert.Contains("[Objects]", Host.Drawn);
		// No pivot sits at (5, 5), so the piece is gone one frame later and the count stays at
		// two.
		GameObject lost = Drop("Pan", 5, 5);
		Host.Frame();
		Assert.True(lost == null);
		Assert.Equal(2, ForceObjects.Length);
		// Selected, the pan's panel steps its value from anywhere on a cube.
		Host.MoveMouse(new Vector3(2, 0, 0));
		// A click on the pan selects it; the one-second wait lets the camera move in.
		Host.Click(null);
		Host.Wait(1);
		// A point on one of the panel's cubes; clicking it sets the pan's force to 1.
		Host.MoveMouse(new Vector3(1.3f, -0.7f, -1));
		Host.Click(null);
		Assert.Equal(1, pan.GetComponent<WBForceObjectScript>().Data.ForceValue);
	}

	[Fact]
	public void J7_ABalancedStructureWinsAndUnlocksTheNextLevel()
	{
		PlayLevel1();
		Drop("Pan", 2, 0);
		// The pan at x 2 balances level 1. The file shows level 1 achieved and level 2 open, while
		// level 3 stays shut.
		Assert.True(Host.ClickGUI("Play"));
		Host.Frame();
		Assert.Contains("[Next Level]", Host.Drawn);
		WBLevelStatus[] levels = Levels();
		Assert.True(levels[0].Achieved && levels[1].Unlocked);
		Assert.False(levels[2].Unlocked);
		// Next Level moves the key on to "2" and writes that level's file.
		Host.ClickGUI("Next Level");
		Host.Frame();
		Assert.Equal("2", LoadScenePlay.CurrentLevel);
		Assert.True(File.Exists(Path.Combine(Save, "lvl_2.xml")));
	}

	[Fact]
	public void J7_AnUnbalancedStructureCountsATryAndRetryRestoresTheLevel()
	{
		PlayLevel1();
		Drop("Pan", 2, 0);
		Host.ClickGUI("Play");
		// The first Play, with the pan, wins; the retry below removes the pan.
		Host.Wait(0.1f);
		// Retry brings back the level as loaded, without the pan: it no longer balances.
		Assert.True(Host.ClickGUI("Retry"));
		Host.Frames(2);
		// Without the pan, the second Play loses and counts one try.
		Assert.True(Host.ClickGUI("Play"));
		Host.Frame();
		Assert.DoesNotContain("[Next Level]", Host.Drawn);
		Assert.Equal(1, Levels()[0].NumberOfTries);
		// The earlier win stays.
		Assert.True(Levels()[0].Achieved);
		// A second retry leaves the level's single force object and the objects menu.
		Assert.True(Host.ClickGUI("Retry"));
		Host.Frames(2);
		Assert.Single(ForceObjects);
		Assert.Contains("[Objects]", Host.Drawn);
	}

	[Fact]
	public void J7_ALossBreaksTheJointsAboveAForceAndNotAPivotHoldingNone()
	{
		PlayCustomLevel();
		Drop("HorizontalBar5", -2, 0, "HorizontalBars");
		// A bar and a pivot under each local pivot; a balloon, which nothing balances, under the right one only.
		GameObject loaded = Drop("LocalPivot", 2, 0, "Anchors");
		GameObject empty = Drop("LocalPivot", -2, 0, "Anchors");
		foreach (int x in new[] { 2, -2 })
		{
			Drop("VerticalBar3", x, 0, "VerticalBars");
			Drop("FixedPivot", x, -2, "Anchors");
		}
		Drop("Balloon", 2, -2);
		Host.ClickGUI("Play");
		// Eight seconds is enough for the joints over the balloon to break.
		Host.Wait(8);
		// The loaded pivot is left with one of its two joints, and the empty pivot keeps both.
		Assert.Single(loaded.GetComponents<ConfigurableJoint>());
		Assert.Equal(2, empty.GetComponents<ConfigurableJoint>().Length);
	}

	[Fact]
	public void J8_ACustomLevelBuiltInEditModeIsSavedAndReadBack()
	{
		PlayCustomLevel();
		Drop("HorizontalBar5", -2, 0, "HorizontalBars");
		Drop("FixedPivot", 1, 0, "Anchors");
		Drop("FixedPivot", 2, 0, "Anchors");
		Drop("Balloon", 1, 0);
		Drop("Pan", 2, 0);
		// The saved file carries the level's least and greatest totals, 9 and 75 here, together
		// with the pieces.
		Assert.True(Host.ClickGUI("Save Current Level"));
		WBDataRoot saved = Read(Path.Combine(Save, "profileDirectory_0", "lvl_custom_1.xml"));
		Assert.Equal(new[] { 9, 75 }, new[] { saved.ZMin, saved.ZMax });
		// Reloading with the same key reads the two force objects back.
		Host.LoadScene("WBPlayScene");
		Host.Frame();
		Assert.Equal(2, ForceObjects.Length);
	}

	[Fact]
	public void J14_PlacedPiecesSoundTheirPosePivotsTheirMovementAndABrokenPivotItsCrack()
	{
		PlayCustomLevel();
		GameObject bar = Drop("HorizontalBar5", -2, 0, "HorizontalBars");
		// A dropped piece plays its Pose clip at once.
		Assert.True(bar.audio.clip.name == "Pose" && bar.audio.isPlaying);
		// A balloon alone on a bar that hangs from a local pivot: nothing balances it.
		GameObject pivot = Drop("LocalPivot", 2, 0, "Anchors");
		Drop("VerticalBar3", 2, 0, "VerticalBars");
		Drop("FixedPivot", 2, -2, "Anchors");
		Drop("Balloon", 2, -2);
		Host.ClickGUI("Play");
		// On Play, both the initial global pivot and the local pivot start a sound.
		AudioSource initial = ((Component)Object.FindObjectOfType(typeof(WBInitialGlobalPivotScript))).audio;
		Assert.True(initial.isPlaying && pivot.audio.isPlaying);
		// Some seconds later the structure breaks apart, from the local pivot's joint to the bar.
		for (int i = 0; i < 200 && pivot.GetComponents<ConfigurableJoint>().Length == 2; i++) Host.Frame();
		Assert.Equal("Break", pivot.audio.clip.name);
	}

	[Fact]
	public void J12_AFirstStepReadAtOnceWiresItsButtonAndShowsAHiddenObject()
	{
		Profile();
		Host.LoadScene("WBPlayScene");
		// Found before any frame has run, so its data can be replaced before the delayed start
		// reads it.
		StartTutorialWithDelayScript starter = GameObject.Find("TutorialStarter").GetComponent<StartTutorialWithDelayScript>();
		// The three text ids at the start become one, so the first step has a single page of text.
		string xml = System.Text.RegularExpressions.Regex.Replace(starter._tutorialData.text, @"TUTO_WELCOME\s+TUTO_GOAL\s+TUTO_NEXT", "TUTO_WELCOME");
		// FollowButton is put into the step's activated objects and hidden at once, so it
		// reappears only if the step shows it.
		starter._tutorialData = new TextAsset { text = xml.Replace("<DesactivatedObjects>", "<ActivatedObjects><string>FollowButton</string></ActivatedObjects><DesactivatedObjects>") };
		GameObject.Find("FollowButton").SetActiveRecursively(false);
		// 1.5 seconds passes the tutorial's start delay.
		Host.Wait(1.5f);
		Assert.NotNull(GameObject.Find("FollowButton"));
		Assert.True(Enabled("NextStepButton"));
		Assert.Single(GameObject.Find("Tutorial").GetComponent<TutorialScript>().CreatedHighlightedZones);
		// No error was logged along the way.
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
	}

	/// <summary>
	/// Whether the named button's clickable script is enabled; the object has to be active for Find
	/// to reach it.
	/// </summary>
	static bool Enabled(string name) { return GameObject.Find(name).GetComponent<ClickablePlaneScript>().enabled; }

	[Fact]
	public void J12_TheTutorialPagesItsTextAndAValidStructureSkipsAStep()
	{
		Profile();
		Host.LoadScene("WBPlayScene");
		Host.Wait(0.5f);
		// Half a second is too early: the tutorial appears between 0.5 and 1.5 seconds.
		Assert.Null(GameObject.Find("Tutorial"));
		Host.Wait(1);
		TutorialScript tutorial = GameObject.Find("Tutorial").GetComponent<TutorialScript>();
		Assert.Equal(1, tutorial.CurrentTutorialStep.ID);
		// During step 1, the level number is hidden and the three buttons do not take clicks.
		Assert.Null(GameObject.Find("LevelNumber"));
		Assert.False(Enabled("ShareButton") || Enabled("FollowButton") || Enabled("NextStepButton"));
		string first = GameObject.Find("Line1").GetComponent<TextMesh>().text;
		Assert.Null(GameObject.Find("PreviousText"));
		// Paging to the last text enables the next-step button and adds one highlighted zone.
		Host.Click(GameObject.Find("NextText"));
		Assert.NotEqual(first, GameObject.Find("Line1").GetComponent<TextMesh>().text);
		Assert.True(Enabled("NextStepButton"));
		Assert.Single(tutorial.CreatedHighlightedZones);
		Host.Click(GameObject.Find("PreviousText"));
		Assert.Equal(first, GameObject.Find("Line1").GetComponent<TextMesh>().text);
		// Step 2 enables sharing and shows the level number.
		Host.Click(GameObject.Find("NextStepButton"));
		Host.Frame();
		Assert.Equal(2, tutorial.CurrentTutorialStep.ID);
		Assert.True(Enabled("ShareButton") && Enabled("TweetButton"));
		Assert.NotNull(GameObject.Find("LevelNumber"));
		// The pan makes the structure valid, and the tutorial moves on to step 3 by itself within
		// 1.5 seconds.
		Drop("Pan", 2, 0);
		Host.Wait(1.5f);
		Assert.Equal(3, tutorial.CurrentTutorialStep.ID);
		Host.Click(GameObject.Find("NextStepButton"));
		// The last step ends the tutorial: its object goes, with what the step showed.
		Assert.True(GameObject.Find("Tutorial") == null && GameObject.Find("NextStepButton") == null);
	}
}
