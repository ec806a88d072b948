/*
 * Holds the young person's card record read from the login response; GetLoginAsync copies every
 * property into Preferences under the same name.
 */
using System;
using System.Xml.Serialization;
namespace Ixviren.Models
{
    [XmlRoot(ElementName = "jovem")]
    public class Jovem
    {

        /// <summary>
        /// Numerocartao and Estado are integers, and Validade and Datadenascimento are DateTime.
        /// Text that XmlSerializer can't parse into these types, including an empty element, makes
        /// the login deserialization throw.
        /// </summary>
        [XmlElement(ElementName = "numerocartao")]
        public int Numerocartao { get; set; }

        [XmlElement(ElementName = "validade")]
        public DateTime Validade { get; set; }

        [XmlElement(ElementName = "nome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "datadenascimento")]
        public DateTime Datadenascimento { get; set; }

        [XmlElement(ElementName = "naturalidade")]
        public string Naturalidade { get; set; }

        [XmlElement(ElementName = "nacionalidade")]
        public string Nacionalidade { get; set; }

        [XmlElement(ElementName = "cartaodecidadao")]
        public string Cartaodecidadao { get; set; }

        [XmlElement(ElementName = "nif")]
        public string Nif { get; set; }

        [XmlElement(ElementName = "morada")]
        public string Morada { get; set; }

        [XmlElement(ElementName = "contacto")]
        public string Contacto { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        [XmlElement(ElementName = "qrcode")]
        public string Qrcode { get; set; }

        [XmlElement(ElementName = "estado")]
        public int Estado { get; set; }
    }
}
