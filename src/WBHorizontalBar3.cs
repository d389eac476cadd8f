/*
 * Three-cell horizontal bar. The parameterless constructor loads and instantiates its prefab, then
 * links data and script both ways; the script-taking constructor only stores the given script and
 * sets Size, loading nothing.
 */
using UnityEngine;

public class WBHorizontalBar3 : WBHorizontalBar
{

    public WBHorizontalBar3()
    {
        Size = 3;
        GameObject gameObject = (GameObject)SoundManager.InstanciateAndSetVolume(Resources.Load("Bars/HorizontalBars/HorizontalBar3", typeof(GameObject)));
        WBHorizontalBar3Script script = gameObject.GetComponent<WBHorizontalBar3Script>();
        script.Data = this;
        Script = script;
    }

    public WBHorizontalBar3(WBSituatedObjectScript script)
    {
        Script = script;
        Size = 3;
    }

    public override void Accept(IWBSituatedObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
