using UnityEngine;

public class WBGlobalPivotScript : WBAnchorScript
{

  public GameObject _globalBar;
  public bool _globalBarInstanciated;

  public WBGlobalPivotScript ()
    {
      Data = new WBGlobalPivot (this);
    }

  new public WBGlobalPivot Data {
    get {
      return (WBGlobalPivot)base.Data;
    }
    set {
      base.Data = value;
    }
  }

  /// <summary>
  /// Replaces the prefab reference with a live copy. The flag lets OnDestroy know a copy exists.
  /// </summary>
  public void Start()
  {
    // Instantiates the bar
    _globalBar = (GameObject)Instantiate(_globalBar,transform.position,Quaternion.identity);
    _globalBarInstanciated = true;
    // In case this object is created on edit mode, the bar should be on the mouse pointer and not static
    if (GetComponent<FollowMouseSnapOnGrid>() != null)
    {
      _globalBar.AddComponent<FollowMouseSnapOnGrid>();
    }
  }

  /// <summary>
  /// Destroys the bar copy only if Start created it.
  /// </summary>
  public void OnDestroy()
  {
    if (_globalBarInstanciated)
    {
      Destroy(_globalBar);
    }
  }
}
