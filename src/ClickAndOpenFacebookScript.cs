/*
 * When the required clickable plane reports a click release, builds a feed dialog URL from the
 * inspector fields and opens it. In the caption, <NB> becomes the star count of the current
 * level's status in the active profile and <LVL> becomes the level ID. The private coroutine
 * halves the resolution in a window, opens a URL, and goes back to fullscreen after the next left
 * click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ClickablePlaneScript))]
public class ClickAndOpenFacebookScript : MonoBehaviour {
	private const string ShareUrl = "http://www.facebook.com/dialog/feed";
	
	public string _link;
	public string _picturelink;
	public string _name;
	public string _caption;
	public string _description;
	public string _redirectUri;
	public string _appId;
	
	#region Unity Functions
	// Use this for initialization
	void Start () 
	{
		// The lambda reads the fields when the click happens, not at Start, so it uses their
		// values at that moment.
		this.GetComponent<ClickablePlaneScript>().ClickedUp+=()=>{this.Share(_appId, _link, _picturelink, _name, _caption, _description, _redirectUri);};
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Share the current level's result.
	/// </summary>
	/// <param name='AppId'>
	/// App identifier.
	/// </param>
	/// <param name='link'>
	/// Link.
	/// </param>
	/// <param name='pictureLink'>
	/// Picture link.
	/// </param>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='caption'>
	/// Caption.
	/// </param>
	/// <param name='description'>
	/// Description.
	/// </param>
	/// <param name='redirectUri'>
	/// Redirect URI.
	/// </param>
	public void Share(string AppId, string link, string pictureLink, string name, string caption, string description, string redirectUri)
	{
        WBLevelStatus tempLevelStatus =null;
        // An ID of the form custom_N reads CustomLevelsStatus[N-1], so custom_3 reads index 2; a
        // numbered ID reads OriginalLevelsStatus the same way, and a non-numeric ID makes
        // int.Parse throw.
        if (!LoadScenePlay.CurrentLevel.StartsWith("custom"))
            tempLevelStatus = WBProfileManager.Instance.ActiveProfile.OriginalLevelsStatus[int.Parse(LoadScenePlay.CurrentLevel) - 1];
        else
            tempLevelStatus = WBProfileManager.Instance.ActiveProfile.CustomLevelsStatus[int.Parse(LoadScenePlay.CurrentLevel.Substring("custom_".Length)) - 1];



        // One star each for Achieved, MinAchieved and MaxAchieved, so the count runs from 0 to 3.
        int starNumber = 0;
        starNumber += tempLevelStatus.Achieved ? 1 : 0;
        starNumber += tempLevelStatus.MinAchieved ? 1 : 0;
        starNumber += tempLevelStatus.MaxAchieved ? 1 : 0;


        // The caption placeholders are replaced before escaping, so the inserted star count and
        // level ID are escaped along with the rest of the text.
        string url = ClickAndOpenFacebookScript.ShareUrl +
            "?app_id=" + AppId +
            "&link=" + WWW.EscapeURL(link) +
            "&picture=" + WWW.EscapeURL(pictureLink) +
            "&name=" + WWW.EscapeURL(name) +
            "&caption=" + WWW.EscapeURL(caption.Replace("<NB>",starNumber.ToString()).Replace("<LVL>",LoadScenePlay.CurrentLevel)) +
            "&description=" + WWW.EscapeURL(description) +
            "&redirect_uri=" + WWW.EscapeURL(redirectUri);


        Application.OpenURL(url);
	}
	#endregion

    private IEnumerator ChangeResolutionAndOpenBrowser(string url)
    {
        // Halves the width and height in windowed mode and waits two seconds before opening the
        // URL.
        Screen.SetResolution(Screen.width / 2, Screen.height / 2, false);
        yield return new WaitForSeconds(2.0f);
        Application.OpenURL(url);

        // Checks about every frame for a left mouse press, then doubles the size current at that
        // moment and returns to fullscreen.
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
                break;
            yield return new WaitForSeconds(0.001f);
        }

        Screen.SetResolution(Screen.width * 2, Screen.height * 2, true);
    }
}
