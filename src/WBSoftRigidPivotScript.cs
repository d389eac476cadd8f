/*
 * Component side of the pivot: its constructor creates matching WBSoftRigidPivot data, and Data is
 * exposed with that type.
 */
using UnityEngine;

public class WBSoftRigidPivotScript : WBAnchorScript
{
    public WBSoftRigidPivotScript() : base()
    {
        Data = new WBSoftRigidPivot(this);
    }

    public new WBSoftRigidPivot Data
    {
        get
        {
            return (WBSoftRigidPivot)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
