/*
 * Provides the base for objects that push with a constant force. It keeps ForceValue and
 * ForceValueMax clamped to the range each subclass declares. Every change refreshes the digit
 * display, strength animations and the ConstantForce component. Fixed locks editing and collapses
 * the range to the current value. A force object never holds anchors; it hangs from an anchor on
 * its own cell and adds one WBForce, keyed by IdX and IdY, to the force lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

[XmlIncludeAttribute (typeof(WBOrientedForceObject))]
[XmlIncludeAttribute (typeof(WBBalloon))]
[XmlIncludeAttribute (typeof(WBPan))]
[XmlTypeAttribute]
public abstract class WBForceObject : WBPhysicComponent
{
    
  private int _forceValue;
  /// <summary>
  /// Starts at 99, above both subclass maxima shown, but every assignment through the setter clamps
  /// it into range.
  /// </summary>
  private int _forceValueMax = 99;
  private bool _fixed;

  protected WBForceObject () {
  }

  [XmlAttributeAttribute]
  public bool Fixed {
    get {
      return _fixed;
    }
    // Setting true disables editing scripts and pins the maximum to the current value; setting
    // false re-enables them, resetting the value to the minimum and the maximum to the top of the
    // range.
    set {
      if (value) {
        foreach (var s in Script.GetComponentsInChildren<DisableEditScript>()) {
          s.Disable ();
        }
        ForceValueMax = ForceValue;
      } else {
        foreach (var s in Script.GetComponentsInChildren<DisableEditScript>()) {
          s.Enable ();
        }
        ForceValue = ObjectMinValue;
        ForceValueMax = ObjectMaxValue;
      }
      _fixed = value;
    }
  }

  [XmlIgnore]
  public abstract int ObjectMinValue {
    get;
  }

  [XmlIgnore]
  public abstract int ObjectMaxValue {
    get;
  }

  [XmlIgnore]
  public abstract Vector2 Force {
    get;
  }

  [XmlIgnore]
  public abstract Vector2 ForceMax {
    get;
  }

  /// <summary>
  /// IdX and IdY are 0 until AttachToAnchor draws fresh ids, so saved ids survive reattachment.
  /// </summary>
  [XmlAttributeAttribute]
  public int IdX { get; set; }

  [XmlAttributeAttribute]
  public int IdY { get; set; }

  [XmlAttributeAttribute]
  public virtual int ForceValue {
    get {
      return _forceValue;
    }
    // Clamps to the subclass range, but compares the raw value with the maximum. For a balloon,
    // setting 70 stores 50, raises ForceValueMax via its own clamp to 50, then updates animations,
    // digits and the force, which needs a ConstantForce component.
    set {
      int oldvalue = _forceValue;
      if (value < ObjectMinValue || value > ObjectMaxValue) {
        _forceValue = Mathf.Clamp (value, ObjectMinValue, ObjectMaxValue);
      } else {
        _forceValue = value;
      }
      if (value > ForceValueMax) {
        ForceValueMax = value;
      }
      foreach (var s in Script.GetComponentsInChildren<ModifyStrenghtAnimScript>()) {
        s.ChangedStrenght (this, oldvalue, _forceValue);
      }
      ChangeDigits ();
      Script.gameObject.GetComponent<ConstantForce>().relativeForce = new Vector3(Force.x, Force.y, 0);
    }
  }

  /// <summary>
  /// Each DigitScript shows its renderer only when the digit at its place value equals its own
  /// digit; for ForceValue 37, factor 10 gives 3 and factor 1 gives 37 % 10 = 7. A factor of 0 ends
  /// the whole loop, leaving later digits untouched.
  /// </summary>
  private void ChangeDigits() 
  {
    if (Script == null) {
      return;
    }

    foreach (var d in Script.gameObject.GetComponentsInChildren<DigitScript>()) {
      if (d._factor == 0) {
        return;
      }
      int mod = ForceValue / d._factor;
      if (mod >= 10) {
        mod = mod % 10;
      }
      d.renderer.enabled = mod == d._digit;
    }
  }

  [XmlAttributeAttribute]
  public virtual int ForceValueMax {
    get {
      return _forceValueMax;
    }
    // A raw value below ForceValue drags ForceValue down too; with ForceValue 30, setting 20 makes
    // both 20, and the recursion stops because 20 is not above the new maximum.
    set {
      if (value < ObjectMinValue || value > ObjectMaxValue) {
        _forceValueMax = Mathf.Clamp (value, ObjectMinValue, ObjectMaxValue);
      } else {
        _forceValueMax = value;
      }
      if (value < ForceValue) {
        ForceValue = value;
      }
      ChangeDigits ();
      Script.gameObject.GetComponent<ConstantForce>().relativeForce = new Vector3(Force.x, Force.y, 0);
    }
  }

  /// <summary>
  /// Force objects never carry anchors; AddAnchor refuses likewise.
  /// </summary>
  public override bool CanAddAnchor (WBAnchor anchor)
  {
    return false;
  }

  /// <summary>
  /// The anchor must sit on this object's cell, must not already hold a force object, and no other
  /// force object in the scene may cover that cell.
  /// </summary>
  public override bool CanAttachToAnchor (WBAnchor anchor)
  {
    return anchor.X == X && anchor.Y == Y && // in the same position as the anchor
                                             // and there is no other force object on this anchor
      anchor.AttachedObjects.All(elt => !(elt is WBForceObject)) &&
      // and the force object does not slide on another one
      Object.FindSceneObjectsOfType(typeof(WBForceObjectScript)).Cast<WBForceObjectScript>().All(forceObject =>
                forceObject.Data.OccupiedPuts.All(put => (put.x != X || put.y != Y)) ||
                forceObject.Data == this);
  }

  public override bool AddAnchor (WBAnchor anchor)
  {
    return false;
  }

  /// <summary>
  /// Ids are drawn only when still 0, so they stay stable across repeated attachment.
  /// </summary>
  public override bool AttachToAnchor (WBAnchor anchor)
  {
    if (IdX == 0)
    {
      IdX = IdGenerator.Instance.GetNewID();
    }
    if (IdY == 0)
    {
      IdY = IdGenerator.Instance.GetNewID();
    }
    anchor.AttachedObjects.Add (this);
    GameObjectAttach (anchor);
    Parent = anchor;
    return true;
  }

  public override void GameObjectFix (WBAnchor anchor)
  {
  }

  public override void GameObjectAttach (WBAnchor anchor)
  {
    Parent = anchor;
    anchor.AttachToJoint (this);
  }

  /// <summary>
  /// Leaving the parent's list first matters because an anchor refuses deletion while anything is
  /// attached to it.
  /// </summary>
  public override bool DeleteComponent ()
  {
    if (Parent != null)
      Parent.AttachedObjects.Remove (this);
    Object.Destroy (Script.gameObject);
    return true;
  }

  /// <summary>
  /// Adds one force at its cell, with each axis bounded from the current force up to ForceMax; for
  /// a balloon at value 10 with maximum 30, X is 0..0 and Y is 10..30.
  /// </summary>
  public override List<List<WBForce>> GetForcesList (List<List<WBForce>> list, int currentList, ref int currentId)
  {
    list [currentList].Add (new WBForce () {
      Decomposed = false,
      ForceObject = true,
      PX = X,
      PY = Y,
      X = new WBVar () {
        Coeff = 1,
        Id = IdX,
        Max = (int)ForceMax.x,
        Min = (int)Force.x,
        OppId = -1
      },
      Y = new WBVar () {
        Coeff = 1,
        Id = IdY,
        Max = (int)ForceMax.y,
        Min = (int)Force.y,
        OppId = -1
      }
    });
    return list;
  }

  public override bool StartRecursively()
  {
    return base.StartRecursively();
  }
  
  public override bool StopRecursively()
  {
    return base.StopRecursively();
  }

  /// <summary>
  /// Out-of-range values reset both bounds; a value above the minimum marks the object fixed
  /// through the field, bypassing the setter so edit scripts and the maximum stay as they are.
  /// </summary>
  internal void CheckValues()
  {
    if (ForceValue < ObjectMinValue || ForceValueMax > ObjectMaxValue)
    {
      ResetValues();
      return;
    }
    if (ForceValue > ObjectMinValue)
    {
      _fixed = true;
    }
  }

  /// <summary>
  /// Sets ForceValue before the maximum, so lowering rules in the ForceValueMax setter see the
  /// already-reset value.
  /// </summary>
  public void ResetValues()
  {
    ForceValue = ObjectMinValue;
    ForceValueMax = ObjectMaxValue;
  }
}
