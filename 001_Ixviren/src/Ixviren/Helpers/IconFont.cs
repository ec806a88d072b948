/*
 * Names the glyph code points of an icon font so they can be used as text.
 */
namespace Ixviren.Helpers
{
  /// <summary>
  /// Values that represent icon font characters.
  /// </summary>
  static class IconFont
  {
        /// <summary>
        /// These values sit in the Unicode Private Use Area, which has no standard glyphs. They
        /// draw as icons only in a control whose font family is set to the icon font; in any other
        /// font they show as blanks or placeholder boxes.
        /// </summary>
        public const string IconCartao = "\uE800";
        public const string IconContactos = "\uE801";
        public const string IconDescontos = "\uE802";
        public const string LogoIj_login = "\uE803";
        public const string IconLingua = "\uE804";
        public const string LogoIj_splashscreen = "\uE805";
        public const string IconParceiros = "\uE806";
        public const string IconProteccaodados = "\uE807";
        public const string IconTerminarsessao = "\uE808";
        public const string IconVirarcartao = "\uE809";
        public const string IconMais = "\uE80A";
        public const string IconInformacoes = "\uE80B";
        public const string IconQrcode = "\uE80C";
        public const string IconMapa = "\uE80D";
        public const string IconNavegar = "\uE80E";
        public const string IconEliminar = "\uE80F";
        public const string Mail = "\uE810";
        public const string Globe = "\uE811";
        public const string Mobile = "\uE812";
        /// <summary>
        /// IconBack lies outside the E800–E812 run that the others fill in sequence.
        /// </summary>
        public const string IconBack = "\uF007";
    }
}
