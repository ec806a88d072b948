/*
 * Wraps the login response, which shares the dadosapp root name with Dadosapp.
 */
using System.Xml.Serialization;
namespace Ixviren.Models
{
    [XmlRoot(ElementName = "dadosapp")]
    public class RootJovem
    {
        [XmlElement(ElementName = "jovem")]
        public Jovem Jovem { get; set; }
    }
}
