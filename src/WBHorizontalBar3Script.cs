using UnityEngine;

/// <summary>
/// Creates its WBHorizontalBar3 data in the constructor, so Data exists before any Unity
/// callback.
/// </summary>
public class WBHorizontalBar3Script : WBHorizontalBarScript
{
  public WBHorizontalBar3Script ()
    {
      Data = new WBHorizontalBar3 (this);
    }

  new public WBHorizontalBar3 Data {
    get {
      return (WBHorizontalBar3)base.Data;
    }
    set {
      base.Data = value;
    }
  }
}
