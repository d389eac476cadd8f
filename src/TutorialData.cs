/*
 * Defines the XML shape of tutorial data: a root with a start element ID and an array of elements.
 * Each element holds text, objects and component types to enable or disable, highlighted zones,
 * and links to next elements.
 */
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot]
public class TutorialData {
    [XmlArray]
    public TutorialElement[] TutorialElements { get; set; }
	
	[XmlAttribute]
    public int StartTutorialID { get; set; }
}

public struct GameObjectTutoEltIDLink
{
    [XmlAttribute]
    public string GameObjectName { get; set; }
    [XmlAttribute]
    public int TutoEltID { get; set; }
}

/// <summary>
/// Unlike the other link struct, its properties carry no attributes, so XmlSerializer writes them
/// as child elements instead of attributes.
/// </summary>
public struct GameObjectCompoTypeLink
{
    public string GameObjectNameRegex { get; set; }
    public string TypeName { get; set; }
}

public class TutorialElement
{
    [XmlArray]
    public GameObjectCompoTypeLink[] EnabledTypes { get; set; }
    [XmlArray]
    public string[] ActivatedObjects { get; set; }
    [XmlArray]
    public GameObjectCompoTypeLink[] DisabledTypes { get; set; }
    [XmlArray]
    public string[] DesactivatedObjects { get; set; }
    [XmlElement]
    public string Text { get; set; }
	[XmlAttribute]
	public int ID{get;set;}
    [XmlArray]
	public HighlightedZone[] HighlightedZones{get;set;}
    [XmlArray]
	public HighlightedZone[] HighlightedInfoZones{get;set;}
    /// <summary>
    /// Each link pairs a game object name with the ID of another element.
    /// </summary>
    [XmlArray]
    public GameObjectTutoEltIDLink[] NextElements { get; set; }
}
