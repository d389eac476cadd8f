/*
 * Component for a weight. Unlike the other scripts, its constructor creates no data, so Data stays
 * null until it is assigned.
 */
using UnityEngine;
 
public class WBWeightScript : WBSituatedObjectScript
{
    public WBWeightScript()
        : base()
    {
    }
    public new WBWeight Data
    {
        get
        {
            return (WBWeight)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
