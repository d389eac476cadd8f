/*
 * The balloon's component builds its own WBBalloon in its constructor and casts the inherited Data
 * to that type.
 */
using UnityEngine;

public class WBBalloonScript : WBForceObjectScript
{
  public WBBalloonScript ()
    {
      Data = new WBBalloon (this);
    }

  new public WBBalloon Data {
    get {
      return (WBBalloon)base.Data;
    }
    set {
      base.Data = value;
    }
  }
}
