/*
 * Holds the code-behind for a Xamarin.Forms page that loads its layout from
 * Views/DiscountsEntityPage.xaml and reads and writes values on a DiscountsEntityPageModel. For
 * each bound value there is a getter, usually a setter, and a set of Part methods. A getter walks
 * from the model through Entity, and sometimes one more object, to the value. It returns the value
 * with true, or the default pair when any link on the way is null. A setter walks the same path
 * and drops the write when a link is null. The Part methods return each object along the path in
 * order, starting from the model.
 */
namespace Ixviren.Views {
    using Ixviren.ViewModels;
    using System;
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/DiscountsEntityPage.xaml")]
    public partial class DiscountsEntityPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Hands this page and its type to LoadFromXaml, which builds the visual tree at runtime
        /// from the XAML tied to DiscountsEntityPage. Any element a later step relies on exists
        /// only after this call has run.
        /// </summary>
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DiscountsEntityPage));
        }


		/// <summary>
		/// The command getters (Back, Map, Phone, Email, Website, PrivateUrl) only read a Command
		/// from the model and have no setter. For a null model they return (null, false) rather
		/// than (null, true).
		/// </summary>
		static global::System.ValueTuple<global::Xamarin.Forms.Command, bool> BackCommandGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<global::Xamarin.Forms.Command, bool> (e.BackCommand, true);
		}


		/// <summary>
		/// Part0 methods return the model itself, the first step of every path. There is one per
		/// binding, even where several bindings share the same path.
		/// </summary>
		static object BackCommandPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Two-level path: model, then Entity, then ImgDesconto. With a model whose Entity is null
		/// the result is (null, false). With an Entity whose ImgDesconto is null the result is
		/// (null, true), so the second item tells a broken path apart from a null value.
		/// </summary>
		static global::System.ValueTuple<string, bool> ImageGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.ImgDesconto, true);
		}


		/// <summary>
		/// If the model or its Entity is null the new value is dropped with no error, so the write
		/// has no effect until both exist.
		/// </summary>
		static void ImageSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.ImgDesconto = n;
		}


		static object ImagePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Dereferences e with no null check, so it expects a non-null model. Every Part1 and Part2
		/// method below has the same precondition.
		/// </summary>
		static object ImagePart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Reads IslandName straight off the model rather than from Entity, so only a null model
		/// breaks this path.
		/// </summary>
		static global::System.ValueTuple<string, bool> IslandNameGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<string, bool> (e.IslandName, true);
		}


		/// <summary>
		/// Writes to the model itself; a null model makes this a no-op.
		/// </summary>
		static void IslandNameSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			e.IslandName = n;
		}


		static object IslandNamePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static global::System.ValueTuple<string, bool> CategoryNameGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<string, bool> (e.CategoryName, true);
		}


		static void CategoryNameSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			e.CategoryName = n;
		}


		static object CategoryNamePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Three-level path ending in the Localized text of TituloGeral. It returns default when
		/// the model, Entity or TituloGeral is null. There is no matching setter, so this value
		/// only flows from the model to the page.
		/// </summary>
		static global::System.ValueTuple<string, bool> TitleGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			var text = entity.TituloGeral;
			if (text == null)
				return default;
			return new global::System.ValueTuple<string, bool> (text.Localized, true);
		}


		static object TitlePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object TitlePart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Third step of the title path. It requires both the model and Entity to be non-null, or
		/// the member access throws.
		/// </summary>
		static object TitlePart2 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity.TituloGeral;
		}


		/// <summary>
		/// Same three-step shape as the title, through Morada to its Localized text; there is no
		/// setter here either.
		/// </summary>
		static global::System.ValueTuple<string, bool> AddressGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			var text = entity.Morada;
			if (text == null)
				return default;
			return new global::System.ValueTuple<string, bool> (text.Localized, true);
		}


		static object AddressPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object AddressPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static object AddressPart2 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity.Morada;
		}


		/// <summary>
		/// Two-level path to the GpsData string on Entity, with the same null handling as the image
		/// getter.
		/// </summary>
		static global::System.ValueTuple<string, bool> GpsDataGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.GpsData, true);
		}


		static void GpsDataSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.GpsData = n;
		}


		static object GpsDataPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object GpsDataPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Reads MapCommand from the model; a null model yields (null, false).
		/// </summary>
		static global::System.ValueTuple<global::Xamarin.Forms.Command, bool> MapCommandGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<global::Xamarin.Forms.Command, bool> (e.MapCommand, true);
		}


		static object MapCommandPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// The phone getters and setters (Phone, PhoneParameter, PhoneText) all read and write the
		/// same Telefone field on Entity.
		/// </summary>
		static global::System.ValueTuple<string, bool> PhoneGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Telefone, true);
		}


		/// <summary>
		/// Writing through this setter changes the Telefone value that PhoneParameter and PhoneText
		/// read as well.
		/// </summary>
		static void PhoneSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Telefone = n;
		}


		static object PhonePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object PhonePart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static global::System.ValueTuple<global::Xamarin.Forms.Command, bool> PhoneCommandGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<global::Xamarin.Forms.Command, bool> (e.PhoneCommand, true);
		}


		static object PhoneCommandPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Supplies the same Telefone string that PhoneGetter returns, so this value and the
		/// displayed phone stay equal.
		/// </summary>
		static global::System.ValueTuple<string, bool> PhoneParameterGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Telefone, true);
		}


		static void PhoneParameterSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Telefone = n;
		}


		static object PhoneParameterPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object PhoneParameterPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static global::System.ValueTuple<string, bool> PhoneTextGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Telefone, true);
		}


		/// <summary>
		/// Third setter onto Telefone; whichever of the three phone setters runs last decides the
		/// stored value.
		/// </summary>
		static void PhoneTextSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Telefone = n;
		}


		static object PhoneTextPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object PhoneTextPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// The Email, EmailParameter and EmailText getters and setters all share Entity.Email,
		/// following the same pattern as the phone group.
		/// </summary>
		static global::System.ValueTuple<string, bool> EmailGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Email, true);
		}


		static void EmailSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Email = n;
		}


		static object EmailPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object EmailPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static global::System.ValueTuple<global::Xamarin.Forms.Command, bool> EmailCommandGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<global::Xamarin.Forms.Command, bool> (e.EmailCommand, true);
		}


		static object EmailCommandPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Returns Entity.Email, the same string as EmailGetter; a null model or Entity gives
		/// (null, false).
		/// </summary>
		static global::System.ValueTuple<string, bool> EmailParameterGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Email, true);
		}


		static void EmailParameterSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Email = n;
		}


		static object EmailParameterPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object EmailParameterPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static global::System.ValueTuple<string, bool> EmailTextGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Email, true);
		}


		/// <summary>
		/// Writes Entity.Email, so a change here is seen by the other two email getters too.
		/// </summary>
		static void EmailTextSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Email = n;
		}


		static object EmailTextPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object EmailTextPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Website, WebsiteParameter and WebsiteText all share Entity.Website, in the same layout
		/// as the phone and email groups.
		/// </summary>
		static global::System.ValueTuple<string, bool> WebsiteGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Website, true);
		}


		static void WebsiteSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Website = n;
		}


		static object WebsitePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object WebsitePart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static global::System.ValueTuple<global::Xamarin.Forms.Command, bool> WebsiteCommandGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<global::Xamarin.Forms.Command, bool> (e.WebsiteCommand, true);
		}


		static object WebsiteCommandPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Returns the same Entity.Website string as WebsiteGetter.
		/// </summary>
		static global::System.ValueTuple<string, bool> WebsiteParameterGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Website, true);
		}


		static void WebsiteParameterSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Website = n;
		}


		static object WebsiteParameterPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object WebsiteParameterPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static global::System.ValueTuple<string, bool> WebsiteTextGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Website, true);
		}


		/// <summary>
		/// Last of the three setters onto Entity.Website; it is dropped when the model or Entity is
		/// null.
		/// </summary>
		static void WebsiteTextSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Website = n;
		}


		static object WebsiteTextPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object WebsiteTextPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Three-level path through Subtitulo to its Localized text, returning default if any of
		/// the three links is null; there is no setter.
		/// </summary>
		static global::System.ValueTuple<string, bool> SubtitleGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			var text = entity.Subtitulo;
			if (text == null)
				return default;
			return new global::System.ValueTuple<string, bool> (text.Localized, true);
		}


		static object SubtitlePart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object SubtitlePart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		static object SubtitlePart2 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity.Subtitulo;
		}


		/// <summary>
		/// Three-level path through Descricao to its Localized text, with the same null handling as
		/// the title and subtitle.
		/// </summary>
		static global::System.ValueTuple<string, bool> DescriptionGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			var text = entity.Descricao;
			if (text == null)
				return default;
			return new global::System.ValueTuple<string, bool> (text.Localized, true);
		}


		static object DescriptionPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object DescriptionPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Third step of the description path; it assumes a non-null model and Entity.
		/// </summary>
		static object DescriptionPart2 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity.Descricao;
		}


		/// <summary>
		/// Reads a bool from the model. For a null model the default pair is (false, false), so
		/// only the second item shows whether false came from the model or from a missing model.
		/// </summary>
		static global::System.ValueTuple<bool, bool> ShowPrivateUrlGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<bool, bool> (e.ShowPrivateUrl, true);
		}


		/// <summary>
		/// Stores the flag on the model; a null model makes this a no-op.
		/// </summary>
		static void ShowPrivateUrlSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, bool n)
		{
			if (e == null)
				return;
			e.ShowPrivateUrl = n;
		}


		static object ShowPrivateUrlPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static global::System.ValueTuple<global::Xamarin.Forms.Command, bool> PrivateUrlCommandGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			return new global::System.ValueTuple<global::Xamarin.Forms.Command, bool> (e.WebsiteCommand, true);
		}


		static object PrivateUrlCommandPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Reads Entity.Urlprivado, the same value PrivateUrlGetter returns.
		/// </summary>
		static global::System.ValueTuple<string, bool> PrivateUrlParameterGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Urlprivado, true);
		}


		static void PrivateUrlParameterSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Urlprivado = n;
		}


		static object PrivateUrlParameterPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		static object PrivateUrlParameterPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}


		/// <summary>
		/// Two-level path to Urlprivado; returns (null, false) when the model or Entity is null.
		/// </summary>
		static global::System.ValueTuple<string, bool> PrivateUrlGetter (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			if (e == null)
				return default;
			var entity = e.Entity;
			if (entity == null)
				return default;
			return new global::System.ValueTuple<string, bool> (entity.Urlprivado, true);
		}


		/// <summary>
		/// Writes Entity.Urlprivado. It shares that field with PrivateUrlParameterSetter, so either
		/// setter changes both values.
		/// </summary>
		static void PrivateUrlSetter (Ixviren.ViewModels.DiscountsEntityPageModel e, string n)
		{
			if (e == null)
				return;
			var entity = e.Entity;
			if (entity == null)
				return;
			entity.Urlprivado = n;
		}


		static object PrivateUrlPart0 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e;
		}


		/// <summary>
		/// Second and last step of the private URL path; like every Part1 it dereferences the model
		/// without checking it.
		/// </summary>
		static object PrivateUrlPart1 (Ixviren.ViewModels.DiscountsEntityPageModel e)
		{
			return e.Entity;
		}
	}
}
