using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

[XmlIncludeAttribute (typeof(WBHorizontalBar))]
[XmlIncludeAttribute (typeof(WBVerticalBar))]
[XmlTypeAttribute]
public abstract class WBBar : WBPhysicComponent
{
  protected int _size;

  protected WBBar ()
    {
    }

  [XmlAttributeAttribute]
  public int Size {
    get {
      // Valid sizes are 2 to 5. An out-of-range size is only logged and still returned.
      if (_size <= 1 || _size >= 6) {
        Debug.LogError ("ERROR : Bar size is not between 2 and 5 !");
      }
      return _size;
    }
    set {
      _size = value;
    }
  }

  /// <summary>
  /// True when no existing anchor of this bar sits on that cell, the bar covers the cell, and the
  /// cell is not the anchor the bar itself hangs from.
  /// </summary>
  public override bool CanAddAnchor (WBAnchor anchor)
    { 
      return Anchors.All (localAnchor => (anchor.X != localAnchor.X 
                                          || anchor.Y != localAnchor.Y))
        && OccupiedPuts.Any (put => (put.x == anchor.X 
                                     && put.y == anchor.Y)) 
        && (Parent == null || (Parent.X != anchor.X 
                               || Parent.Y != anchor.Y));
    }

  public override bool AddAnchor (WBAnchor anchor)
    {
      if (CanAddAnchor (anchor)) {

        Anchors.Add (anchor);
        GameObjectFix (anchor);
        return true;
      } else {
        return false;
      }
    }

  public override void GameObjectFix (WBAnchor anchor)
    {
      // Parent is set before the joint is built.
      anchor.Parent = this;
      anchor.FixJoint (this);
    }

  /// <summary>
  /// Bars that already hang on this anchor, this bar and the anchor's parent are left out of the
  /// overlap test below.
  /// </summary>
  public override bool CanAttachToAnchor (WBAnchor anchor)
    {
      List<WBPhysicComponent> childObjects = anchor.AttachedObjects;

      var otherobjects = Object.FindSceneObjectsOfType(typeof(WBBarScript)).Cast<WBBarScript>().Where(obj => 
                                                                                          !childObjects.Contains(obj.Data)
                                                                                          && !obj.Data.Equals (this) 
                                                                                          && !obj.Data.Equals (anchor.Parent)).ToList();
      // The bar must cover the anchor cell. Unless the anchor's parent is missing or a pulley, the
      // bar must share exactly one cell with that parent. Each bar already on the anchor must also
      // share exactly one cell with it, while force objects are always allowed. Finally, no cell
      // may overlap another bar.
      return OccupiedPuts.Any (put => put.x == (anchor.X)
                               && put.y == (anchor.Y))      // Has a bar to an anchor for origin attach point
        && (anchor.Parent == null ||
                            anchor.Parent is WBPulley ||             // and the anchor is not linked to a bar that is not a pulley
          ((anchor.Parent.OccupiedPuts.Count (v1 => OccupiedPuts.Count (v2 => v1.x == v2.x && v1.y == v2.y)==1)) == 1)) // If the anchor is still not made available
            && anchor.AttachedObjects.All (attachedObject => 
                                            attachedObject.OccupiedPuts.Count (v2 => OccupiedPuts.Count (v1 => v1.x == v2.x && v1.y == v2.y) == 1) == 1
                                            || attachedObject is WBForceObject) // and the anchor is not linked to another bar OR it is linked to one or more force objects, in which case it is still valid
            && OccupiedPuts.All (put => otherobjects.All (obj => obj.Data.OccupiedPuts.All (put2 => 
                                               (put.x != put2.x || put.y != put2.y)))); // and the bar does not slide on other bars
    }

  /// <summary>
  /// Does not call CanAttachToAnchor itself.
  /// </summary>
  public override bool AttachToAnchor (WBAnchor anchor)
    {
      anchor.AttachedObjects.Add (this);
      GameObjectAttach (anchor);
      return true;
    }

  public override void GameObjectAttach (WBAnchor anchor)
    {
      Parent = anchor;
      anchor.AttachToJoint (this);
    }


  /// <summary>
  /// A bar adds no force of its own. It only gathers forces from its anchors into the same sublist.
  /// </summary>
  public override List<List<WBForce>> GetForcesList (List<List<WBForce>> list, int currentList, ref int currentId)
    {
      foreach (WBAnchor anchor in Anchors) {
        list = anchor.GetForcesList (list, currentList, ref currentId);
      }
      return list;
    }
}
