/*
 * Three-size pulley and script. Data built without a script instantiates the prefab and overwrites
 * the script's own data with itself; data built from a script only stores it and sets Size 3, so
 * no prefab is loaded then.
 */
using UnityEngine;

public class WBPulley3Script : WBPulleyScript
{
    public WBPulley3Script()
    {
        Data = new WBPulley3(this);
    }

    public new WBPulley3 Data
    {
        get { return (WBPulley3) base.Data; }
        set { base.Data = value; }
    }
}

public class WBPulley3 : WBPulley
{
    public WBPulley3()
    {
        Size = 3;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Pulleys/Pulley3", typeof(GameObject)));
        WBPulley3Script script = gameObject.GetComponent<WBPulley3Script>();
        script.Data = this;
        Script = script;
    }

    public WBPulley3(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 3;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
