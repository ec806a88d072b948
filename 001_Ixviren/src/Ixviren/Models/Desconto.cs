/*
 * Describes one discount as deserialized from a desconto element: numeric ids, paired Portuguese
 * and English texts, contact details and raw GPS text, plus map fields the serializer doesn't
 * fill. The LocalizedString properties choose between each text pair from the current UI culture.
 */
using System;
using System.Xml.Serialization;
using Mapsui.UI.Forms;
using Xamarin.CommunityToolkit.Helpers;

namespace Ixviren.Models
{
    [XmlRoot(ElementName = "desconto")]
    public class Desconto
    {
        /// <summary>
        /// Id fields are parsed as integers, so non-numeric or empty text in id_desconto, id_ilha
        /// or id_categoria makes the whole deserialization throw.
        /// </summary>
        [XmlElement(ElementName = "id_desconto")]
        public int Id { get; set; }

        [XmlElement(ElementName = "id_ilha")]
        public int IdIlha { get; set; }

        [XmlElement(ElementName = "id_categoria")]
        public int IdCategoria { get; set; }

        [XmlElement(ElementName = "titulo_geralPT")]
        public string TituloGeralPT { get; set; }

        [XmlElement(ElementName = "titulo_geralEN")]
        public string TituloGeralEN { get; set; }

        /// <summary>
        /// This property is get-only, so XmlSerializer ignores it. The culture is read on every
        /// get: a two-letter code of "pt" picks the Portuguese text, and anything else, such as
        /// "fr", falls back to English. The lambda reads the PT or EN property when the string is
        /// evaluated, so later changes to them show through. Morada, Subtitulo and Descricao work
        /// the same way.
        /// </summary>
        public LocalizedString TituloGeral
        {
            get
            {
                var culture = LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower();
                return culture == "pt" ? new LocalizedString(() => TituloGeralPT) : new LocalizedString(() => TituloGeralEN);
            }
        }

        [XmlElement(ElementName = "moradaPT")]
        public string MoradaPT { get; set; }

        [XmlElement(ElementName = "moradaEN")]
        public string MoradaEN { get; set; }

        public LocalizedString Morada
        {
            get
            {
                var culture = LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower();
                return culture == "pt" ? new LocalizedString(() => MoradaPT) : new LocalizedString(() => MoradaEN);
            }
        }

        [XmlElement(ElementName = "subtituloPT")]
        public string SubtituloPT { get; set; }

        [XmlElement(ElementName = "subtituloEN")]
        public string SubtituloEN { get; set; }

        public LocalizedString Subtitulo
        {
            get
            {
                var culture = LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower();
                return culture == "pt" ? new LocalizedString(() => SubtituloPT) : new LocalizedString(() => SubtituloEN);
            }
        }

        [XmlElement(ElementName = "descricaoPT")]
        public string DescricaoPT { get; set; }

        [XmlElement(ElementName = "descricaoEN")]
        public string DescricaoEN { get; set; }

        public LocalizedString Descricao
        {
            get
            {
                var culture = LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower();
                return culture == "pt" ? new LocalizedString(() => DescricaoPT) : new LocalizedString(() => DescricaoEN);
            }
        }

        [XmlElement(ElementName = "imgDesconto")]
        public string ImgDesconto { get; set; }

        /// <summary>
        /// Kept as the raw gps_data text; nothing here parses it into GpsPosition.
        /// </summary>
        [XmlElement(ElementName = "gps_data")]
        public string GpsData { get; set; }

        public Position GpsPosition { get; set; }

        /// <summary>
        /// Excluded from XML, so it is only ever set in code.
        /// </summary>
        [XmlIgnore]
        public Pin PinData { get; set; }

        [XmlElement(ElementName = "telefone")]
        public string Telefone { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }

        [XmlElement(ElementName = "website")]
        public string Website { get; set; }

        /// <summary>
        /// Kept as the text received, not as a bool.
        /// </summary>
        [XmlElement(ElementName = "emdestaque")]
        public string EmDestaque { get; set; }

        [XmlElement(ElementName = "urlprivado")]
        public string Urlprivado { get; set; }
    }
}
