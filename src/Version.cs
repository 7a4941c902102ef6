using System.Xml.Serialization;

/// <summary>
/// One file of a hot-update version.xml: its path under the update root, size in KB and MD5.
/// </summary>
public class Version
{
    [XmlAttribute]
    public string name;
    [XmlAttribute]
    public string size;
    [XmlAttribute]
    public string value;
}
