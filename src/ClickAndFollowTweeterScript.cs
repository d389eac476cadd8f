using UnityEngine;

[RequireComponent(typeof(ClickablePlaneScript))]
public class ClickAndFollowTweeterScript : MonoBehaviour {
	/// <summary>
	/// Opens the follow page for _screenName; the name is URL-escaped.
	/// </summary>
	private const string ShareUrl = "https://twitter.com/intent/user";
	
	public string _screenName;
	
	#region Unity Functions
	// Use this for initialization
	void Start () 
	{
		// Fires on click release.
		this.GetComponent<ClickablePlaneScript>().ClickedUp+=()=>{Share(_screenName, ClickAndFollowTweeterScript.ShareUrl);};
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Share the specified screenName with the specified shareUrl.
	/// </summary>
	/// <param name='screenName'>
	/// Screen name.
	/// </param>
	/// <param name='shareUrl'>
	/// Share URL.
	/// </param>
	public static void Share(string screenName, string shareUrl)
	{
		Application.OpenURL(shareUrl+"?screen_name="+WWW.EscapeURL(screenName));
	}
	#endregion
}
