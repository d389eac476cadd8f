/*
 * Provides the base for joints that link physics components. An anchor keeps a list of components
 * hanging from it and an optional parent component that it is welded to. Starting and stopping
 * walk down that tree, switching each rigidbody between physics and kinematic. FixJoint welds the
 * anchor to its parent, and AttachToJoint joins a child to it. Before placing itself on the grid,
 * an anchor searches the scene for physics components that accept it, and it goes ahead only when
 * exactly one does.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[XmlInclude(typeof (WBLocalPivot))]
[XmlInclude(typeof (WBGlobalPivot))]
[XmlInclude(typeof (WBInitialGlobalPivot))]
[XmlTypeAttribute]
[XmlInclude(typeof (WBSoftRigidPivot))]
public abstract class WBAnchor : WBSituatedObject
{
  /// <summary>
  /// Components hanging from this anchor; while this list is non-empty, DeleteComponent refuses to
  /// remove the anchor.
  /// </summary>
  private List<WBPhysicComponent> _attachedObjects;
  private WBPhysicComponent _parent;

  public WBAnchor()
  {
    AttachedObjects = new List<WBPhysicComponent>();
  }

  [XmlArray]
  public List<WBPhysicComponent> AttachedObjects
  {
    get { return _attachedObjects; }
    set { _attachedObjects = value; }
  }

  /// <summary>
  /// Parent is not written to XML; a bar sets it in its GameObjectFix when it takes this anchor.
  /// </summary>
  [XmlIgnore]
  public WBPhysicComponent Parent
  {
    get { return _parent; }
    set { _parent = value; }
  }


  /// <summary>
  /// Deletion is refused while anything hangs from the anchor, so children must be removed first;
  /// otherwise the anchor leaves its parent's Anchors list and its game object is destroyed.
  /// </summary>
  public override bool DeleteComponent()
  {
    if (AttachedObjects.Count != 0)
      return false;
    if (Parent != null)
      Parent.Anchors.Remove(this);
    Object.Destroy(Script.gameObject);
    return true;
  }

  /// <summary>
  /// Clearing isKinematic hands this body to the physics engine; each attached component then
  /// starts its own subtree, so one call starts everything below the anchor.
  /// </summary>
  public virtual bool StartRecursively()
  {
    Script.rigidbody.isKinematic = false;
    foreach (WBPhysicComponent o in AttachedObjects)
      o.StartRecursively();
    return true;
  }

  public virtual bool StopRecursively()
  {
    Script.rigidbody.isKinematic = true;
    foreach (WBPhysicComponent o in AttachedObjects)
      o.StopRecursively();
    return true;
  }

  /// <summary>
  /// Moves the anchor to the component's z so both bodies share a depth, then adds a joint with all
  /// six motions locked, welding the anchor's origin to the component's rigidbody.
  /// </summary>
  public virtual bool FixJoint(WBPhysicComponent component)
  {
    Script.transform.position = new Vector3(Script.transform.position.x, Script.transform.position.y,
                                            component.Script.transform.position.z);
    ConfigurableJoint joint = Script.gameObject.AddComponent<ConfigurableJoint>();
    joint.xMotion = ConfigurableJointMotion.Locked;
    joint.yMotion = ConfigurableJointMotion.Locked;
    joint.zMotion = ConfigurableJointMotion.Locked;
    joint.angularXMotion = ConfigurableJointMotion.Locked;
    joint.angularYMotion = ConfigurableJointMotion.Locked;
    joint.angularZMotion = ConfigurableJointMotion.Locked;
    joint.anchor = Vector3.zero;
    joint.connectedBody = component.Script.rigidbody;
    return true;
  }

	/// <summary>
	/// Moves the child onto the anchor's z instead; each call adds a separate joint, so an anchor
	/// with three children carries three joints.
	/// </summary>
	public virtual bool AttachToJoint(WBPhysicComponent child)
	{
		child.Script.transform.position = new Vector3(child.Script.transform.position.x, child.Script.transform.position.y,
		                                            Script.transform.position.z);
		ConfigurableJoint joint = Script.gameObject.AddComponent<ConfigurableJoint>();
		joint.xMotion = ConfigurableJointMotion.Locked;
		joint.yMotion = ConfigurableJointMotion.Locked;
		joint.zMotion = ConfigurableJointMotion.Locked;
		joint.angularXMotion = ConfigurableJointMotion.Locked;
		joint.angularYMotion = ConfigurableJointMotion.Locked;
		// Rotation about z stays free only for force objects that are not oriented, such as a
		// balloon; a fan, as an oriented force object, stays fully locked.
		if (child is WBForceObject && !(child is WBOrientedForceObject))
			joint.angularZMotion = ConfigurableJointMotion.Free;
		else
			joint.angularZMotion = ConfigurableJointMotion.Locked;

		joint.anchor = Vector3.zero;
		joint.connectedBody = child.Script.rigidbody;
		return true;
	}
	/// <summary>
	/// Returns the single component script that would accept this anchor, or null when none or
	/// several would.
	/// </summary>
	public override WBSituatedObjectScript CanReleaseOnGrid()
	{
		var list = Object.FindSceneObjectsOfType(typeof(WBPhysicComponentScript))
			.Where(pc => (pc as WBPhysicComponentScript).Data.CanAddAnchor(this))
				.Cast<WBSituatedObjectScript> ().ToArray ();

		int n = Enumerable.Count (list);
		// If the number of local size proper bars is more than 1, we do not release, waiting for the player to decide which will be the bar.
		if (n != 1) 
			return null;
		return Enumerable.First (list);
	}
	/// <summary>
	/// The first query counts candidates without side effects; with two or more candidates it stops
	/// before any bar is changed.
	/// </summary>
	public override bool ReleaseOnGrid()
	{
		var list = Object.FindSceneObjectsOfType(typeof(WBPhysicComponentScript))
			.Where(pc => (pc as WBPhysicComponentScript).Data.CanAddAnchor(this));
		int n = Enumerable.Count(list);
		if (n >= 2) return false;
		// Where is lazy, so the Count below is what actually runs AddAnchor on every scene
		// component, and with it the joint creation; the result is true only when exactly one
		// accepted.
		var list2 = Object.FindSceneObjectsOfType(typeof(WBPhysicComponentScript))
			.Where(pc => (pc as WBPhysicComponentScript).Data.AddAnchor(this));
		n = Enumerable.Count(list2);
		if (n >= 2)
		{
			Debug.LogError("Something is clearly wrong here : add Anchor to two bars simultaneously !");
		}
		return n == 1;
	}
}
