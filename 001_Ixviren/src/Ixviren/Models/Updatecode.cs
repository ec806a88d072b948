using System.Xml.Serialization;namespace Ixviren.Models{[XmlRoot(ElementName="updatecode")]public class Updatecode{[XmlElement(ElementName="code")]public string Code{get;set;}}}
