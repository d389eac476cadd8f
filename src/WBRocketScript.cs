/*
 * Rocket component whose constructor creates WBRocket data bound to it, and which exposes Data
 * typed as WBRocket.
 */
using UnityEngine;

public class WBRocketScript : WBOrientedForceObjectScript
{
    public WBRocketScript() : base()
    {
        Data = new WBRocket(this);
    }

    public new WBRocket Data
    {
        get
        {
            return (WBRocket)base.Data;
        }
        set
        {
            base.Data = value;
        }
    }
}
