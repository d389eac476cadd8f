/*
 * Defines the rocket, an oriented force object with a value range of 20 to 99 and four grid cells
 * that depend on its orientation. It can wrap an existing script, or, when built without
 * arguments, instantiate its own prefab and link the two both ways. Accept routes visitors to the
 * rocket overload.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
 
[XmlTypeAttribute()]
public class WBRocket : WBOrientedForceObject
{
    public WBRocket(WBSituatedObjectScript script)
    {
        Script = script;
    }

    public WBRocket()
    {
        var cube = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("ForceObjects/Rocket", typeof(GameObject)));
        var script = cube.GetComponent<WBRocketScript>();
        // Points the prefab's script at this instance and this instance at the script, so either
        // side can reach the other.
        script.Data = this;
        Script = script;
    }

    [XmlIgnore]
    public override int ObjectMinValue
    {
        get
        {
            return 20;
        }
    }

    [XmlIgnore]
    public override int ObjectMaxValue
    {
        get
        {
            return 99;
        }
    }

    [XmlIgnore]
    public override IEnumerable<Vector2> OccupiedPuts
    {
        get
        {
            // The first cell lies one step toward the orientation, then come the centre and the
            // two neighbours across it. Facing up at (4,4) gives (4,5), (4,4), (3,4), (5,4).
            switch (Orientation)
            {
                case WBOrientation.up:
                    yield return new Vector2(X, Y + 1);
                    yield return new Vector2(X, Y);
                    yield return new Vector2(X - 1, Y);
                    yield return new Vector2(X + 1, Y);
                    break;
                case WBOrientation.down:
                    yield return new Vector2(X, Y - 1);
                    yield return new Vector2(X, Y);
                    yield return new Vector2(X - 1, Y);
                    yield return new Vector2(X + 1, Y);
                    break;
                case WBOrientation.left:
                    yield return new Vector2(X - 1, Y);
                    yield return new Vector2(X, Y);
                    yield return new Vector2(X, Y - 1);
                    yield return new Vector2(X, Y + 1);
                    break;
                case WBOrientation.right:
                    yield return new Vector2(X + 1, Y);
                    yield return new Vector2(X, Y);
                    yield return new Vector2(X, Y - 1);
                    yield return new Vector2(X, Y + 1);
                    break;
            }
        }
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
