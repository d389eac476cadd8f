/// <summary>
/// Script side of pulleys, exposing its data typed as a pulley.
/// </summary>
public class WBPulleyScript : WBPhysicComponentScript
{
    public WBPulleyScript()
    {
    }

    public new WBPulley Data
    {
        get { return (WBPulley) base.Data; }
        set { base.Data = value; }
    }
}
