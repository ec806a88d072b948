/*
 * Collects a card purchase form bound to a Card, checks it locally, sends it as a query string to
 * the purchase endpoint, and interprets the XML reply. OnSubmit is the only path: it guards
 * re-entry with IsBusy and runs three checks in order: required fields, the IsFormValid flag, then
 * the postal code rule in ValidateAcoriano. It then builds the URL and awaits BackendHelper. Each
 * reply code maps to an alert; success also stores the card number and birth date in Preferences,
 * clears the form and navigates back two levels.
 */
using Ixviren.Helpers;
using Ixviren.Models;
using Ixviren.Translations;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class BuyDataPageModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for Card; replacing it through the property after a success or duplicate
        /// reply notifies bindings so the form clears.
        /// </summary>
        Card card;
        private BackendHelper backendHelper = new BackendHelper();
        /// <summary>
        /// Starts false and is changed only through IsFormValid, so submitting is refused until
        /// something outside this class sets it true.
        /// </summary>
        private bool isFormValid;

        public BuyDataPageModel()
        {
            Title = "Buy";
            card = new Card();
            isFormValid = false;
            // The async lambda runs inside a plain Command, so exceptions from OnSubmit must be
            // handled inside it, which its catch block does.
            SubmitCommand = new Command(async () => await OnSubmit());
            // ".." pops one page from the Shell navigation stack.
            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));
            Analytics.TrackEvent("Opened Page", new Dictionary<string, string>() { { "Page", "BuyDataPage" } });
        }

        public Card Card { get => card; set => SetProperty(ref this.card, value); }
        public bool IsFormValid { get => isFormValid; set => SetProperty(ref this.isFormValid, value); }

        public Command SubmitCommand { get; }
        public Command BackCommand { get; }

        async Task OnSubmit()
        {
            // A second tap while a request is in flight is ignored; the finally block resets
            // IsBusy on every exit, including the early returns below.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Validate Required Fields
                if (string.IsNullOrWhiteSpace(Card._purchased_nome)
                    || string.IsNullOrWhiteSpace(Card._purchased_mascul)
                    || string.IsNullOrWhiteSpace(Card._purchased_cartaocidadao)
                    || string.IsNullOrWhiteSpace(Card._purchased_nif)
                    || string.IsNullOrWhiteSpace(Card._purchased_datanascimento)
                    || string.IsNullOrWhiteSpace(Card._purchased_naturalidade)
                    || string.IsNullOrWhiteSpace(Card._purchased_naturalidadecp)
                    || string.IsNullOrWhiteSpace(Card._purchased_residencia)
                    || string.IsNullOrWhiteSpace(Card._purchased_residenciacp)
                    || string.IsNullOrWhiteSpace(Card._purchased_ilha)
                    || string.IsNullOrWhiteSpace(Card._purchased_concelho)
                    || string.IsNullOrWhiteSpace(Card._purchased_email)
                    || string.IsNullOrWhiteSpace(Card._purchased_telemovel))
                {
                    // This check also ensures ValidateAcoriano gets non-null postal codes, since
                    // it reads their Length.
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.FieldsRequirement, "OK");
                    return;
                }

                // Validate the form fields
                if (!IsFormValid)
                {
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.InvalidFields, "OK");
                    return;
                }

                // Validate if is a azorean
                if (!ValidateAcoriano(Card._purchased_naturalidadecp, Card._purchased_residenciacp))
                {
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.AzoreanRequirement, "OK");
                    return;
                }

                // Each form value is percent-encoded so spaces, accents or an & cannot split the
                // query; the billing and payment parameters are always sent empty and newsletters
                // as 0.
                string url = Constants.BuyCardUrl
                + "?&_purchased_nome=" + Uri.EscapeDataString(Card._purchased_nome)
                + "&_purchased_mascul=" + Uri.EscapeDataString(Card._purchased_mascul)
                + "&_purchased_cartaocidadao=" + Uri.EscapeDataString(Card._purchased_cartaocidadao)
                + "&_purchased_nif=" + Uri.EscapeDataString(Card._purchased_nif)
                + "&_purchased_datanascimento=" + Uri.EscapeDataString(Card._purchased_datanascimento)
                + "&_purchased_naturalidade=" + Uri.EscapeDataString(Card._purchased_naturalidade)
                + "&_purchased_naturalidadecp=" + Uri.EscapeDataString(Card._purchased_naturalidadecp)
                + "&_purchased_residencia=" + Uri.EscapeDataString(Card._purchased_residencia)
                + "&_purchased_residenciacp=" + Uri.EscapeDataString(Card._purchased_residenciacp)
                + "&_purchased_ilha=" + Uri.EscapeDataString(Card._purchased_ilha)
                + "&_purchased_concelho=" + Uri.EscapeDataString(Card._purchased_concelho)
                + "&_purchased_email=" + Uri.EscapeDataString(Card._purchased_email)
                + "&_purchased_telemovel=" + Uri.EscapeDataString(Card._purchased_telemovel)
                + "&_fatura_nome=" + ""
                + "&_fatura_contribuinte=" + ""
                + "&_visa_nome=" + ""
                + "&_visa_cartaonumero=" + ""
                + "&_visa_datavalidade=" + ""
                + "&_visa_codigoseguranca=" + ""
                + "&_multibanco_entidade=" + ""
                + "&_multibanco_referencia=" + ""
                + "&_multibanco_valor=" + ""
                + "&_newsletters=" + "0";

                // An empty or whitespace reply counts as a connection failure; a reply that is not
                // well-formed XML makes XDocument.Parse throw and ends in the catch block with the
                // same message.
                string retorno = await backendHelper.GetStringFromUrl(url);

                if (!string.IsNullOrWhiteSpace(retorno))
                {
                    XDocument xDocument = XDocument.Parse(retorno);

                    // Each registarcartao element under the root is handled in turn, so a reply
                    // with several shows several alerts and a reply with none shows nothing.
                    foreach (var registelement in xDocument.Root.Elements("registarcartao"))
                    {
                        var _mensagem = (string)registelement.Element("mensagem");

                        // The explicit string cast yields null when mensagem is absent, which
                        // falls to the default case.
                        switch (_mensagem)
                        {
                            case "1":
                                await Shell.Current.DisplayAlert(Lang.Buy, Lang.SuccessDataSent, "OK");

                                // The explicit int cast throws if numerocartao is absent or not an
                                // integer, sending control to the catch block after the success
                                // alert was already shown.
                                var _numerocartao = (int)registelement.Element("numerocartao");

                                Preferences.Set("Numerocartao", _numerocartao);
                                // The birth date is parsed with the current culture; a value that
                                // does not parse throws here, after the card number is already
                                // saved.
                                Preferences.Set("Datadenascimento", DateTime.Parse(Card._purchased_datanascimento));

                                Card = new Card();
                                // "../.." pops two pages, leaving both this page and the one
                                // before it.
                                await Shell.Current.GoToAsync("../..");

                                Analytics.TrackEvent("Bought Card", new Dictionary<string, string>() { { "Card Number", _numerocartao.ToString() } });
                                break;
                            case "2":
                                await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorDuplicated, "OK");
                                // A duplicate reply also clears the form and leaves, while codes 3
                                // and 4 keep the entered data so it can be corrected.
                                Card = new Card();
                                await Shell.Current.GoToAsync("../..");
                                break;
                            case "3":
                                await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorInvalidData, "OK");
                                break;
                            case "4":
                                await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorAge, "OK");
                                break;
                            default:
                                await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorConnection, "OK");
                                break;
                        }
                    }
                }
                else
                {
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorConnection, "OK");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown as a connection error and reported to App Center.
                await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorConnection, "OK");
                // The stack trace plus the entered _purchased_nome and _purchased_cartaocidadao
                // are attached as properties to the error report.
                Crashes.TrackError(ex,
                    new Dictionary<string, string>
                    {
                        {"BuyDataPageModel>OnSubmit", ex.StackTrace },
                        {"Name", Card._purchased_nome},
                        {"CC", Card._purchased_cartaocidadao}
                    });
            }
            finally
            {
                // Runs after every return in the try block too, so the command becomes usable
                // again.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns true when either code's first four characters parse to a number from 9500 to
        /// 9999. Example: "9500-321" takes "9500" and passes; "4000-100" gives 4000 and fails;
        /// "950" is shorter than four characters, is parsed whole as 950 and fails. A prefix that
        /// is not a number fails TryParse and that code is skipped.
        /// </summary>
        private bool ValidateAcoriano(string _naturalidadecp, string _residenciacp)
        {
            // Convert to INT
            if (int.TryParse(_naturalidadecp.Length >= 4 ? _naturalidadecp.Substring(0, 4) : _naturalidadecp, out int naturalidadecp))
                if (naturalidadecp >= 9500 && naturalidadecp <= 9999)
                    return true;

            // The residence code is only checked when the birthplace code did not already qualify.
            if (int.TryParse(_residenciacp.Length >= 4 ? _residenciacp.Substring(0, 4) : _residenciacp, out int residenciacp))
                if (residenciacp >= 9500 && residenciacp <= 9999)
                    return true;

            // Neither code parsed into the range.
            return false;
        }
    }
}
