/*
 * Four-cell horizontal bar and its script. The script's constructor creates data through the
 * script-taking constructor, which loads no prefab, so building either side never loops back into
 * the other.
 */
using UnityEngine;

public class WBHorizontalBar4Script : WBHorizontalBarScript
{
    public WBHorizontalBar4Script()
    {
        Data = new WBHorizontalBar4(this);
    }

    public new WBHorizontalBar4 Data
    {
        get { return (WBHorizontalBar4) base.Data; }
        set { base.Data = value; }
    }
}

public class WBHorizontalBar4 : WBHorizontalBar
{
    public WBHorizontalBar4()
    {
        Size = 4;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/HorizontalBars/HorizontalBar4", typeof(GameObject)));
        WBHorizontalBar4Script script = gameObject.GetComponent<WBHorizontalBar4Script>();
        // Overwrites the data the script created for itself, linking both ways.
        script.Data = this;
        Script = script;
    }

    public WBHorizontalBar4(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 4;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
