/*
 * Describes a balloon force object that pushes straight up with its ForceValue, which is bounded
 * between 5 and 50. It occupies three stacked grid cells starting at its own position. One
 * constructor wraps an existing script; the other instantiates the prefab and links data and
 * script to each other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlTypeAttribute]
public class WBBalloon : WBForceObject
{
  public WBBalloon(WBSituatedObjectScript script)
  {
    Script = script;
  }
  /// <summary>
  /// Sets script.Data before Script so that the prefab's component and this data object point at
  /// each other.
  /// </summary>
  public WBBalloon()
  {
    var o = SoundManager.InstanciateAndSetVolume(Resources.Load("ForceObjects/Balloon", typeof(GameObject))) as GameObject;
    var script = o.GetComponent<WBBalloonScript>();
    script.Data = this;
    Script = script;
  }


  [XmlIgnore]
  public override int ObjectMinValue
  {
    get { return 5; }
  }

  [XmlIgnore]
  public override int ObjectMaxValue
  {
    get { return 50; }
  }

  /// <summary>
  /// The force acts on y only; for example, ForceValue 20 gives (0, 20).
  /// </summary>
  [XmlIgnore]
  public override Vector2 Force
  {
    get { return new Vector2(0, ForceValue); }
  }

  [XmlIgnore]
  public override Vector2 ForceMax
  {
    get { return new Vector2(0, ForceValueMax); }
  }

  /// <summary>
  /// Yields (X,Y), (X,Y+1) and (X,Y+2), which is the balloon and the two cells above it.
  /// </summary>
  [XmlIgnore]
  public override IEnumerable<Vector2> OccupiedPuts
  {
    get
    {
      yield return new Vector2(X, Y);
      yield return new Vector2(X, Y + 1);
      yield return new Vector2(X, Y + 2);
    }
  }

  public override void Accept(IWBSituatedObjectVisitor visitor)
  {
    visitor.Visit(this);
  }
}
