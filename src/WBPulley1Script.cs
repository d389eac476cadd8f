/*
 * One-size pulley and its script. The parameterless constructor instantiates the Pulley1 prefab
 * and ties data and script together; the script's constructor uses the script-taking constructor,
 * which loads nothing and just records the script and Size 1.
 */
using UnityEngine;

public class WBPulley1Script : WBPulleyScript
{
    public WBPulley1Script()
    {
        Data = new WBPulley1(this);
    }

    public new WBPulley1 Data
    {
        get { return (WBPulley1) base.Data; }
        set { base.Data = value; }
    }
}

public class WBPulley1 : WBPulley
{
    public WBPulley1()
    {
        Size = 1;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Pulleys/Pulley1", typeof(GameObject)));
        WBPulley1Script script = gameObject.GetComponent<WBPulley1Script>();
        script.Data = this;
        Script = script;
    }

    public WBPulley1(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 1;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
