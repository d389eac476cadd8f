/*
 * Describes an anchor that holds its parent to the world while letting it turn about z. It drags
 * along a separate global bar object. FixJoint adds a second, world-side joint and parks the bar
 * on the pivot. The force list gets one global entry with fresh variables, followed by entries for
 * everything attached. Starting and stopping also play and stop a speed-driven sound when one is
 * present.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlTypeAttribute]
public class WBGlobalPivot : WBAnchor
{
  public WBGlobalPivot(WBSituatedObjectScript script)
  {
    Script = script;
  }
  public WBGlobalPivot()
  {
    var o = SoundManager.InstanciateAndSetVolume(Resources.Load("Joints/GlobalPivot", typeof(GameObject))) as GameObject;
    var script = o.GetComponent<WBGlobalPivotScript>();
    script.Data = this;
    Script = script;
  }

  /// <summary>
  /// After the base weld, the extra joint has no connectedBody, which Unity treats as a link to the
  /// world, with only z rotation free. The bar is then snapped onto the pivot and its
  /// FollowMouseSnapOnGrid is removed so it stops following the cursor.
  /// </summary>
  public override bool FixJoint(WBPhysicComponent component)
  {
    base.FixJoint(component);
    ConfigurableJoint joint = Script.gameObject.AddComponent<ConfigurableJoint>();
    joint.xMotion = ConfigurableJointMotion.Locked;
    joint.yMotion = ConfigurableJointMotion.Locked;
    joint.zMotion = ConfigurableJointMotion.Locked;
    joint.angularXMotion = ConfigurableJointMotion.Locked;
    joint.angularYMotion = ConfigurableJointMotion.Locked;
    joint.angularZMotion = ConfigurableJointMotion.Free;
    joint.anchor = Vector3.zero;
    var fms = ((WBGlobalPivotScript)Script)._globalBar.GetComponent<FollowMouseSnapOnGrid>();
    ((WBGlobalPivotScript)Script)._globalBar.transform.position = Script.transform.position;
    Object.Destroy(fms);
    return true;
  }

  public override List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId)
  {
    // IdSum is the variable associated to the Global Pivot
    int IdSumX = IdGenerator.Instance.GetNewID();
    // Two new ids are drawn on every call, so repeated calls create new variables rather than
    // reusing old ones.
    int IdSumY = IdGenerator.Instance.GetNewID();
    // Both bounds are 0, and IsGlobal marks this as the pivot's own entry instead of an applied
    // force.
    list[currentList].Add(new WBForce()
    {
      Decomposed = false,
      ForceObject = false,
      PX = X,
      PY = Y,
      X = new WBVar()
      {
        Coeff = 1,
        Id = IdSumX,
        Max = 0,
        Min = 0,
        OppId = -1
      },
      Y = new WBVar()
      {
        Coeff = 1,
        Id = IdSumY,
        Max = 0,
        Min = 0,
        OppId = -1
      },
      IsGlobal = true
    });
    // Each attached component appends its own forces to the same current list.
    foreach (WBPhysicComponent phys in AttachedObjects)
    {
      list = phys.GetForcesList(list, currentList, ref currentId);
    }
    return list;
  }

  public override void Accept(IWBSituatedObjectVisitor visitor)
  {
    visitor.Visit(this);
  }
  

  /// <summary>
  /// The sound starts before the base call makes the bodies non-kinematic.
  /// </summary>
  public override bool StartRecursively()
  {
    var playSoundAlongSpeedScript = Script.GetComponent<PlaySoundAlongSpeedScript>();
    if (playSoundAlongSpeedScript != null)
    {
      playSoundAlongSpeedScript.Play();
    }
    return base.StartRecursively();
  }

  public override bool StopRecursively()
  {
    var playSoundAlongSpeedScript = Script.GetComponent<PlaySoundAlongSpeedScript>();
    if (playSoundAlongSpeedScript != null)
    {
      playSoundAlongSpeedScript.Stop();
    }
    return base.StopRecursively();
  }
}
