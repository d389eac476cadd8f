/*
 * Narrows the inherited Data to WBForceObject by a cast, which throws if another type is stored.
 */
using UnityEngine;

public abstract class WBForceObjectScript : WBPhysicComponentScript
  {
  protected WBForceObjectScript () {}

  new public WBForceObject Data {
    get {
      return (WBForceObject)base.Data;
    }
    set {
      base.Data = value;
    }
  }
}
