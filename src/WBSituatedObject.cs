/*
 * Base for objects placed on the grid. It keeps its position on the linked Unity component's
 * transform rather than in fields. Grid release, deletion, force collection and visitor dispatch
 * are left to subclasses.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
 
[XmlTypeAttribute()]
public abstract class WBSituatedObject : IWBAcceptSituatedObjectVisitor
{
    [XmlIgnore]
    public WBSituatedObjectScript Script { get; set; }
    public abstract void Accept(IWBSituatedObjectVisitor visitor);

    /// <summary>
    /// Reading truncates the float position toward zero, so 2.7 gives 2 and -0.5 gives 0. Both get
    /// and set need Script already assigned, and each setter keeps the other two coordinates.
    /// </summary>
    [XmlAttribute]
    public int X
    { get { return (int)Script.transform.position.x; } set { Script.transform.position = new UnityEngine.Vector3(value, Script.transform.position.y, Script.transform.position.z); } }
    [XmlAttribute]
    public int Y
    { get { return (int)Script.transform.position.y; } set { Script.transform.position = new UnityEngine.Vector3(Script.transform.position.x, value, Script.transform.position.z); } }
    [XmlAttribute]
    public int Z
    { get { return (int)Script.transform.position.z; } set { Script.transform.position = new UnityEngine.Vector3(Script.transform.position.x, Script.transform.position.y, value); } }

    public abstract bool ReleaseOnGrid();
    public abstract WBSituatedObjectScript CanReleaseOnGrid();

    public abstract bool DeleteComponent();

    public abstract List<List<WBForce>> GetForcesList(List<List<WBForce>> list, int currentList, ref int currentId);
}
