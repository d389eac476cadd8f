using UnityEngine;
using System;
using System.Linq;

public class ProfileManagerSceneScript : MonoBehaviour {
	
	/// <summary>
	/// Holds the manager's array itself, so a delete through the manager shows here on the next
	/// frame.
	/// </summary>
	private WBProfile[] listOfProfiles { get; set; }
	
	// Use this for initialization
	void Start () 
	{	
		// Reloads from disk so profiles written since the manager was built appear.
		WBProfileManager.Instance.LoadProfiles();
		listOfProfiles = WBProfileManager.Instance.ListOfProfiles;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	 
	void OnGUI()
	{
		// Divide the width of the screen into equal bits, one per profile
		int buttonWidth = Screen.width/listOfProfiles.Count();
		
		
		// For each profile create a Create or a Choice button
		for (int i = 0; i < listOfProfiles.Count(); i++)
		{			
			// If the profile is null
			if (listOfProfiles[i] == null){
				if(GUI.Button(new Rect(i*buttonWidth,50,150,20),"Create")){
					// Set the choice of profile
					WBProfileManager.Instance.CurrentProfile = i;
					Application.LoadLevel("WBCreateProfileScene");
				}
			} 
			//else create a Choice and a Button to delete
			else{
				if(GUI.Button(new Rect(i*buttonWidth,50,150,20),listOfProfiles[i].ProfileName)){
					// Set the choice of profile
					WBProfileManager.Instance.CurrentProfile = i;
					PlayerPrefs.SetInt("LastProfile", i);
					Application.LoadLevel("WBPlayOrEditScene");
				}
				// Sits 65 pixels into the 150-wide name button's column, just below it.
				if(GUI.Button(new Rect(i*buttonWidth + 65,70,30,30),"X")){
					WBProfileManager.Instance.DeleteProfile(i);
				}
			}
		}
		if(GUI.Button(new Rect(0,0,150,20),"<-")){
			Application.LoadLevel("WBIntroductionScene");
			Destroy(gameObject);
		}
	}
}
