/// <summary>
/// Exposes the script's data typed as a horizontal bar; the getter casts.
/// </summary>
public class WBHorizontalBarScript : WBBarScript
{
    public WBHorizontalBarScript()
    {
    }

    public new WBHorizontalBar Data
    {
        get { return (WBHorizontalBar) base.Data; }
        set { base.Data = value; }
    }
}
