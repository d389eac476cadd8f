/// <summary>
/// Script side of the pan; its constructor attaches fresh pan data.
/// </summary>
public class WBPanScript : WBForceObjectScript
{
    public WBPanScript()
    {
        Data = new WBPan(this);
    }

    public new WBPan Data
    {
        get { return (WBPan) base.Data; }
        set { base.Data = value; }
    }
}
