/*
 * Vertical bar of size 5. One constructor wraps an existing script; the other instantiates the
 * VerticalBar5 prefab and links it both ways. Accept selects the WBVerticalBar5 visitor overload.
 */
using System.Xml.Serialization;
using UnityEngine;
 
public class WBVerticalBar5 : WBVerticalBar
{
    public WBVerticalBar5(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 5;
    }

    public WBVerticalBar5()
    {
        Size = 5;
        var cube = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/VerticalBars/VerticalBar5", typeof(GameObject)));
        var script = cube.GetComponent<WBVerticalBar5Script>();
        script.Data = this;
        Script = script;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
