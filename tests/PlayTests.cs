using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	// Drags the force object of the Objects menu named so onto the grid point.
	static GameObject Drop(string name, float x, float y)
	{
		Host.ClickGUI("Objects");
		Host.ClickGUI(name);
		GameObject held = Object.FindSceneObjectsOfType(typeof(FollowMouseSnapOnGrid)).Cast<FollowMouseSnapOnGrid>().Single().gameObject;
		Host.Press(null);
		Host.MoveMouse(new Vector3(x, y, 0));
		Host.Frame();
		Host.Release(null);
		Host.Frame();
		return held;
	}

	static WBForceObjectScript[] ForceObjects { get { return Object.FindSceneObjectsOfType(typeof(WBForceObjectScript)).Cast<WBForceObjectScript>().ToArray(); } }

	[Fact]
	public void J6_LevelLoadsAndAPanDroppedOnAFreePivotIsAttached()
	{
		Profile();
		Host.LoadScene("WBPlayScene");
		Host.Frame();
		Assert.True(File.Exists(Path.Combine(Save, "lvl_1.xml")) && File.Exists(Path.Combine(Save, "lvl_temporary.xml")));
		Assert.Single(ForceObjects);
		GameObject pan = Drop("Pan", 2, 0);
		Assert.True(pan != null);
		Assert.Equal(2, ForceObjects.Length);
		Assert.Null(pan.GetComponent<FollowMouseSnapOnGrid>());
		Assert.Contains("[Objects]", Host.Drawn);
		GameObject lost = Drop("Pan", 5, 5);
		Host.Frame();
		Assert.True(lost == null);
		Assert.Equal(2, ForceObjects.Length);
	}
}
