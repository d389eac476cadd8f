/*
 * Shows the numbered level ID on a text mesh at start, and blanks it in edit mode or for custom
 * levels.
 */
using UnityEngine;

public class ShowLvlIDScript : MonoBehaviour {
	public TextMesh _lvlIDText = null;
	
	#region Unity Functions
	void Start ()
	{
		if(_lvlIDText != null)
		{
			if(GUIScriptPlay.EditModeStatic || LoadScenePlay.CurrentLevel.StartsWith("custom"))
				_lvlIDText.text = string.Empty;
			else
				_lvlIDText.text = LoadScenePlay.CurrentLevel;
		}
	}
		
	void Update () 
	{
	
	}
	#endregion
}
