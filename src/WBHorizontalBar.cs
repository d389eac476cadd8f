/*
 * Base for horizontal bars: a bar at grid cell X, Y fills Size cells running rightwards along row
 * Y.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlInclude(typeof(WBHorizontalBar4))]
[XmlInclude(typeof(WBHorizontalBar5))]
[XmlInclude(typeof(WBHorizontalBar3))]
[XmlInclude(typeof(WBHorizontalBar2))]
public abstract class WBHorizontalBar : WBBar
{
    protected WBHorizontalBar()
    {
    }

    // return all occupied points on the grid
    [XmlIgnore]
    public override IEnumerable<Vector2> OccupiedPuts
    {
        get
        {
            // Size 3 at (2, 5) gives (2, 5), (3, 5), (4, 5); Size 0 gives none.
            for (int i = 0; i < Size; i++)
            {
                yield return new Vector2(X + i, Y);
            }
        }
    }
}
