/*
 * Walks a structure from any pivot through attached objects and the anchors of bars and pulleys.
 * On the relevant ConfigurableJoints it locks all linear motion and rotation about x and y,
 * leaving rotation about z free. Each node's Accept sends it back to the matching Visit overload,
 * so the recursion follows the tree. Weights, balloons, pans, rockets and fans are leaves that are
 * visited but left unchanged.
 */
using UnityEngine;
using System.Linq;

public class PivotDeRigidifierVisitor : IWBSituatedObjectVisitor {
	
	/// <summary>
	/// Soft rigid pivots keep their joints as they are; only their attached objects are visited.
	/// </summary>
	public void Visit (WBSoftRigidPivot obj)
	{
		foreach( WBPhysicComponent childJoint in obj.AttachedObjects)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBLocalPivot obj)
	{
		ConfigurableJoint[] existingJoints = obj.Script.GetComponents<ConfigurableJoint>();
		for (int i = 0; i<(existingJoints.Count());i++) {
			// Only joints whose connected body belongs to the parent's object are changed; joints
			// to other bodies keep their settings.
			if (existingJoints[i].connectedBody.gameObject == obj.Parent.Script.gameObject) {
				AllowOnlyZAngularMotion( existingJoints[i]);
			}
		}

		foreach( WBPhysicComponent childJoint in obj.AttachedObjects)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBInitialGlobalPivot obj)
	{
		ConfigurableJoint[] existingJoints = obj.Script.GetComponents<ConfigurableJoint>();
		for (int i = 0; i<(existingJoints.Count());i++) {
			// A joint with no connected body is anchored to the world, so these joints pin the
			// pivot in place while letting it spin about z.
			if (existingJoints[i].connectedBody == null) {
				AllowOnlyZAngularMotion( existingJoints[i]);
			}
		}

		foreach( WBPhysicComponent childJoint in obj.AttachedObjects)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBGlobalPivot obj)
	{
		// Same rule as the initial global pivot: only world-anchored joints are changed.
		ConfigurableJoint[] existingJoints = obj.Script.GetComponents<ConfigurableJoint>();
		for (int i = 0; i<(existingJoints.Count());i++) {
			if (existingJoints[i].connectedBody == null) {
				AllowOnlyZAngularMotion( existingJoints[i]);
			}
		}
		
		foreach( WBPhysicComponent childJoint in obj.AttachedObjects)
		{
			childJoint.Accept(this);
		}
	}
	
	public void Visit (WBWeight obj)
	{
	}

	public void Visit (WBBalloon obj)
	{
	}

	public void Visit (WBPan obj)
	{
	}
	
	public void Visit (WBRocket obj)
	{
	}

	public void Visit (WBFan obj)
	{
	}

	/// <summary>
	/// Pulleys and bars have no joints changed here; the walk just continues through each of their
	/// anchors.
	/// </summary>
	public void Visit (WBPulley1 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBPulley2 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBPulley3 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBPulley4 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBVerticalBar2 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}
	
	public void Visit (WBVerticalBar3 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBVerticalBar4 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBVerticalBar5 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	public void Visit (WBHorizontalBar2 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}
	
	public void Visit (WBHorizontalBar3 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}
	
	public void Visit (WBHorizontalBar4 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}
	
	public void Visit (WBHorizontalBar5 obj)
	{
		foreach( WBAnchor childJoint in obj.Anchors)
		{
			childJoint.Accept(this);
		}
	}

	/// <summary>
	/// Changes the passed joint in place; settings other than these six motion modes, such as
	/// limits and drives, are left as they are.
	/// </summary>
	static void AllowOnlyZAngularMotion (ConfigurableJoint joint) {
		joint.xMotion = ConfigurableJointMotion.Locked;
		joint.yMotion = ConfigurableJointMotion.Locked;
		joint.zMotion = ConfigurableJointMotion.Locked;
		joint.angularXMotion = ConfigurableJointMotion.Locked;
		joint.angularYMotion = ConfigurableJointMotion.Locked;
		joint.angularZMotion = ConfigurableJointMotion.Free;
	}
	
}
