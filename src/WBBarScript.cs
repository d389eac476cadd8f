/*
 * Narrows the inherited Data to WBBar by a cast, which throws if a non-bar is stored.
 */
using UnityEngine;

public class WBBarScript : WBPhysicComponentScript
{

  new public WBBar Data {
    get {
      return (WBBar)base.Data;
    }
    set {
      base.Data = value;
    }
  }
}
