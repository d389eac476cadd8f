/*
 * Component for the size 5 vertical bar; its constructor creates the matching data, and Data is
 * typed to it.
 */
using UnityEngine;

public class WBVerticalBar5Script : WBVerticalBarScript
{
    public WBVerticalBar5Script() : base()
    {
        Data = new WBVerticalBar5(this);
    }

    public new WBVerticalBar5 Data
    {
        get
        {
            return (WBVerticalBar5)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
