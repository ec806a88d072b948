/*
 * Groups the discount section of the app data: its description, the island and category lists, and
 * the discount list itself. Each of these is null when its element is missing.
 */
using System.Xml.Serialization;
namespace Ixviren.Models
{
    [XmlRoot(ElementName = "descontos")]
    public class Descontos
    {
        [XmlElement(ElementName = "descontosdescricao")]
        public Descontosdescricao Descontosdescricao { get; set; }

        [XmlElement(ElementName = "ilhas")]
        public Ilhas Ilhas { get; set; }

        [XmlElement(ElementName = "categorias")]
        public Categorias Categorias { get; set; }

        [XmlElement(ElementName = "listadescontos")]
        public Listadescontos Listadescontos { get; set; }
    }
}
