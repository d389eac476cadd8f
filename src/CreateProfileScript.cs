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
            // Creates the profile, its file and its folder in the chosen slot (the first one on a
            // first launch, when none is chosen), then loads the profile scene.
            WBProfileManager.Instance.CreateProfile(Mathf.Max(WBProfileManager.Instance.CurrentProfile, 0), CurrentName);
            Application.LoadLevel("WBProfileManagerScene");
        }

    }

    string CurrentName
    {
        get; set;
    }
}
