/*
 * Picks one of five background materials from the numbered level, one material per block of twelve
 * levels; custom levels keep their own material.
 */
using UnityEngine;

public class ChangePhasisBackgroundScript : MonoBehaviour {
	public Material[] _backgroundMaterials = null;
	
	#region Unity Functions
	void Start ()
	{
		// Level 13 gives (13-1)/12 = 1, the second material; levels 1 to 12 use the first.
		if (_backgroundMaterials != null && _backgroundMaterials.Length == 5 && renderer != null && !LoadScenePlay.CurrentLevel.StartsWith("custom_"))
			renderer.material = _backgroundMaterials[(int.Parse(LoadScenePlay.CurrentLevel)-1)/12];

	}
	#endregion
}
