/*
 * Vertical bar of size 2. One constructor wraps an existing script; the other instantiates the
 * VerticalBar2 prefab and links it both ways. Accept selects the WBVerticalBar2 visitor overload.
 */
using System.Xml.Serialization;
using UnityEngine;
 
public class WBVerticalBar2 : WBVerticalBar
{
    public WBVerticalBar2(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 2;
    }

    public WBVerticalBar2()
    {
        Size = 2;
        var cube = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/VerticalBars/VerticalBar2", typeof(GameObject)));
        var script = cube.GetComponent<WBVerticalBar2Script>();
        script.Data = this;
        Script = script;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
