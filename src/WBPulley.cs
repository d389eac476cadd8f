/*
 * Models a pulley as a cross of five grid cells, reaching Size cells out from its centre in each
 * direction. It decides where anchors may sit on it and whether it may hang from an anchor.
 * Attaching and fixing link the data objects and call the anchor's joint methods. Force collection
 * passes straight through to the pulley's anchors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
 
[XmlInclude(typeof(WBPulley1))]
[XmlInclude(typeof(WBPulley2))]
[XmlInclude(typeof(WBPulley3))]
[XmlInclude(typeof(WBPulley4))]
[XmlTypeAttribute()]
public abstract class WBPulley : WBPhysicComponent
{
    protected int _size;
    protected WBPulley() {}
    [XmlAttribute]
    public int Size
    {
        get
        {
            // Only sizes 1 to 4 pass; any other value is logged but still returned.
            if (_size <= 0 || _size >= 5)
            {
                Debug.LogError("ERROR : Bar size is not between 1 and 4 !");
            }
            return _size;
        }
        set
        {
            _size = value;
        }
    }

    /// <summary>
    /// The anchor's cell must be free of existing anchors, be one of the five pulley cells, and not
    /// be the cell of the anchor the pulley hangs from.
    /// </summary>
    public override bool CanAddAnchor(WBAnchor anchor)
    {
        return Anchors.All(localAnchor =>
        (anchor.X != localAnchor.X || anchor.Y != localAnchor.Y)) 
            && OccupiedPuts.Any(put => put.x == anchor.X && put.y == anchor.Y)
            && (Parent == null || ((Parent.X != anchor.X || Parent.Y != anchor.Y)));
    }

    public override bool AddAnchor(WBAnchor anchor)
    {
        if (CanAddAnchor(anchor))
        {
            Anchors.Add(anchor);
            GameObjectFix(anchor);
            return true;
        }
        return false;
    }

    public override void GameObjectFix(WBAnchor anchor)
    {
        anchor.Parent = this;
        anchor.FixJoint(this);
    }

    public override bool CanAttachToAnchor(WBAnchor anchor)
    {
        List<WBPhysicComponent> childObjects = anchor.AttachedObjects;
        // Scene bars other than this anchor's children, this pulley and the anchor's parent; the
        // pulley must not overlap any of them.
        List<WBBarScript> otherobjects = Object.FindSceneObjectsOfType(typeof(WBBarScript)).Cast<WBBarScript>()
            .Where(obj => !childObjects.Contains(obj.Data) 
            && !obj.Data.Equals(this) && !obj.Data.Equals(anchor.Parent)).ToList();

        // Each object already on the anchor must share exactly one cell with the pulley, unless it
        // is a force object.
        return OccupiedPuts.Any(put => put.x == anchor.X && put.y == anchor.Y) 
             && anchor.AttachedObjects.All(
            obj => obj.OccupiedPuts.Count(v3 => OccupiedPuts.Count(v4 => v3.x == v4.x && v3.y == v4.y) == 1) == 1
            || obj is WBForceObject)
             && OccupiedPuts.All(put => otherobjects.All(
             obj => obj.Data.OccupiedPuts.All(put2 => put.x != put2.x || put.y != put2.y)));
    }

    public override bool AttachToAnchor(WBAnchor anchor)
    {
		// Does not run CanAttachToAnchor itself.
		anchor.AttachedObjects.Add(this);
        GameObjectAttach(anchor);
        return true;
    }

    public override void GameObjectAttach(WBAnchor anchor)
    {
        Parent = anchor;
        anchor.AttachToJoint(this);
    }

    public override List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId)
    {
        foreach (WBAnchor anchor in Anchors)
        {
            list = anchor.GetForcesList(list, currentList, ref currentId);
        }
        return list;
    }

    [XmlIgnore]
    public override IEnumerable<Vector2> OccupiedPuts
    {
        get
        {
            // Example: X=3, Y=2, Size=2 yields (3,2), (5,2), (1,2), (3,4), (3,0).
            yield return new Vector2(X, Y);
            yield return new Vector2(X + Size, Y);
            yield return new Vector2(X - Size, Y);
            yield return new Vector2(X, Y + Size);
            yield return new Vector2(X, Y - Size);
        }
    }
}
