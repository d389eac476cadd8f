/// <summary>
/// Script side of physics parts, giving a typed view of the data.
/// </summary>
public abstract class WBPhysicComponentScript : WBSituatedObjectScript
{

    protected WBPhysicComponentScript()
    {
    }

    public new WBPhysicComponent Data
    {
        get { return (WBPhysicComponent) base.Data; }
        set { base.Data = value; }
    }
}
