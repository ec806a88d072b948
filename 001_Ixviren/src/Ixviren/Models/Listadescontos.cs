/*
 * Collects the repeated desconto elements, which sit directly under listadescontos with no extra
 * wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Ixviren.Models
{
    [XmlRoot(ElementName = "listadescontos")]
    public class Listadescontos
    {
        [XmlElement(ElementName = "desconto")]
        public List<Desconto> Desconto { get; set; }
    }
}
