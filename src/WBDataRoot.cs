/*
 * Maps an XML root element to an object: a nested WBTree element plus ZMax, ZMin and loadTimeRatio
 * attributes, read and written by XmlSerializer.
 */
using System.Xml.Serialization;

[XmlRoot]
public class WBDataRoot
{
    [XmlElement("WBTree")]
    public WBInitialGlobalPivot WBTree { get; set; }

    [XmlAttribute("ZMax")]
    public int ZMax { get; set; }
    [XmlAttribute("ZMin")]
    public int ZMin { get; set; }



    /// <summary>
    /// Typed as string, so XmlSerializer keeps the attribute text as written and does not parse it
    /// as a number.
    /// </summary>
    [XmlAttribute("loadTimeRatio")]
    public string loadTimeRatio { get; set; }


}
