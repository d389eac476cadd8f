using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : GameTest
{
	static int Count<T>() { return Object.FindSceneObjectsOfType(typeof(T)).Length; }

	// Clicks the grid point in delete mode.
	static void Delete(float x, float y)
	{
		Host.ClickGUI("Delete");
		Host.MoveMouse(new Vector3(x, y, 0));
		Host.Press(null);
		Host.Release(null);
		Host.Frame();
	}

	[Fact]
	public void PiecesThatDoNotFitAreRefusedAndABarWithAnchorsStays()
	{
		LoadSceneEditor.CurrentLevel = "1";
		Host.LoadScene("WBEditorScene");
		Host.Frame();
		// A second bar over the first, a second force object on the balloon's pivot, a pivot off the bar.
		Assert.True(PlayTests.Drop("HorizontalBar5", -2, 0, "HorizontalBars") == null);
		Assert.True(PlayTests.Drop("Pan", 1, 0) == null);
		Assert.True(PlayTests.Drop("FixedPivot", 4, 0, "Anchors") == null);
		Assert.Equal(new[] { 1, 2, 1 }, new[] { Count<WBHorizontalBarScript>(), Count<WBAnchorScript>() - 1, Count<WBForceObjectScript>() });
		// The bar holds pivots and the pivot holds the balloon: the children go first.
		Delete(-1, 0);
		Delete(1, 0);
		Assert.Equal(new[] { 1, 0 }, new[] { Count<WBHorizontalBarScript>(), Count<WBForceObjectScript>() });
		Delete(1, 0);
		Assert.Equal(2, Count<WBAnchorScript>());
		Delete(2, 0);
		Delete(-1, 0);
		Assert.Equal(0, Count<WBHorizontalBarScript>());
		Assert.Contains("[Objects]", Host.Drawn);
	}

	[Fact]
	public void J9_ALevelBuiltInTheEditorIsSavedWithItsBounds()
	{
		Host.LoadScene("WBChooseEditLevel");
		Host.ClickGUI("Change Level To : 1");
		Host.Frame();
		Assert.Equal("WBEditorScene", Application.loadedLevelName);
		string file = Path.Combine(Save, "lvl_1.xml");
		Assert.True(File.Exists(file));
		Host.ClickGUI("Reset Level");
		PlayTests.Drop("HorizontalBar5", -2, 0, "HorizontalBars");
		PlayTests.Drop("FixedPivot", 1, 0, "Anchors");
		PlayTests.Drop("FixedPivot", 2, 0, "Anchors");
		PlayTests.Drop("Balloon", 1, 0);
		// The balloon alone cannot balance: nothing is saved.
		File.Delete(file);
		Host.ClickGUI("Save Current Level");
		Assert.False(File.Exists(file));
		PlayTests.Drop("Pan", 2, 0);
		Assert.True(Host.ClickGUI("Save Current Level"));
		WBDataRoot saved = PlayTests.Read(file);
		Assert.Equal(new[] { 9, 75 }, new[] { saved.ZMin, saved.ZMax });
		// A reset structure is solved again: the seed, with nothing to balance, is saved as 0 to 0.
		Host.ClickGUI("Reset Level");
		Host.Frame();
		Host.ClickGUI("Save Current Level");
		Assert.Equal(new[] { 0, 0 }, new[] { PlayTests.Read(file).ZMin, PlayTests.Read(file).ZMax });
	}

	static List<List<WBForce>> Forces()
	{
		int id = 0;
		WBInitialGlobalPivot pivot = ((WBInitialGlobalPivotScript)Object.FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First()).Data;
		return pivot.GetForcesList(new List<List<WBForce>> { new List<WBForce>() }, 0, ref id);
	}

	[Fact]
	public void J10_TheEditorsStructureSolvesToTheSameBoundsWithAndWithoutCases()
	{
		LoadSceneEditor.CurrentLevel = "1";
		Host.LoadScene("WBEditorScene");
		Host.Frame();
		Assert.False(new WBSolutionFinder.SolutionFinder().FindBestSolutionWithReducedCases(Forces()));
		PlayTests.Drop("Pan", 2, 0);
		foreach (bool max in new[] { false, true })
		{
			var withCases = new WBSolutionFinder.SolutionFinder { Max = max };
			var withoutCases = new WBSolutionFinder.SolutionFinder { Max = max };
			Assert.True(withCases.FindBestSolutionWithReducedCases(Forces()) && withoutCases.FindBestSolutionWithoutCases(Forces()));
			// Minimising gives minus the least total.
			Assert.Equal(new[] { max ? 75 : -9, max ? 75 : -9 }, new[] { withCases.ZOptimal, withoutCases.ZOptimal });
		}
	}
}
