using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: an empty world saving into its own temporary folder, the
/// example host's scene builder, and the game's singletons not yet made.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Save = Path.Combine(Path.GetTempPath(), "balance-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Reset(Save);
		Host.SceneBuilder = Scenes.Build;
		Scenes.DebugTools = false;
		typeof(WBProfileManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		LocalisationKit.Instance = null;
		SvcBuildRules.Instance = null;
		Application.systemLanguage = SystemLanguage.English;
		LoadScenePlay.CurrentLevel = "1";
	}

	public void Dispose()
	{
		Host.Reset(Path.GetTempPath());
		Directory.Delete(Save, true);
	}

	// A profile in the slot, chosen as the player's.
	protected static WBProfile Profile(int slot = 0, string name = "Alice")
	{
		WBProfileManager.Instance.CreateProfile(slot, name);
		WBProfileManager.Instance.CurrentProfile = slot;
		return WBProfileManager.Instance.ActiveProfile;
	}
}
