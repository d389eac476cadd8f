/*
 * The fan's component creates its own WBFan data in its constructor and casts Data to that type.
 */
using UnityEngine;

public class WBFanScript : WBOrientedForceObjectScript
{
  public WBFanScript ()
    {
      Data = new WBFan (this);
    }

  new public WBFan Data {
    get {
      return (WBFan)base.Data;
    }
    set {
      base.Data = value;
    }
  }
}
