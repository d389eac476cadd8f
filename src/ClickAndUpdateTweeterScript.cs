/*
 * When the clickable plane reports a click release, opens a status-update URL. In the status text,
 * <NB> becomes the current level's star count and <LVL> becomes the level ID. The two branches
 * differ only in which status list of the active profile they read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ClickablePlaneScript))]
public class ClickAndUpdateTweeterScript : MonoBehaviour {
	private const string ShareUrl = "http://twitter.com/home";
	
	public string _statusText;
	
	#region Unity Functions
	// Use this for initialization
	void Start () 
	{
		this.GetComponent<ClickablePlaneScript>().ClickedUp+=()=>{this.Share(_statusText);};
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Share the specified statusText.
	/// </summary>
	/// <param name='statusText'>
	/// Status text.
	/// </param>
	public void Share(string statusText)
	{
        string stringToPass=string.Empty;
        // Numbered level N reads OriginalLevelsStatus[N-1]; custom_N reads
        // CustomLevelsStatus[N-1]. A non-numeric ID makes int.Parse throw.
        if (!LoadScenePlay.CurrentLevel.StartsWith("custom"))
        {
            WBLevelStatus tempLevelStatus = WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus[int.Parse(LoadScenePlay.CurrentLevel) - 1];

            // One star per flag: a level that is achieved and min-achieved but not max-achieved
            // gives 2.
            int starNumber = 0;
            starNumber += tempLevelStatus.Achieved ? 1 : 0;
            starNumber += tempLevelStatus.MinAchieved ? 1 : 0;
            starNumber += tempLevelStatus.MaxAchieved ? 1 : 0;

        
             // Placeholders are replaced before escaping, so the inserted digits and level ID are
             // escaped together with the text.
             stringToPass= ClickAndUpdateTweeterScript.ShareUrl + "?status=" + WWW.EscapeURL(statusText.Replace("<NB>", starNumber.ToString()).Replace("<LVL>", LoadScenePlay.CurrentLevel));
        
        }
        else
        {
            
            WBLevelStatus tempLevelStatus = WBProfileManager.Instance.ActiveProfile.CustomLevelsStatus[int.Parse(LoadScenePlay.CurrentLevel.Substring("custom_".Length)) - 1];
            int starNumber = 0;
            starNumber += tempLevelStatus.Achieved ? 1 : 0;
            starNumber += tempLevelStatus.MinAchieved ? 1 : 0;
            starNumber += tempLevelStatus.MaxAchieved ? 1 : 0;

         stringToPass= ClickAndUpdateTweeterScript.ShareUrl + "?status=" + WWW.EscapeURL(statusText.Replace("<NB>", starNumber.ToString()).Replace("<LVL>", LoadScenePlay.CurrentLevel));
        }
        
        Application.OpenURL(stringToPass);
	}
	#endregion

    /// <summary>
    /// Halves the resolution in a window, waits two seconds and opens the URL; after the next left
    /// click it doubles the size current then and returns to fullscreen.
    /// </summary>
    private IEnumerator ChangeResolutionAndOpenBrowser(string url)
    {
        Screen.SetResolution(Screen.width / 2, Screen.height / 2, false);
        yield return new WaitForSeconds(2.0f);
        Application.OpenURL(url);

        while (true)
        {
            if (Input.GetMouseButtonDown(0))
                break;
            yield return new WaitForSeconds(0.001f);
        }

        Screen.SetResolution(Screen.width*2, Screen.height*2, true);
    }
}
