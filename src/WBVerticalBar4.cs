/*
 * Vertical bar of size 4. One constructor wraps an existing script; the other instantiates the
 * VerticalBar4 prefab and links it both ways. Accept selects the WBVerticalBar4 visitor overload.
 */
using System.Xml.Serialization;
using UnityEngine;
 
public class WBVerticalBar4 : WBVerticalBar
{
    public WBVerticalBar4(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 4;
    }

    public WBVerticalBar4()
    {
        Size = 4;
        var cube = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/VerticalBars/VerticalBar4", typeof(GameObject)));
        var script = cube.GetComponent<WBVerticalBar4Script>();
        script.Data = this;
        Script = script;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
