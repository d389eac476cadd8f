/*
 * Shared component base for vertical bars; it only narrows Data to WBVerticalBar by casting the
 * stored value.
 */
using System.Xml.Serialization;
using UnityEngine;
 
public class WBVerticalBarScript : WBBarScript
{
    public WBVerticalBarScript() : base()
    {
    }

    public new WBVerticalBar Data
    {
        get
        {
            return (WBVerticalBar)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
