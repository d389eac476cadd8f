/// <summary>
/// Lets a situated object hand itself to a visitor through Accept.
/// </summary>
public interface IWBAcceptSituatedObjectVisitor
{
    void Accept(IWBSituatedObjectVisitor visitor);
}
