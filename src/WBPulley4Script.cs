/*
 * Four-size pulley and script. Two construction paths: from nothing, load and instantiate the
 * prefab then link both ways; from an existing script, record it and set Size 4 without touching
 * resources, which is the path the script's constructor takes.
 */
using UnityEngine;

public class WBPulley4Script : WBPulleyScript
{
    public WBPulley4Script()
    {
        Data = new WBPulley4(this);
    }

    public new WBPulley4 Data
    {
        get { return (WBPulley4) base.Data; }
        set { base.Data = value; }
    }
}

public class WBPulley4 : WBPulley
{
    public WBPulley4()
    {
        Size = 4;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Pulleys/Pulley4", typeof(GameObject)));
        WBPulley4Script script = gameObject.GetComponent<WBPulley4Script>();
        script.Data = this;
        Script = script;
    }

    public WBPulley4(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 4;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
