/*
 * Describes a horizontal bar of size 2. The parameterless constructor instantiates the prefab and
 * links script and data to each other, while the other constructor wraps an existing script.
 */
using UnityEngine;
using System.Xml.Serialization;

public class WBHorizontalBar2 : WBHorizontalBar
{
  public WBHorizontalBar2()
  {
    Size = 2;
    var o = SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/HorizontalBars/HorizontalBar2", typeof(GameObject))) as GameObject;
    var script = o.GetComponent<WBHorizontalBar2Script>();
    script.Data = this;
    Script = script;
  }

  public WBHorizontalBar2(WBSituatedObjectScript script)
  {
    Script = script;
    Size = 2;
  }

  public override void Accept(IWBSituatedObjectVisitor visitor)
  {
    visitor.Visit(this);
  }
}
