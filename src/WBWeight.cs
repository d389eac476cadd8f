/*
 * Weight data holding the pan it belongs to and a serialized effective weight. It cannot be
 * released on the grid: CanReleaseOnGrid gives null and ReleaseOnGrid gives false. Deletion always
 * reports success, and it adds nothing to the force lists, which come back unchanged.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
 
[XmlTypeAttribute()]
public class WBWeight : WBSituatedObject
{
    private WBPan _parent;
    private int _effectiveWeight;

    public WBWeight() { }

    public WBPan Parent
    {
        get { return _parent; }
        set { _parent = value; }
    }

    [XmlAttribute]
    public int EffectiveWeight
    {
        get { return _effectiveWeight; }
        set { _effectiveWeight = value; }
    }

    public override WBSituatedObjectScript CanReleaseOnGrid()
    {
        return null;
    }

    public override bool ReleaseOnGrid()
    {
        return false;
    }

    public override bool DeleteComponent()
    {
        return true;
    }

    public override List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId)
    {
        return list;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
