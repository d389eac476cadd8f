/*
 * Anchor held in place against the world but free to turn about Z. FixJoint adds a joint with no
 * connected body; GetForcesList contributes a global force with two fresh unknowns at the pivot,
 * then lets each attached part add its own forces to the same list. Starting and stopping also
 * play or stop an optional speed-driven sound before the base recursion.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlType]
public class WBInitialGlobalPivot : WBAnchor
{

    public WBInitialGlobalPivot(WBSituatedObjectScript script)
    {
        Script = script;
    }

    public WBInitialGlobalPivot()
    {
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Joints/InitialGlobalPivot", typeof(GameObject)));
        WBInitialGlobalPivotScript script = gameObject.GetComponent<WBInitialGlobalPivotScript>();
        script.Data = this;
        Script = script;
    }

    override public bool FixJoint(WBPhysicComponent component)
    {
        base.FixJoint(component);

        // No connectedBody is set, so Unity ties this joint to the world frame.
        ConfigurableJoint cjoint = Script.gameObject.AddComponent<ConfigurableJoint>();
        cjoint.xMotion = ConfigurableJointMotion.Locked;
        cjoint.yMotion = ConfigurableJointMotion.Locked;
        cjoint.zMotion = ConfigurableJointMotion.Locked;
        cjoint.angularXMotion = ConfigurableJointMotion.Locked;
        cjoint.angularYMotion = ConfigurableJointMotion.Locked;
        cjoint.angularZMotion = ConfigurableJointMotion.Free;
        cjoint.anchor = Vector3.zero;

        // Returns true whatever the base call returned.
        return true;
    }

    override public List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId)
    {   
        int id = IdGenerator.Instance.GetNewID();
        int id2 = IdGenerator.Instance.GetNewID();
        // Each unknown has Coeff 1, Min and Max 0 and OppId -1, and IsGlobal marks the force; PX
        // and PY take the pivot's grid position.
        list[currentList].Add(new WBForce
        {
            // les coordonnées associées
            Decomposed = false,
            ForceObject = false, //as a result of a rocket or a fan?
            PX = X,
            PY = Y,
            X = new WBVar()
            {
                Coeff = 1,
                Id = id,
                Max = 0,
                Min = 0,
                OppId = -1
            },
            Y = new WBVar()
            {
                Coeff = 1,
                Id = id2,
                Max = 0,
                Min = 0,
                OppId = -1
            },
            IsGlobal = true
        });
        // Children share currentList, unlike WBLocalPivot, which opens a new list first; currentId
        // itself is not changed here.
        foreach (WBPhysicComponent child in AttachedObjects)
        {
            list = child.GetForcesList(list, currentList, ref currentId);
        }
        return list;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override bool StartRecursively()
    {
        // The sound is optional; without the component only the base recursion runs.
        var sound = Script.GetComponent<PlaySoundAlongSpeedScript>();
        if (sound != null) sound.Play();
        return base.StartRecursively();
    }

    public override bool StopRecursively()
    {
        var sound = Script.GetComponent<PlaySoundAlongSpeedScript>();
        if (sound != null) sound.Stop();
        return base.StopRecursively();
    }
}
