/*
 * Base for parts placed on the grid and driven by physics. Each part carries a serialized list of
 * anchors and remembers, unserialized, the anchor it hangs from. Start and stop toggle the
 * rigidbody's kinematic flag and recurse through the carried anchors; deletion and release onto
 * the grid rely on the abstract attach checks subclasses supply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[XmlInclude(typeof(WBBar))]
[XmlInclude(typeof(WBPulley))]
[XmlType]
[XmlInclude(typeof(WBForceObject))]
public abstract class WBPhysicComponent : WBSituatedObject
{

    /// <summary>
    /// The anchor this part hangs from; DeleteComponent skips the detach step when it is null.
    /// </summary>
    WBAnchor _parent;

    [XmlIgnore]
    public abstract IEnumerable<Vector2> OccupiedPuts { get; }
    public abstract bool CanAddAnchor(WBAnchor anchor);
    public abstract bool AddAnchor(WBAnchor anchor);
    public abstract bool CanAttachToAnchor(WBAnchor anchor);
    public abstract bool AttachToAnchor(WBAnchor anchor);

    //fix an anchor without connecting it to a physic component
    public abstract void GameObjectFix(WBAnchor anchor);
    //Attach a physic component only to an anchor  
    public abstract void GameObjectAttach(WBAnchor anchor);

    private List<WBAnchor> _anchors = new List<WBAnchor>();

    public WBPhysicComponent()
    {
    }

    [XmlArray]
    public List<WBAnchor> Anchors
    {
        get { return _anchors; }
        set { _anchors = value; }
    }

    [XmlIgnore]
    public WBAnchor Parent
    {
        get { return _parent; }
        set { _parent = value; }
    }

    public virtual bool StartRecursively()
    {
        // Physics takes over the body; each carried anchor then starts, and true is returned
        // whatever they report.
        Script.rigidbody.isKinematic = false;
        foreach (WBAnchor anchor in this.Anchors)
        {
            anchor.StartRecursively();
        }
        return true;
    }

    public virtual bool StopRecursively()
    {
        Script.rigidbody.isKinematic = true;
        foreach (WBAnchor anchor in this.Anchors)
        {
            anchor.StopRecursively();
        }
        return true;
    }

    public override bool DeleteComponent()
    {
        // A part still carrying anchors cannot be deleted; those must go first.
        if (Anchors.Count != 0) return false;
        if (Parent != null)
        {
            Parent.AttachedObjects.Remove(this);
            // Only the parent's joints bound to this rigidbody are destroyed, leaving its other
            // attachments.
            var listJoint = Parent.Script.GetComponents<ConfigurableJoint>().Where(joint => joint.connectedBody == Script.rigidbody);

            foreach (ConfigurableJoint joint in listJoint)
            {
                UnityEngine.Object.Destroy(joint);
            }
        }
        UnityEngine.Object.Destroy(Script.gameObject);
        return true;
    }

    public override WBSituatedObjectScript CanReleaseOnGrid()
    {
        // Every anchor in the scene is tested; a part fits only when exactly one accepts it, so
        // zero or several matches give null.
        List<WBAnchorScript> list =
            UnityEngine.Object.FindSceneObjectsOfType(typeof (WBAnchorScript)).Cast<WBAnchorScript>().Where(
                anch => CanAttachToAnchor(anch.Data)).ToArray().ToList<WBAnchorScript>();

        if (list.Count() == 1)
        {
            return list.First();
        }
        return null;
    }

    public override bool ReleaseOnGrid()
    {
        var listAnchor =
            UnityEngine.Object.FindSceneObjectsOfType(typeof(WBAnchorScript)).Where(
                anch => CanAttachToAnchor(((WBAnchorScript)anch).Data)).ToArray().ToList<UnityEngine.Object>();

        // Same single-match rule; the attach result is returned.
        if (listAnchor.Count() == 1)
        {
            return AttachToAnchor(((WBAnchorScript) listAnchor.First()).Data);
        }
        return false;
    }

}
