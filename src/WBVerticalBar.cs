/*
 * Base for the vertical bars of sizes 2 to 5, whose cells run downward from the top cell.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
 
[XmlInclude(typeof(WBVerticalBar2))]
[XmlInclude(typeof(WBVerticalBar3))]
[XmlInclude(typeof(WBVerticalBar4))]
[XmlInclude(typeof(WBVerticalBar5))]
public abstract class WBVerticalBar : WBBar
{
    protected WBVerticalBar() {}

    [XmlIgnore]
    public override IEnumerable<Vector2> OccupiedPuts
    {
        get
        {
            // Size 3 at (2,5) gives (2,5), (2,4), (2,3).
            for (int i = 0; i < Size; i++)
                yield return new Vector2(X, Y - i);
        }
    }
}
