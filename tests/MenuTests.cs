/*
 * Tests of the menus and of the profile store. They follow the splash into the intro, the profile
 * list, creation and deletion in slots, and level choice. They also check the wipe on a new
 * version and how wins and losses change level statuses and unlocks. Restart clears the profile
 * manager's singleton by reflection, so the next use rebuilds it from the files in Save; a saved
 * result therefore shows only if it was written to disk. Bounds writes the play loader's private
 * least and greatest totals, and each win is compared against these.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// A path inside this test's temporary save folder.
	/// </summary>
	string InSave(string name) { return Path.Combine(Save, name); }

	// What a new start of the game does: the manager singleton is built again from the files.
	static void Restart() { typeof(WBProfileManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }

	// The level's least and greatest totals, as loading its file sets them.
	static void Bounds(int zMin, int zMax)
	{
		// Written by reflection because these tests load no level file. A win's total is compared
		// against these two values.
		typeof(LoadScenePlay).GetField("_zMin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, zMin);
		typeof(LoadScenePlay).GetField("_zMax", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, zMax);
	}

	// A restart with the first slot chosen again.
	static void Reload()
	{
		Restart();
		// Reading ActiveProfile after this gives slot 0 as rebuilt from profile_0.xml.
		WBProfileManager.Instance.CurrentProfile = 0;
	}

	/// <summary>
	/// The active profile's built-in levels; index 0 is level 1.
	/// </summary>
	static WBLevelStatus[] Levels { get { return WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus; } }

	// The level as chosen by its button: the key and the level manager's index.
	static void Choose(int level)
	{
		// The key and the manager's index are set apart, and the index counts from zero: level 5
		// is index 4, as J5 checks.
		LoadScenePlay.CurrentLevel = level.ToString();
		WBLevelManager.Instance.CurrentLevel = level - 1;
	}

	[Fact]
	public void J1_SplashesThenStartGoesToCreationFirstThenToTheList()
	{
		Host.LoadScene("WBSplashScene");
		// The splash lasts five seconds, then the intro loads.
		Host.Wait(5.1f);
		Assert.Equal("WBIntroductionScene", Application.loadedLevelName);
		// The intro's screen changes from Splash1 to Splash2 after about three seconds, then to
		// Title three seconds later. START works only once Title shows.
		Renderer screen = GameObject.Find("Screen").renderer;
		Assert.Equal("Splash1", screen.sharedMaterial.name);
		Host.Wait(3.1f);
		Assert.Equal("Splash2", screen.sharedMaterial.name);
		Assert.False(Host.ClickGUI("START THE GAME"));
		Host.Wait(3);
		Assert.Equal("Title", screen.sharedMaterial.name);
		Assert.True(Host.ClickGUI("START THE GAME"));
		// With no profile, START leads to creation; with the profile made below, it leads to the
		// list instead.
		Assert.Equal("WBCreateProfileScene", Application.loadedLevelName);
		Profile();
		Host.LoadScene("WBIntroductionScene");
		// 6.2 seconds covers both three-second steps up to the title.
		Host.Wait(6.2f);
		Host.ClickGUI("START THE GAME");
		Assert.Equal("WBProfileManagerScene", Application.loadedLevelName);
		Host.LoadScene("WBIntroductionScene");
		Host.Wait(6.2f);
		Host.ClickGUI("Quit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void J2_OkSavesTheProfileInTheChosenSlotAndATakenSlotIsRefused()
	{
		Host.LoadScene("WBProfileManagerScene");
		// The 2 picks the second "Create" button. That is slot 1's, as Bob's place in the drawn
		// list shows.
		Host.ClickGUI("Create", 2);
		Assert.Equal("WBCreateProfileScene", Application.loadedLevelName);
		Host.TypeText("Bob");
		Host.ClickGUI("OK");
		Host.Frame();
		// Buttons drawn in order: slot 0's Create, Bob with his X in slot 1, slot 2's Create, then
		// back.
		Assert.Equal(new[] { "[Create]", "[Bob]", "[X]", "[Create]", "[<-]" }, Host.Drawn);
		// Creating a profile writes both its file and its folder.
		Assert.True(File.Exists(InSave("profile_1.xml")) && Directory.Exists(InSave("profileDirectory_1")));
		// Slot 1 is still the chosen one: a second creation into it keeps Bob.
		Host.LoadScene("WBCreateProfileScene");
		Host.TypeText("Eve");
		Host.ClickGUI("OK");
		Host.Frame();
		Assert.Contains("[Bob]", Host.Drawn);
		Assert.DoesNotContain("Eve", File.ReadAllText(InSave("profile_1.xml")));
	}

	[Fact]
	public void J3_ChosenProfileOutlivesARestartAndXDeletesFileAndFolder()
	{
		// The profiles are made straight through the manager, without the creation scene.
		WBProfileManager.Instance.CreateProfile(0, "Alice");
		WBProfileManager.Instance.CreateProfile(1, "Bob");
		Host.LoadScene("WBProfileManagerScene");
		// Choosing Bob opens the play-or-edit menu and stores the choice, so the restart below
		// still finds him active.
		Host.ClickGUI("Bob");
		Assert.Equal("WBPlayOrEditScene", Application.loadedLevelName);
		Restart();
		Assert.Equal("Bob", WBProfileManager.Instance.ActiveProfile.ProfileName);
		Host.LoadScene("WBProfileManagerScene");
		// Clicking X with no index takes the first X, slot 0's: Alice's file and folder go, and
		// Bob's file stays.
		Host.ClickGUI("X");
		Assert.False(File.Exists(InSave("profile_0.xml")) || Directory.Exists(InSave("profileDirectory_0")));
		Assert.True(File.Exists(InSave("profile_1.xml")));
		Host.ClickGUI("<-");
		Assert.Equal("WBIntroductionScene", Application.loadedLevelName);
	}

	[Fact]
	public void LastProfileOfADeletedSlotLeavesNoProfileChosen()
	{
		WBProfileManager.Instance.CreateProfile(2, "Carol");
		Host.LoadScene("WBProfileManagerScene");
		Host.ClickGUI("Carol");
		Host.LoadScene("WBProfileManagerScene");
		Host.ClickGUI("X");
		Restart();
		// Once the chosen profile is deleted, a restart finds no active profile rather than an
		// empty slot.
		Assert.Null(WBProfileManager.Instance.ActiveProfile);
	}

	[Fact]
	public void J4_PlayOrEditMenuLeadsToEachScreen()
	{
		Host.LoadScene("WBPlayOrEditScene");
		Assert.True(Host.ClickGUI("PLAY"));
		Assert.Equal("WBChoosePlayLevel", Application.loadedLevelName);
		Host.LoadScene("WBPlayOrEditScene");
		Host.ClickGUI("EDIT");
		Assert.Equal("WBChooseEditLevel", Application.loadedLevelName);
		Host.LoadScene("WBPlayOrEditScene");
		Host.ClickGUI("BACK");
		Assert.Equal("WBProfileManagerScene", Application.loadedLevelName);
	}

	[Fact]
	public void J5_LevelIconsFollowTheLocksAndButtonsLoadTheChosenLevel()
	{
		Profile();
		// An empty file named for custom level 1. With it, the first of the twelve custom slots
		// shows an edit icon and the other eleven show an empty icon.
		File.WriteAllText(InSave("profileDirectory_0/lvl_custom_1.xml"), "");
		Host.LoadScene("WBChoosePlayLevel");
		Host.Frame();
		// A new profile has level 1 open and level 2 locked.
		Assert.True(GameObject.Find("Level1") != null && GameObject.Find("Lock1") == null);
		Assert.True(GameObject.Find("Level2") == null && GameObject.Find("Lock2") != null);
		string[] icons = GameObject.Find("CustomLevels").transform.Cast<Transform>().Select(t => t.name).ToArray();
		Assert.Equal(new[] { "EditLevelIcon(Clone)" }.Concat(Enumerable.Repeat("EmptyLevelIcon(Clone)", 11)), icons);
		// Button 5 loads the play scene with the key "5" and the manager index 4.
		Host.ClickGUI("Change Level To : 5");
		Assert.Equal("WBPlayScene", Application.loadedLevelName);
		Assert.Equal("5", LoadScenePlay.CurrentLevel);
		Assert.Equal(4, WBLevelManager.Instance.CurrentLevel);
		Host.LoadScene("WBChoosePlayLevel");
		// A custom key marks the manager's current level as custom.
		Host.ClickGUI("Change Level To : custom_2");
		Assert.Equal("custom_2", LoadScenePlay.CurrentLevel);
		Assert.True(WBLevelManager.Instance.IsCurrentLevelCustom);
		Host.LoadScene("WBChoosePlayLevel");
		Host.ClickGUI("Back");
		Assert.Equal("WBPlayOrEditScene", Application.loadedLevelName);
	}

	[Fact]
	public void J19_TheSplashChangesAfterADelayOrOnATapOnceLaunchedAndQuitQuits()
	{
		// A first launch: a tap does nothing, the intro comes after 5 s.
		Host.LoadScene("WBSplashScene");
		// A tap on nothing. At 4.9 seconds the splash still shows; at 5.1 the intro does.
		Host.Click(null);
		Host.Wait(4.9f);
		Assert.Equal("WBSplashScene", Application.loadedLevelName);
		Host.Wait(0.2f);
		Assert.Equal("WBIntroductionScene", Application.loadedLevelName);
		// Quit asks the application to quit, but the scene stays loaded.
		Host.Click(GameObject.Find("QuitButton"));
		Assert.True(Application.quitRequested);
		Assert.Equal("WBIntroductionScene", Application.loadedLevelName);
		Host.Wait(6.2f);
		Host.ClickGUI("START THE GAME");
		// Once launched, a tap skips the splash, and the intro's widgets keep their clicks.
		Host.LoadScene("WBSplashScene");
		Host.Click(null);
		Host.Frame();
		Assert.Equal("WBIntroductionScene", Application.loadedLevelName);
		// The volume widget takes the click itself: the volume becomes 1 and the scene stays.
		Host.Click(GameObject.Find("MusicUnit1"));
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("MusicVolume"));
		Assert.Equal("WBIntroductionScene", Application.loadedLevelName);
	}

	[Fact]
	public void J20_ANewVersionWipesPrefsAndFilesOnceBeforeTheIntroReadsThem()
	{
		Host.LoadScene("WBSplashScene");
		Host.Frame();
		Profile();
		PlayerPrefs.SetInt("MusicVolume", 1);
		// A second splash, with the marker file in place, keeps the profile file and the pref.
		Host.LoadScene("WBSplashScene");
		Host.Frame();
		Assert.True(File.Exists(InSave("profile_0.xml")) && PlayerPrefs.HasKey("MusicVolume"));
		// The data of an earlier version, whose marker this version does not find.
		File.Delete(InSave("Version_1.txt"));
		Host.LoadScene("WBSplashScene");
		Host.Frame();
		Assert.False(PlayerPrefs.HasKey("MusicVolume"));
		// After the wipe, the save folder holds only the new marker; the profile's file and folder
		// are gone.
		Assert.Equal(new[] { InSave("Version_1.txt") }, Directory.GetFileSystemEntries(Save));
		Host.Wait(5.1f);
		// With the pref gone, the intro's music slider shows 3.
		Assert.Equal(3, GameObject.Find("MusicSlider").GetComponent<SliderGroupScript>().Value);
	}

	[Fact]
	public void WinsRecordMinAndMaxAndUnlockTheNextLevel()
	{
		Profile();
		Choose(1);
		// A win of 20 lies strictly between 10 and 30, so it is achieved but is neither the least
		// nor the greatest total.
		Bounds(10, 30);
		WBProfileManager.Instance.UpdateStatusWithWin(20);
		WBLevelStatus first = Levels[0];
		Assert.True(first.Achieved && !first.MinAchieved && !first.MaxAchieved && first.MinValue == 20 && first.MaxValue == 20);
		// The first win opens the next level, and the one after it stays shut.
		Assert.True(Levels[1].Unlocked && !Levels[2].Unlocked);
		WBProfileManager.Instance.UpdateStatusWithWin(10);
		WBProfileManager.Instance.UpdateStatusWithWin(30);
		// The checks below read the reloaded file, so they show what was saved.
		Reload();
		first = Levels[0];
		Assert.True(first.MinAchieved && first.MaxAchieved && first.MinValue == 10 && first.MaxValue == 30);
		// Three achievements unlock the first three levels.
		Assert.True(Levels[2].Unlocked && !Levels[3].Unlocked);
	}

	[Fact]
	public void AchievementsUnlockEarlierLevelsAndTheLastLevelUnlocksNothing()
	{
		Profile();
		// Only the key is set, not the manager index, and the status still lands on Levels[59]:
		// the key chooses the level.
		LoadScenePlay.CurrentLevel = "60";
		// Equal bounds make a total of 5 both the least and the greatest, so one win earns all
		// three achievements.
		Bounds(5, 5);
		WBProfileManager.Instance.UpdateStatusWithWin(5);
		Assert.Equal(new[] { true, true, true, false }, Levels.Take(4).Select(l => l.Unlocked));
		Assert.True(Levels[59].Achieved && Levels[59].MinAchieved && Levels[59].MaxAchieved);
		// Level 60 is the last, so no next level opens.
		Assert.False(WBProfileManager.Instance.NextLevelUnlocked());
	}

	[Fact]
	public void LossesCountTriesOnTheLevelNamedCustomOrNot()
	{
		Profile();
		// Losses go to the level the key names: "3" is index 2 of the built-in levels, and
		// "custom_4" is index 3 of the custom ones.
		LoadScenePlay.CurrentLevel = "3";
		WBProfileManager.Instance.UpdateStatusWithLoss();
		WBProfileManager.Instance.UpdateStatusWithLoss();
		LoadScenePlay.CurrentLevel = "custom_4";
		WBProfileManager.Instance.UpdateStatusWithLoss();
		Reload();
		Assert.Equal(2, Levels[2].NumberOfTries);
		Assert.Equal(1, WBProfileManager.Instance.ActiveProfile.CustomLevelsStatus[3].NumberOfTries);
		Assert.Equal(0, WBProfileManager.Instance.ActiveProfile.CustomLevelsStatus[2].NumberOfTries);
	}

	[Theory]
	[InlineData("59", "60", true)]
	[InlineData("60", "1", false)]
	[InlineData("custom_12", "custom_1", false)]
	[InlineData("fpp_6", "fpp_1", false)]
	public void NextLevelWrapsInItsGroup(string level, string next, bool moved)
	{
		// NextLevel is private and static, so it is called by reflection. It returns true when it
		// moves inside the group and false when it wraps to the group's first level: plain numbers
		// stop at 60, custom at 12, fpp at 6.
		LoadScenePlay.CurrentLevel = level;
		Assert.Equal(moved, typeof(LoadScenePlay).GetMethod("NextLevel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
		Assert.Equal(next, LoadScenePlay.CurrentLevel);
	}

	[Fact]
	public void DiscoverModeKeepsLevelsSixToTwelveLocked()
	{
		// A fresh rules object with discover mode on takes the place of the singleton; the base
		// class sets it back to null for the next test.
		SvcBuildRules rules = (SvcBuildRules)ScriptableObject.CreateInstance(typeof(SvcBuildRules));
		rules.isDiscoverMode = true;
		SvcBuildRules.Instance = rules;
		Profile();
		// Four levels with all three achievements give 12. The win on level 5 below, whose single
		// total is both least and greatest, adds 3 more.
		foreach (WBLevelStatus level in Levels.Take(4))
			level.Achieved = level.MinAchieved = level.MaxAchieved = true;
		Choose(5);
		Bounds(5, 5);
		WBProfileManager.Instance.UpdateStatusWithWin(5);
		// 15 achievements: 1 to 5 and 13 to 14 open; 6 to 12 and, in the next block, 15 on stay shut.
		Reload();
		Assert.Equal(Enumerable.Range(1, 15).Select(i => i <= 5 || i == 13 || i == 14), Levels.Take(15).Select(l => l.Unlocked));
	}
}
