  
/// <summary>
/// Declares one Visit overload for each concrete situated object. Each object's Accept calls
/// visitor.Visit(this), so the compiler picks the matching overload. Adding a new object type means
/// adding an overload here and implementing it in every visitor.
/// </summary>
public interface IWBSituatedObjectVisitor
{
    void Visit(WBSoftRigidPivot obj);
    void Visit(WBLocalPivot obj);
    void Visit(WBInitialGlobalPivot obj);
    void Visit(WBGlobalPivot obj);

    void Visit(WBWeight obj);
    void Visit(WBBalloon obj);
    void Visit(WBPan obj);
    void Visit(WBRocket obj);
    void Visit(WBFan obj);

    void Visit(WBVerticalBar2 obj);
    void Visit(WBVerticalBar3 obj);
    void Visit(WBVerticalBar4 obj);
    void Visit(WBVerticalBar5 obj);
    void Visit(WBHorizontalBar2 obj);
    void Visit(WBHorizontalBar3 obj);
    void Visit(WBHorizontalBar4 obj);
    void Visit(WBHorizontalBar5 obj);

    void Visit(WBPulley1 obj);
    void Visit(WBPulley2 obj);
    void Visit(WBPulley3 obj);
    void Visit(WBPulley4 obj);
}
