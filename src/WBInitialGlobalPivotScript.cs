/// <summary>
/// Script side of the world pivot; its constructor builds data bound to itself.
/// </summary>
public class WBInitialGlobalPivotScript : WBAnchorScript
{
    public WBInitialGlobalPivotScript()
    {
        Data = new WBInitialGlobalPivot(this);
    }

    public new WBInitialGlobalPivot Data
    {
        get { return (WBInitialGlobalPivot) base.Data; }
        set { base.Data = value; }
    }
}
