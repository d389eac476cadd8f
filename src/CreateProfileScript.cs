using UnityEngine;

public class CreateProfileScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

        CurrentName = "Type your name here";

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        CurrentName = GUI.TextField(new Rect(Screen.width/2 - 100, Screen.height/ 2 - 25, 200, 50), CurrentName);
        if(GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 + 25, 100, 50), "OK"))
        {
            // Replaces the current profile slot with a new profile, then saves it before loading
            // the profile scene.
            WBProfileManager.Instance.ListOfProfiles[WBProfileManager.Instance.CurrentProfile] = new WBProfile();
            WBProfileManager.Instance.ListOfProfiles[WBProfileManager.Instance.CurrentProfile].ProfileName = CurrentName;
            WBProfileManager.Instance.SaveProfile();
            Application.LoadLevel("WBProfileManagerScene");
        }

    }

    string CurrentName
    {
        get; set;
    }
}
