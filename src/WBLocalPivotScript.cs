/// <summary>
/// Script side of the local pivot, exposing its data typed.
/// </summary>
public class WBLocalPivotScript : WBAnchorScript
{
    public WBLocalPivotScript()
    {
        Data = new WBLocalPivot(this);
    }

    public new WBLocalPivot Data
    {
        get { return (WBLocalPivot) base.Data; }
        set { base.Data = value; }
    }
}
