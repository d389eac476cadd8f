/*
 * Walks a tree of pivots and attached parts and locks every translational and rotational axis of
 * chosen ConfigurableJoints, making those joints rigid. Pivot visits lock some of their own joints
 * and then pass the visitor to each attached object. Pulley and bar visits only pass it on to
 * their anchors. Weights, balloons, pans, rockets and fans end a branch. The visitor keeps no
 * state, so one instance can walk any number of trees.
 */
using UnityEngine;
using System.Linq;
using System;

public class PivotRigidifierVisitor : IWBSituatedObjectVisitor
{

    /// <summary>
    /// A soft-rigid pivot keeps its joints free; only its attached objects are visited.
    /// </summary>
    public void Visit(WBSoftRigidPivot obj)
    {
        foreach (WBPhysicComponent comp in obj.AttachedObjects)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBLocalPivot obj)
    {
    	// GetComponents returns every joint on the pivot's object, so a pivot joined to several
    	// bodies is checked joint by joint.
    	ConfigurableJoint[] comps = obj.Script.GetComponents<ConfigurableJoint>();
    	for(int i = 0; i < comps.Count(); i++){
	    	// Only the joint whose connected body is the parent pivot's GameObject is locked;
	    	// joints to other bodies on the same object keep their motion.
	    	if(comps[i].connectedBody.gameObject == obj.Parent.Script.gameObject){
	    		RigifyAll(comps[i]);
	    	}
    	}
        // Children are visited after this pivot's joint is locked, so rigidity spreads from the
        // root outwards.
        foreach (WBPhysicComponent comp in obj.AttachedObjects)
        {
            comp.Accept(this);
        }
    }
    /// <summary>
    /// The initial global pivot's joints are left as they are; only its attached objects are
    /// visited.
    /// </summary>
    public void Visit(WBInitialGlobalPivot obj)
    {
        foreach (WBPhysicComponent comp in obj.AttachedObjects)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBGlobalPivot obj)
    {
    	ConfigurableJoint[] comps = obj.Script.GetComponents<ConfigurableJoint>();
    	for(int i = 0; i < comps.Count(); i++){
	    	// In Unity a joint with no connected body is attached to fixed world space, so only
	    	// the global pivot's joints to the world are locked.
	    	if(comps[i].connectedBody == null){
	    		RigifyAll(comps[i]);
	    	}
    	}
        foreach (WBPhysicComponent comp in obj.AttachedObjects)
        {
            comp.Accept(this);
        }
    }

//Nothing to do

    public void Visit(WBWeight obj)
    {}
    public void Visit(WBBalloon obj)
    {}
    public void Visit(WBPan obj)
    {}
    public void Visit(WBRocket obj)
    {}
    public void Visit(WBFan obj)
    {}

    /// <summary>
    /// Pulleys and bars own no joints of their own here; each anchor gets the visitor through its
    /// own Accept.
    /// </summary>
    public void Visit(WBPulley1 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBPulley2 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBPulley3 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBPulley4 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBVerticalBar2 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBVerticalBar3 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBVerticalBar4 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBVerticalBar5 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBHorizontalBar2 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBHorizontalBar3 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBHorizontalBar4 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }
    public void Visit(WBHorizontalBar5 obj)
    {
        foreach (WBAnchor comp in obj.Anchors)
        {
            comp.Accept(this);
        }
    }


    /// <summary>
    /// Locking all six axes removes relative translation and rotation between the two bodies.
    /// Limits, drives and the connected body are not touched.
    /// </summary>
    private static void RigifyAll(ConfigurableJoint joint){
    	joint.xMotion = ConfigurableJointMotion.Locked;
    	joint.yMotion = ConfigurableJointMotion.Locked;
    	joint.zMotion = ConfigurableJointMotion.Locked;
    	joint.angularXMotion = ConfigurableJointMotion.Locked;
    	joint.angularYMotion = ConfigurableJointMotion.Locked;
    	joint.angularZMotion = ConfigurableJointMotion.Locked;
    }    
}
