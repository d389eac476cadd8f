using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class WBLocalPivot : WBAnchor
{
    [XmlIgnore] public ConfigurableJoint _worldFixedJoint;

    public WBLocalPivot(WBSituatedObjectScript script)
    {
        Script = script;
    }

    public WBLocalPivot()
    {
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Joints/LocalPivot", typeof(GameObject)));
        WBLocalPivotScript script = gameObject.GetComponent<WBLocalPivotScript>();
        script.Data = this;
        Script = script;
    }

    /// <summary>
    /// Joins this pivot to the part's rigidbody with only rotation about Z free, so the pivot and the
    /// part turn around each other.
    /// </summary>
    override public bool FixJoint(WBPhysicComponent component)
    {
        // Z always ends 0.3 below the component's Z, whatever it was before. X and Y are kept.
        var p = Script.transform.position;
        Script.transform.position = new Vector3(p.x, p.y, component.Script.transform.position.z - 0.3f);

        ConfigurableJoint cjoint = Script.gameObject.AddComponent<ConfigurableJoint>();
        cjoint.xMotion = ConfigurableJointMotion.Locked;
        cjoint.yMotion = ConfigurableJointMotion.Locked;
        cjoint.zMotion = ConfigurableJointMotion.Locked;
        cjoint.angularXMotion = ConfigurableJointMotion.Locked;
        cjoint.angularYMotion = ConfigurableJointMotion.Locked;
        cjoint.angularZMotion = ConfigurableJointMotion.Free;
        cjoint.anchor = Vector3.zero;
        cjoint.connectedBody = component.Script.rigidbody;

        return true;
    }

    /// <summary>
    /// Adds the pivot's two unknowns to the parent's list. It then opens a new list where the same
    /// unknowns reappear through OppId with coefficient -1, and the children fill that list.
    /// </summary>
    override public List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId)
    {
        int id = IdGenerator.Instance.GetNewID();
        int id2 = IdGenerator.Instance.GetNewID();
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
            }
        });

        // From here on, children write only to the new list. The caller's currentList is a value
        // copy and stays unchanged.
        list.Add(new List<WBForce>()); // ajoute la liste de de propagation
        currentList = list.Count - 1;

        // Id stays 0 in these vars; they refer to id and id2 only through OppId.
        list[currentList].Add(new WBForce
        {
            // les coordonnées associées
            Decomposed = false,
            ForceObject = false, //as a result of a rocket or a fan?
            PX = X,
            PY = Y,

            X = new WBVar()
            {
                Coeff = -1,
                Id = 0,
                Max = 0,
                Min = 0,
                OppId = id
            },
            Y = new WBVar()
            {
                Coeff = -1,
                Id = 0,
                Max = 0,
                Min = 0,
                OppId = id2
            },
        });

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
        // The sound component is optional, so prefabs without it start silently.
        var sound = Script.GetComponent<PlaySoundAlongSpeedScript>();
        if(sound != null) sound.Play();
        return base.StartRecursively();
    }

    public override bool StopRecursively()
    {
        var sound = Script.GetComponent<PlaySoundAlongSpeedScript>();
        if (sound != null) sound.Stop();
        return base.StopRecursively();
    }
}
