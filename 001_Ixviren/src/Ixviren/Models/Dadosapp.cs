/*
 * Top-level model for the dadosapp document that GetDadosAsync deserializes, with one property per
 * section. XmlSerializer leaves a property null when its element is absent, so code that reads a
 * section such as Descontos must allow for it to be missing.
 */
using System.Xml.Serialization;
namespace Ixviren.Models {
    [XmlRoot(ElementName="dadosapp")]
    public class Dadosapp {

        [XmlElement(ElementName="condicoes")]
        public Condicoes Condicoes { get; set; }

        [XmlElement(ElementName="protecaodados")]
        public Protecaodados Protecaodados { get; set; }

        [XmlElement(ElementName="contactos")]
        public Contactos Contactos { get; set; }

        [XmlElement(ElementName="parceiros")] 
        public Parceiros Parceiros { get; set; }

        [XmlElement(ElementName="informacoes")]
        public Informacoes Informacoes { get; set; }

        [XmlElement(ElementName="media")]
        public Media Media { get; set; }

        [XmlElement(ElementName="transacao")] 
        public Transacao Transacao { get; set; }

        [XmlElement(ElementName="updatecode")]
        public Updatecode Updatecode { get; set; }

        [XmlElement(ElementName="descontos")]
        public Descontos Descontos { get; set; }
    }
}
