/*
 * Describes a fan, an oriented force object whose ForceValue is bounded between 10 and 80. It
 * occupies its own cell plus a row of three cells one step away, on the side opposite its
 * orientation. As with the balloon, one constructor wraps an existing script, and the other
 * instantiates the prefab and links both objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class WBFan : WBOrientedForceObject
{
  public WBFan(WBSituatedObjectScript script)
  {
    Script = script;
  }
  public WBFan()
  {
    // Loads the fan prefab and binds it to this data before Script is set, so both sides reference
    // each other.
    var o = SoundManager.InstanciateAndSetVolume(Resources.Load("ForceObjects/Fan", typeof(GameObject))) as GameObject;
    var script = o.GetComponent<WBFanScript>();
    script.Data = this;
    Script = script;
  }

  [XmlIgnore]
  public override int ObjectMinValue
  {
    get { return 10; }
  }

  [XmlIgnore]
  public override int ObjectMaxValue
  {
    get { return 80; }
  }


  /// <summary>
  /// For up, the cells are (X,Y), (X,Y-1), (X-1,Y-1) and (X+1,Y-1), a row of three below the fan.
  /// Down, left and right mirror this pattern, and any other Orientation value yields no cells.
  /// </summary>
  [XmlIgnore]
  public override IEnumerable<Vector2> OccupiedPuts
  {
    get
    {
      switch (Orientation)
      {
        case WBOrientation.up:
          yield return new Vector2(X, Y);
          yield return new Vector2(X, Y - 1);
          yield return new Vector2(X - 1, Y - 1);
          yield return new Vector2(X + 1, Y - 1);
          break;
        case WBOrientation.down:
          yield return new Vector2(X, Y);
          yield return new Vector2(X, Y + 1);
          yield return new Vector2(X - 1, Y + 1);
          yield return new Vector2(X + 1, Y + 1);
          break;
        case WBOrientation.left:
          yield return new Vector2(X, Y);
          yield return new Vector2(X + 1, Y);
          yield return new Vector2(X + 1, Y - 1);
          yield return new Vector2(X + 1, Y + 1);
          break;
        case WBOrientation.right:
          yield return new Vector2(X, Y);
          yield return new Vector2(X - 1, Y);
          yield return new Vector2(X - 1, Y - 1);
          yield return new Vector2(X - 1, Y + 1);
          break;
      }
    }
  }

  public override void Accept(IWBSituatedObjectVisitor visitor)
  {
    visitor.Visit(this);
  }
}
