/*
 * Five-cell horizontal bar and its script. The parameterless bar constructor instantiates the
 * prefab and adopts its script; the script's constructor instead uses the script-taking bar
 * constructor, which loads nothing, so neither recurses.
 */
using UnityEngine;

public class WBHorizontalBar5Script : WBHorizontalBarScript
{
    public WBHorizontalBar5Script()
    {
        Data = new WBHorizontalBar5(this);
    }

    public new WBHorizontalBar5 Data
    {
        get { return (WBHorizontalBar5) base.Data; }
        set { base.Data = value; }
    }
}

public class WBHorizontalBar5 : WBHorizontalBar
{
    public WBHorizontalBar5()
    {
        Size = 5;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/HorizontalBars/HorizontalBar5", typeof(GameObject)));
        WBHorizontalBar5Script script = gameObject.GetComponent<WBHorizontalBar5Script>();
        // Replaces the data the script made for itself, so both sides reference each other.
        script.Data = this;
        Script = script;
    }

    public WBHorizontalBar5(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 5;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
