/*
 * Weighing pan: a force object whose force always points straight down, with reported value bounds
 * 0 to 99, occupying a T of four grid cells: its own cell and the three cells beneath.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class WBPan : WBForceObject
{

    [XmlIgnore] private int _minWeight;

    public WBPan(WBSituatedObjectScript script)
    {
        Script = script;
    }

    public WBPan()
    {
        // Instantiates the pan prefab and links its script to this object both ways.
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("ForceObjects/Pan", typeof(GameObject)));
        WBPanScript script = gameObject.GetComponent<WBPanScript>();
        script.Data = this;
        Script = script;
    }

    [XmlIgnore]
    public override int ObjectMinValue
    {
        get { return 0; }
    }

    [XmlIgnore]
    public override int ObjectMaxValue
    {
        get { return 99; }
    }

    [XmlIgnore]
    public override Vector2 Force
    {
        // ForceValue 7 gives (0, -7); there is no orientation to consult.
        get { return new Vector2(0, -ForceValue); }
    }

    [XmlIgnore]
    public override Vector2 ForceMax
    {
        get { return new Vector2(0, -ForceValueMax); }
    }

    [XmlIgnore]
    public override IEnumerable<Vector2> OccupiedPuts
    {
        get
        {
            // At (4, 6) the cells are (4, 6), (4, 5), (3, 5) and (5, 5).
            yield return new Vector2(X, Y);
            yield return new Vector2(X, Y - 1);
            yield return new Vector2(X - 1, Y - 1);
            yield return new Vector2(X + 1, Y - 1);
        }
    }

    public void AssembleWeight()
    {
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
