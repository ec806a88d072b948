/*
 * Models the data the app reads through System.Xml.Serialization: each class marked XmlRoot maps
 * one XML element, and each string property tagged XmlElement takes the text of the child element
 * with that name. Most texts come in pairs ending in PT and EN. For each pair, a read-only
 * LocalizedString property picks one of the two according to the language of
 * LocalizationResourceManager.Current. Parceiros and Contactos wrap their child elements, so a
 * document is read from the outer element down to Parceiro and Contacto. Card sits apart: it has
 * no XML attributes and holds only string properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Xamarin.CommunityToolkit.Helpers;

namespace Ixviren.Models {

    /// <summary>
    /// Every value here is a plain string, including the ones holding dates, numbers and codes, and
    /// the class does no parsing or checking; an unset property stays null. None of the properties
    /// carries an XmlElement attribute, so XmlSerializer would use each property's own name,
    /// leading underscore included, as its element name.
    /// </summary>
    public class Card {
        public string _purchased_nome { get; set; }
        public string _purchased_cartaocidadao { get; set; }
        public string _purchased_nif { get; set; }
        public string _purchased_datanascimento { get; set; }
        public string _purchased_naturalidade { get; set; }
        public string _purchased_naturalidadecp { get; set; }
        public string _purchased_residencia { get; set; }
        public string _purchased_residenciacp { get; set; }
        public string _purchased_ilha { get; set; }
        public string _purchased_concelho { get; set; }
        public string _purchased_telemovel { get; set; }
        public string _purchased_email { get; set; }
        public string _purchased_mascul { get; set; }
        public string _fatura_nome { get; set; }
        public string _fatura_contribuinte { get; set; }
        public string _visa_nome { get; set; }
        public string _visa_cartaonumero { get; set; }
        public string _visa_datavalidade { get; set; }
        public string _visa_codigoseguranca { get; set; }
        public string _multibanco_entidade { get; set; }
        public string _multibanco_referencia { get; set; }
        public string _multibanco_valor { get; set; }
        public string _newsletters { get; set; }
    }

    /// <summary>
    /// Root element "condicoes". The child names in the attributes below must match the XML
    /// exactly, because XmlSerializer compares element names case-sensitively; a child that is
    /// absent leaves its property null.
    /// </summary>
    [XmlRoot(ElementName = "condicoes")]
    public class Condicoes {

        [XmlElement(ElementName = "condicoesPT")]
        public string CondicoesPT { get; set; }

        [XmlElement(ElementName = "condicoesEN")]
        public string CondicoesEN { get; set; }

        /// <summary>
        /// XmlSerializer skips this property because it has only a getter, so it never appears in
        /// or comes from the XML.
        /// </summary>
        public LocalizedString CondicoesDescricao
        {
            get
            {
                // The language is picked each time the getter runs. The current culture's
                // two-letter ISO code is lowercased and compared with "pt", so "pt-PT" and "pt-BR"
                // both give the PT text, while any other culture, such as "en-US", "fr-FR" or the
                // invariant culture ("iv"), gives the EN text. The lambda captures only the chosen
                // property, so the returned LocalizedString follows later edits to that string but
                // keeps the same language until the getter is read again.
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
                new LocalizedString(() => CondicoesPT) :
                new LocalizedString(() => CondicoesEN);

                return text;
            }
        }

        [XmlElement(ElementName = "contactosPT")]
        public string ContactosPT { get; set; }

        [XmlElement(ElementName = "contactosEN")]
        public string ContactosEN { get; set; }

        /// <summary>
        /// Same selection as CondicoesDescricao, applied to the ContactosPT and ContactosEN pair.
        /// </summary>
        public LocalizedString Contactos
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
                new LocalizedString(() => ContactosPT) :
                new LocalizedString(() => ContactosEN);

                return text;
            }
        }
    }

    /// <summary>
    /// Root element "protecaodados", holding one text pair and its language-selected Texto view.
    /// </summary>
    [XmlRoot(ElementName = "protecaodados")]
    public class Protecaodados {

        [XmlElement(ElementName = "textoPT")]
        public string TextoPT { get; set; }

        [XmlElement(ElementName = "textoEN")]
        public string TextoEN { get; set; }
        public LocalizedString Texto
        {
            get
            {
                // Returns a new LocalizedString on every read, so a binding that reads Texto again
                // after a culture change gets an object tied to the other language's field.
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => TextoPT) :
new LocalizedString(() => TextoEN);

                return text;
            }
        }
    }

    /// <summary>
    /// Holds two text pairs, "verde" and "cinzento". Entidade picks from the first and Contactos
    /// from the second, so the property names do not follow the element names.
    /// </summary>
    [XmlRoot(ElementName = "contacto")]
    public class Contacto {

        [XmlElement(ElementName = "verdePT")]
        public string VerdePT { get; set; }

        [XmlElement(ElementName = "verdeEN")]
        public string VerdeEN { get; set; }
        public LocalizedString Entidade
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => VerdePT) :
new LocalizedString(() => VerdeEN);

                return text;
            }
        }

        [XmlElement(ElementName = "cinzentoPT")]
        public string CinzentoPT { get; set; }

        [XmlElement(ElementName = "cinzentoEN")]
        public string CinzentoEN { get; set; }
        public LocalizedString Contactos
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => CinzentoPT) :
new LocalizedString(() => CinzentoEN);

                return text;
            }
        }
    }

    /// <summary>
    /// Wraps exactly one Contacto; the XmlElement attribute maps the child "contacto" element
    /// straight onto the property.
    /// </summary>
    [XmlRoot(ElementName = "contactos")]
    public class Contactos {

        [XmlElement(ElementName = "contacto")]
        public Contacto Contacto { get; set; }
    }

    [XmlRoot(ElementName = "parceiro")]
    public class Parceiro {

        /// <summary>
        /// XmlSerializer converts the element text to an int: a missing "id_parceiro" leaves 0, and
        /// non-numeric text makes Deserialize throw an InvalidOperationException. PartnersPageModel
        /// puts this value in the navigation route.
        /// </summary>
        [XmlElement(ElementName = "id_parceiro")]
        public int IdParceiro { get; set; }

        [XmlElement(ElementName = "titulo_geralPT")]
        public string TituloGeralPT { get; set; }

        [XmlElement(ElementName = "titulo_geralEN")]
        public string TituloGeralEN { get; set; }

        /// <summary>
        /// Each of the five LocalizedString properties of Parceiro picks between its PT and EN pair
        /// with the same "pt" language test used by the other classes.
        /// </summary>
        public LocalizedString TituloGeral
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => TituloGeralPT) :
new LocalizedString(() => TituloGeralEN);
                return text;
            }

        }
        [XmlElement(ElementName = "excertoPT")]
        public string ExcertoPT { get; set; }

        [XmlElement(ElementName = "excertoEN")]
        public string ExcertoEN { get; set; }

        public LocalizedString Excerto
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => ExcertoPT) :
new LocalizedString(() => ExcertoEN);

                return text;
            }

        }



        [XmlElement(ElementName = "titulo_extraPT")]
        public string TituloExtraPT { get; set; }

        [XmlElement(ElementName = "titulo_extraEN")]
        public string TituloExtraEN { get; set; }

        public LocalizedString TituloExtra
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => TituloExtraPT) :
new LocalizedString(() => TituloExtraEN);

                return text;
            }

        }


        [XmlElement(ElementName = "subtitulo_extraPT")]
        public string SubtituloExtraPT { get; set; }

        [XmlElement(ElementName = "subtitulo_extraEN")]
        public string SubtituloExtraEN { get; set; }

        public LocalizedString SubtituloExtra
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => SubtituloExtraPT) :
new LocalizedString(() => SubtituloExtraEN);

                return text;
            }

        }


        [XmlElement(ElementName = "conteudoPT")]
        public string ConteudoPT { get; set; }

        [XmlElement(ElementName = "conteudoEN")]
        public string ConteudoEN { get; set; }
        public LocalizedString Conteudo
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => ConteudoPT) :
new LocalizedString(() => ConteudoEN);

                return text;
            }

        }

        /// <summary>
        /// A single string with no PT/EN pair and no localized view, so both languages share it.
        /// </summary>
        [XmlElement(ElementName = "imgParceiro")]
        public string ImgParceiro { get; set; }
    }

    [XmlRoot(ElementName = "parceiros")]
    public class Parceiros {

        /// <summary>
        /// Because XmlElement sits on a list, the "parceiro" elements lie directly under
        /// "parceiros" with no extra wrapping element, and they are added in document order.
        /// </summary>
        [XmlElement(ElementName = "parceiro")]
        public List<Parceiro> Parceiro { get; set; }
    }

    /// <summary>
    /// Five PT/EN pairs, each exposed through a LocalizedString property that chooses the language
    /// on read.
    /// </summary>
    [XmlRoot(ElementName = "informacoes")]
    public class Informacoes {

        [XmlElement(ElementName = "oqueePT")]
        public string OqueePT { get; set; }

        [XmlElement(ElementName = "oqueeEN")]
        public string OqueeEN { get; set; }
        public LocalizedString Oquee
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => OqueePT) :
new LocalizedString(() => OqueeEN);

                return text;
            }

        }


        [XmlElement(ElementName = "locaisvendaPT")]
        public string LocaisvendaPT { get; set; }

        [XmlElement(ElementName = "locaisvendaEN")]
        public string LocaisvendaEN { get; set; }

        public LocalizedString Locaisvenda
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => LocaisvendaPT) :
new LocalizedString(() => LocaisvendaEN);

                return text;
            }

        }

        [XmlElement(ElementName = "quanto_custaPT")]
        public string QuantoCustaPT { get; set; }

        [XmlElement(ElementName = "quanto_custaEN")]
        public string QuantoCustaEN { get; set; }
        public LocalizedString QuantoCusta
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => QuantoCustaPT) :
new LocalizedString(() => QuantoCustaEN);

                return text;
            }

        }

        [XmlElement(ElementName = "idade_necessariaPT")]
        public string IdadeNecessariaPT { get; set; }

        [XmlElement(ElementName = "idade_necessariaEN")]
        public string IdadeNecessariaEN { get; set; }

        public LocalizedString IdadeNecessaria
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => IdadeNecessariaPT) :
new LocalizedString(() => IdadeNecessariaEN);

                return text;
            }

        }

        [XmlElement(ElementName = "validadePT")]
        public string ValidadePT { get; set; }

        [XmlElement(ElementName = "validadeEN")]
        public string ValidadeEN { get; set; }
        public LocalizedString Validade
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => ValidadePT) :
new LocalizedString(() => ValidadeEN);

                return text;
            }

        }
    }

    /// <summary>
    /// Root element "media"; Medialink picks between the PT and EN strings as text only, with no
    /// parsing or checking of their content.
    /// </summary>
    [XmlRoot(ElementName = "media")]
    public class Media {

        [XmlElement(ElementName = "medialinkPT")]
        public string MedialinkPT { get; set; }

        [XmlElement(ElementName = "medialinkEN")]
        public string MedialinkEN { get; set; }

        public LocalizedString Medialink
        {
            get
            {
                var text = (LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName.ToLower() == "pt") ?
new LocalizedString(() => MedialinkPT) :
new LocalizedString(() => MedialinkEN);

                return text;
            }

        }
    }
}
