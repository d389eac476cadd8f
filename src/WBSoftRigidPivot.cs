/*
 * Defines a pivot anchor that can wrap an existing script or instantiate the SoftRigidPivot joint
 * prefab and link to it. Its force collection forwards to every attached object, threading the
 * list and currentId through each call. Calls from a parent such as a pulley therefore descend the
 * whole hanging structure.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
 
public class WBSoftRigidPivot : WBAnchor
{
    public WBSoftRigidPivot(WBSituatedObjectScript script)
    {
        Script = script;
    }

    public WBSoftRigidPivot()
    {
        var cube = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Joints/SoftRigidPivot", typeof(GameObject)));
        var script = cube.GetComponent<WBSoftRigidPivotScript>();
        script.Data = this;
        Script = script;
    }

    public override List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId)
    {
        foreach (WBPhysicComponent obj in AttachedObjects)
        {
            list = obj.GetForcesList(list, currentList, ref currentId);
        }
        return list;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
