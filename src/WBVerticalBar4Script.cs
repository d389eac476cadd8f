/*
 * Component for the size 4 vertical bar; its constructor creates the matching data, and Data is
 * typed to it.
 */
using UnityEngine;

public class WBVerticalBar4Script : WBVerticalBarScript
{
    public WBVerticalBar4Script() : base()
    {
        Data = new WBVerticalBar4(this);
    }

    public new WBVerticalBar4 Data
    {
        get
        {
            return (WBVerticalBar4)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
