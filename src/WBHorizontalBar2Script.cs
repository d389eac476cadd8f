/*
 * The component creates its WBHorizontalBar2 data in its constructor, so Data is set before any
 * Unity callback runs.
 */
using UnityEngine;

public class WBHorizontalBar2Script : WBHorizontalBarScript
{
  public WBHorizontalBar2Script ()
    {
      Data = new WBHorizontalBar2 (this);
    }

  new public WBHorizontalBar2 Data {
    get {
      return (WBHorizontalBar2)base.Data;
    }
    set {
      base.Data = value;
    }
  }
}
