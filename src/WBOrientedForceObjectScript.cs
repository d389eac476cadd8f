/*
 * Script side of oriented force objects, holding the Model whose rotation the data's Orientation
 * setter drives.
 */
using UnityEngine;

public abstract class WBOrientedForceObjectScript : WBForceObjectScript
{

    public GameObject _model;

    protected WBOrientedForceObjectScript(){}

    public GameObject Model
    {
        get { return _model; }
        set { _model = value; }
    }

    public new WBOrientedForceObject Data
    {
        get { return (WBOrientedForceObject)base.Data; }
        set { base.Data = value; }
    }
}
