/*
 * Two-size pulley and its script, built like the other pulleys. Creating data loads and
 * instantiates the prefab and links the script back; the script's own constructor uses the lighter
 * overload, which loads no prefab and sets Size 2.
 */
using UnityEngine;

public class WBPulley2Script : WBPulleyScript
{
    public WBPulley2Script()
    {
        Data = new WBPulley2(this);
    }

    public new WBPulley2 Data
    {
        get { return (WBPulley2) base.Data; }
        set { base.Data = value; }
    }
}

public class WBPulley2 : WBPulley
{
    public WBPulley2()
    {
        Size = 2;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Pulleys/Pulley2", typeof(GameObject)));
        WBPulley2Script script = gameObject.GetComponent<WBPulley2Script>();
        script.Data = this;
        Script = script;
    }

    public WBPulley2(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 2;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
