/*
 * Lays out _iconNumbers icons in a grid under this object, one per custom level slot. For slots
 * whose level file is missing from the active profile's directory, it uses _alternateIcon when
 * that is set.
 */
using UnityEngine;
using System.IO;

public class GenerateEditLevelIconsScript : MonoBehaviour {

	public GameObject _editIcon;
	public GameObject _alternateIcon;

	public int _iconNumbers = 12;
	public float _minWidth = -6;
	public float _maxWidth = 6;
	public int _numIconPerLine = 4;
	public float _startHeight = 4;
	public float _heightPadding = 1;
	public bool _desactivated = true;

	// Use this for initialization
	void Start () {
		if ( _editIcon != null )
		{
			GenerateEditIconsScene();
		}
	}

	public void GenerateEditIconsScene()
	{
		// The spacing spreads each row evenly across the width: from -6 to 6 with 4 icons per row
		// it is 4, so x is -6, -2, 2 and 6.
		float pad = ( _maxWidth - _minWidth ) / (_numIconPerLine - 1);
		for ( int i = 0 ; i < _iconNumbers ; i++ )
		{
			Vector3 pos = new Vector3();
			pos.z = 0;
			pos.x = (i%_numIconPerLine)*pad + _minWidth;
			// Integer division gives the row, so the 12 default icons form rows at y 4, 5 and 6.
			pos.y = (i/_numIconPerLine)*_heightPadding + _startHeight;
			GenerateEditLevelIconAtPos(pos,i);
		}
	}

	public void GenerateEditLevelIconAtPos(Vector3 pos,int id)
	{
		// Argument 2 is the profile id and argument 1 the custom level number, one more than the
		// icon index, so the path reads profileDirectory_{profile}/lvl_custom_{index+1}.xml.
		string path = string.Format("{0}/profileDirectory_{2}/lvl_custom_{1}.xml",Application.persistentDataPath,id+1,WBProfileManager.Instance.ActiveProfile.ProfileId);

        GameObject editIcon = null;

		if (_alternateIcon != null && !File.Exists (path)) {
			editIcon = (GameObject)Instantiate (_alternateIcon, pos, Quaternion.identity);
		} else {
			editIcon = (GameObject)Instantiate (_editIcon, pos, Quaternion.identity);
		}
	
        editIcon.transform.parent = gameObject.transform;
        // Each icon's active state is set from _desactivated, which defaults to true.
        editIcon.SetActiveRecursively(_desactivated);
    }
}
