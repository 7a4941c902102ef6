using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A hot-update version.xml (XmlSerializer): the resource version and one element a file.
/// </summary>
[XmlRoot("version")]
public class CVersion
{
    [XmlAttribute]
    public string version;
    [XmlElement("element")]
    public List<Version> element = new List<Version>();
}
