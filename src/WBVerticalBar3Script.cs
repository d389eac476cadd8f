/*
 * Component for the size 3 vertical bar; its constructor creates the matching data, and Data is
 * typed to it.
 */
using UnityEngine;

public class WBVerticalBar3Script : WBVerticalBarScript
{
    public WBVerticalBar3Script() : base()
    {
        Data = new WBVerticalBar3(this);
    }

    public new WBVerticalBar3 Data
    {
        get
        {
            return (WBVerticalBar3)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
