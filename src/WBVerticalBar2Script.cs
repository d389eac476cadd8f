/*
 * Component for the size 2 vertical bar; its constructor creates the matching data, and Data is
 * typed to it.
 */
using UnityEngine;

public class WBVerticalBar2Script : WBVerticalBarScript
{
    public WBVerticalBar2Script() : base()
    {
        Data = new WBVerticalBar2(this);
    }

    public new WBVerticalBar2 Data
    {
        get
        {
            return (WBVerticalBar2)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
