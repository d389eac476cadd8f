/*
 * Vertical bar of size 3. One constructor wraps an existing script; the other instantiates the
 * VerticalBar3 prefab and links it both ways. Accept selects the WBVerticalBar3 visitor overload.
 */
using System.Xml.Serialization;
using UnityEngine;
 
public class WBVerticalBar3 : WBVerticalBar
{
    public WBVerticalBar3(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 3;
    }

    public WBVerticalBar3()
    {
        Size = 3;
        var cube = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/VerticalBars/VerticalBar3", typeof(GameObject)));
        var script = cube.GetComponent<WBVerticalBar3Script>();
        script.Data = this;
        Script = script;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
