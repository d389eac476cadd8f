/*
 * Force objects that push along one of four grid directions. The Orientation setter turns the
 * model to match, keeps rotation-invariant children where they were and unrotated, and refreshes
 * the ConstantForce from Force, which together with ForceMax maps the orientation to a signed axis
 * vector. ChangeOrientation steps a quarter turn counterclockwise.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlInclude(typeof(WBFan))]
[XmlInclude(typeof(WBRocket))]
public abstract class WBOrientedForceObject : WBForceObject
{
    [XmlIgnore] public WBOrientation _orientation;

    protected WBOrientedForceObject() { }

    [XmlAttribute]
    public WBOrientation Orientation
    {
        get
        {
            return _orientation;
        }
        set
        {

            // World positions of rotation-invariant children are recorded before the model turns
            // so they can be put back afterwards.
            Dictionary<InvariantRotationScript, Vector3> dic = new Dictionary<InvariantRotationScript,Vector3>();

            // Script must already be set when this runs, including during XML reading; the game
            // object also needs a ConstantForce.
            foreach (InvariantRotationScript irs in Script.GetComponentsInChildren<InvariantRotationScript>())
            {
                dic.Add(irs, irs.transform.position);
            }

            _orientation = value;

            // Angles are counterclockwise about Z from up: left 90, down 180, right 270, matching
            // the vectors Force returns.
            switch (_orientation)
            {
                case WBOrientation.up:
                    ((WBOrientedForceObjectScript)Script).Model.transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case WBOrientation.down:
                    ((WBOrientedForceObjectScript)Script).Model.transform.rotation = Quaternion.Euler(0, 0, 180);
                    break;                    
                case WBOrientation.left:
                    ((WBOrientedForceObjectScript)Script).Model.transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;                    
                case WBOrientation.right:
                    ((WBOrientedForceObjectScript)Script).Model.transform.rotation = Quaternion.Euler(0, 0, 270);
                    break;
                // An unknown value is still stored in _orientation; the model keeps its old
                // rotation.
                default:
                    Debug.LogError("WBOrientedForceObject : Something is clearly wrong with the orientation of the force object");
                    break;
            }

            foreach (InvariantRotationScript irs in Script.GetComponentsInChildren<InvariantRotationScript>())
            {
                irs.transform.position = dic[irs];
                // Each such child is set back to world-aligned rotation whatever the model's
                // angle.
                irs.transform.rotation = Quaternion.identity;
            }

            // Runs after _orientation is set, so Force reflects the new direction; the Z component
            // is always 0.
            Script.gameObject.GetComponent<ConstantForce>().relativeForce = new Vector3(Force.x, Force.y, 0f);
        }
    }

    public override Vector2 Force
    {
        get
        {
            // ForceValue 5 facing left gives (-5, 0); facing down gives (0, -5).
            switch (Orientation)
            {
                case WBOrientation.up:
                    return new Vector2(0, ForceValue);
                case WBOrientation.down:
                    return new Vector2(0, -ForceValue);
                case WBOrientation.left:
                    return new Vector2(-ForceValue, 0);
                case WBOrientation.right:
                    return new Vector2(ForceValue, 0);
                default :
                    Debug.LogError("WBOrientedForceObject : Something is clearly wrong with the orientation of the force object");
                    return new Vector2();
            }
        }
    }

    public override Vector2 ForceMax
    {
        get
        {
            // Same mapping as Force but with ForceValueMax.
            switch (Orientation)
            {
                case WBOrientation.up:
                    return new Vector2(0, ForceValueMax);
                case WBOrientation.down:
                    return new Vector2(0, -ForceValueMax);
                case WBOrientation.left:
                    return new Vector2(-ForceValueMax, 0);
                case WBOrientation.right:
                    return new Vector2(ForceValueMax, 0);
                default:
                    Debug.LogError("WBOrientedForceObject : Something is clearly wrong with the orientation of the force object");
                    return new Vector2();
            }
        }
    }

    internal void ChangeOrientation()
    {
        // Each call turns a quarter counterclockwise: up, left, down, right, back to up, going
        // through the setter so model and force update.
        switch (Orientation)
        {
            case WBOrientation.up: Orientation = WBOrientation.left;
                break;
            case WBOrientation.right: Orientation = WBOrientation.up;
                break;
            case WBOrientation.down: Orientation = WBOrientation.right;
                break;
            case WBOrientation.left: Orientation = WBOrientation.down;
                break;
        }   
    }
}
