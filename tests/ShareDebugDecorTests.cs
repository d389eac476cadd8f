using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareDebugDecorTests : GameTest
{
	static void Open(string scene)
	{
		Host.LoadScene(scene);
		Host.Frame();
	}

	// Clicks the button and gives the URL it opened.
	static string Url(string button)
	{
		Host.OpenedURLs.Clear();
		Host.Click(GameObject.Find(button));
		return Host.OpenedURLs.Single();
	}

	[Fact]
	public void J17_ShareAndTweetCarryTheLevelAndItsStarsAndFollowTheScreenName()
	{
		WBLevelStatus status = Profile().OriginalLevelsStatus[0];
		status.Achieved = status.MaxAchieved = true;
		Open("WBPlayScene");
		Assert.Contains("&caption=Level+1%3A+2+stars&", Url("ShareButton"));
		Assert.Equal("http://twitter.com/home?status=I+balanced+level+1+with+2+stars", Url("TweetButton"));
		Assert.Equal("https://twitter.com/intent/user?screen_name=balancegame", Url("FollowButton"));
		WBProfileManager.Instance.ActiveProfile.CustomLevelsStatus[1].MinAchieved = true;
		LoadScenePlay.CurrentLevel = "custom_2";
		Open("WBPlayScene");
		Assert.Contains("&caption=Level+custom_2%3A+1+stars&", Url("ShareButton"));
		Assert.Equal("http://twitter.com/home?status=I+balanced+level+custom_2+with+1+stars", Url("TweetButton"));
	}

	[Fact]
	public void J21_DebugButtonsManageSlot1CheckTheLevelIncreaseForcesAndLogClicks()
	{
		Profile();
		Scenes.DebugTools = true;
		LoadSceneEditor.CurrentLevel = "1";
		Open("WBEditorScene");
		string file = Path.Combine(Save, "profile_1.xml");
		Host.ClickGUI("Create");
		Assert.True(File.Exists(file));
		Assert.Equal("TestUser", WBProfileManager.Instance.ActiveProfile.ProfileName);
		WBProfileManager.Instance.ActiveProfile.ProfileName = "Renamed";
		Host.ClickGUI("Save");
		Host.ClickGUI("Load");
		Assert.Equal("Renamed", WBProfileManager.Instance.ActiveProfile.ProfileName);
		// Level 1's balloon alone cannot balance; with the pan it can.
		Host.ClickGUI("Check");
		Assert.Equal("Check : NO_SOLUTION", Host.Logs.Last());
		PlayTests.Drop("Pan", 2, 0);
		Host.ClickGUI("Check");
		Assert.Equal("Check : SOLUTION", Host.Logs.Last());
		Host.ClickGUI("Delete", 2);
		Assert.False(File.Exists(file));
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
		// Increase! doubles every force each second until pressed again.
		WBForceObject balloon = ((WBForceObjectScript)Object.FindObjectOfType(typeof(WBForceObjectScript))).Data;
		Host.ClickGUI("Increase!");
		Assert.Equal(10, balloon.ForceValue);
		// Pressed off and on again within a second, one loop goes on: at once, then a second later.
		Host.Wait(0.5f);
		Host.ClickGUI("Increase!");
		Host.ClickGUI("Increase!");
		Assert.Equal(20, balloon.ForceValue);
		Host.Wait(0.7f);
		Assert.Equal(20, balloon.ForceValue);
		Host.Wait(0.5f);
		Assert.Equal(40, balloon.ForceValue);
		Host.ClickGUI("Increase!");
		Host.Wait(3);
		Assert.Equal(40, balloon.ForceValue);
		Host.Logs.Clear();
		Host.Click(GameObject.Find("DebugPlane"));
		Assert.Equal(new[] { "Down", "Up", "Full" }.Select(s => "Warning: I'm " + s + " Clicked :DebugPlane"), Host.Logs);
	}

	[Fact]
	public void J22_TheRecorderMakesOneClipOfTheTurningCloudAndItsPuff()
	{
		Profile();
		Open("WBPlayScene");
		Animation recorder = GameObject.Find("CloudRecorder").animation;
		// The cloud is moved along x by the time while it is recorded.
		Transform cloud = GameObject.Find("Cloud").transform;
		for (float end = Time.time + 4.5f; Time.time < end; Host.Frame()) cloud.localPosition = new Vector3(Time.time, 0, 0);
		// 30 points each, at most 10 a second, by both parts, whose recorders then go.
		AnimationClip clip = recorder.GetClip("CloudRecorder");
		Assert.InRange(clip.length, 2.9f, 4.5f);
		Assert.Empty(recorder.GetComponentsInChildren<MyPTAScript>());
		// Played back, the clip moves the cloud as it was recorded: a second further on.
		recorder.Play("CloudRecorder");
		Host.Wait(0.5f);
		float x = cloud.localPosition.x;
		Host.Wait(1);
		Assert.Equal(x + 1, cloud.localPosition.x, 0.1f);
	}

	[Fact]
	public void J23_DecorationsTurnStayVisibleFollowTheirTransformAndPlayWhenShown()
	{
		Profile();
		Open("WBPlayScene");
		Transform cloud = GameObject.Find("Cloud").transform;
		Quaternion before = cloud.rotation;
		Host.Wait(1.1f);
		Assert.NotEqual(before.eulerAngles.z, cloud.rotation.eulerAngles.z);
		Renderer background = GameObject.Find("Background").renderer;
		background.enabled = false;
		Host.Frame();
		Assert.True(background.enabled);
		GameObject sparkles = GameObject.Find("Sparkles");
		Host.Frame();
		Assert.Equal(-cloud.rotation.eulerAngles.z / 180 * Mathf.PI, sparkles.particleSystem.startRotation, 4);
		Assert.Equal(sparkles.transform.lossyScale.x, sparkles.particleSystem.startSize);
		// The flag played its clip when it came into view, and plays it again when shown again.
		GameObject flag = GameObject.Find("Flag");
		Assert.True(flag.animation.isPlaying);
		flag.animation.Stop();
		flag.active = false;
		Host.Frame();
		flag.active = true;
		Host.Frame();
		Assert.True(flag.animation.isPlaying);
	}
}
