/*
 * Debug panel at the top-right corner that saves, creates, deletes or reloads profile slot 1. It
 * also runs the solvability check on the scene's force tree and logs the result.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class TestScript : MonoBehaviour {
	
	private WBProfileManager myProfileManager;
	
	// Use this for initialization
	void Start () {
		
		myProfileManager = WBProfileManager.Instance;
		myProfileManager.LoadProfiles();
		// Slot 1 is the second of three; SaveProfile writes whichever slot CurrentProfile names.
		myProfileManager.CurrentProfile = 1;
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(Screen.width - 150,0,150,20),"Save")){
			myProfileManager.SaveProfile();
		}
		
		if(GUI.Button(new Rect(Screen.width - 150,20,150,20),"Create")){
			// Returns false and changes nothing when slot 1 already holds a profile.
			myProfileManager.CreateProfile(1,"TestUser");
		}
		
		
		if(GUI.Button(new Rect(Screen.width - 150,40,150,20),"Delete")){
			myProfileManager.DeleteProfile(1);
		}
		
		if(GUI.Button(new Rect(Screen.width - 150,60,150,20),"Load")){
			myProfileManager.LoadProfiles();
		}
		
		if(GUI.Button(new Rect(Screen.width - 150,80,150,20),"Check"))
		{
			int currentIndex = 0;
			
			// First throws if the scene has no WBInitialGlobalPivotScript.
			WBInitialGlobalPivot pivot = (GameObject.FindSceneObjectsOfType(typeof(WBInitialGlobalPivotScript)).First() as WBInitialGlobalPivotScript).Data;
			
			// The force walk starts from one empty inner list, with 0 as its second argument and a
			// running index shared through ref.
			List<List<WBForce>> list = pivot.GetForcesList(new List<List<WBForce>>{
				new List<WBForce>()
			},0,ref currentIndex);
			
			WBForcesToMatrix.ForcesToMatrixConverter converter = new WBForcesToMatrix.ForcesToMatrixConverter();
			WBSolutionChecker.SolutionCheckerAlgorithm checker = new WBSolutionChecker.SolutionCheckerAlgorithm();
			// The converter builds the matrix that the checker then tests for a solution, as
			// SolutionFinder.FindBestSolutionWithoutCases builds it.
			CaseSuppressor.CaseSuppressorClass suppressor = new CaseSuppressor.CaseSuppressorClass();
			// Each inner force list becomes an array, so the converter gets one row of forces per
			// list.
			converter.AlternateGetMatrix(list.Select(forces => forces.ToArray()).ToArray());
			suppressor.NumberOfVariables = converter.NumbOfVariables;
			suppressor.NumberOfIntermediaryVariables = converter.NumbOfIntermediaryVariables;
			// The suppressor needs the converter's variable counts set first, and it edits
			// converter.Matrix in place before the checker is given that same matrix.
			suppressor.DeleteCasesFromMatrix(converter.Matrix);
			checker.Matrix = converter.Matrix;
			Debug.Log("Check : " + checker.CheckIfSolutionExists());
		}
	}
}
