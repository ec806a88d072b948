/*
 * Decides what the card page shows from the card data stored in Xamarin.Essentials Preferences:
 * whether a card number exists, whether its validity date is still ahead, and its state code.
 * OnAppearing runs LoadAsync, which rebuilds DadosJovem from preferences through GetJovem. When
 * the stored validity has passed, it calls BackendHelper to log in again with the stored birth
 * date and card number. It then reads preferences again, so only values stored there count. The
 * result goes to ChangeStatus, which turns one of four status names into the visibility flags and
 * status text. The constructor also shows a video popup on first start only.
 */
using Ixviren.Helpers;
using Ixviren.Models;
using Ixviren.Views;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class CardPageModel : BaseViewModel
    {
        /// <summary>
        /// These flags and Status are set together by ChangeStatus, one group per status name.
        /// </summary>
        private bool isLoggedin;
        private bool isCardFrontVisible;
        private bool isValidating;
        private bool showQrCode;
        private string status;
        private Jovem dadosJovem;
        public Command LoginCommand { get; }
        public Command BuyCommand { get; }
        public Command QrCodeCommand { get; }

        private readonly BackendHelper backendHelper = new BackendHelper();

        public CardPageModel()
        {
            Title = "Card";
            // Starts as an empty Jovem so QrCodeCommand and the bindings have an object before
            // LoadAsync fills it.
            dadosJovem = new Jovem();

            LoginCommand = new Command(async () => await Shell.Current.GoToAsync("LoginPage"));
            BuyCommand = new Command(async () => await Shell.Current.GoToAsync("BuyPage"));
            // The popup gets the card number as text; ShowPopupAsync is not awaited, so the
            // command returns at once.
            QrCodeCommand = new Command(() =>
            {
                // open popup
                Shell.Current.Navigation.ShowPopupAsync(new QrCodePopup(DadosJovem.Numerocartao.ToString()));
            });

            // A missing key reads as true. The key is cleared before the popup shows, so the video
            // appears once. Clearing all preferences, as DataProtectionPageModel does after a
            // suspend or delete, removes the key again, and the next model built shows the video
            // again.
            if (Xamarin.Essentials.Preferences.Get("firstStart", true))
            {
                Xamarin.Essentials.Preferences.Set("firstStart", false);
                Shell.Current.Navigation.ShowPopupAsync(new VideoPopup());
            }

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Opened Page", new System.Collections.Generic.Dictionary<string, string>
            {
               { "Page", "CardPage" },
            });
        }

        /// <summary>
        /// async void cannot be awaited by the page; LoadAsync catches its own exceptions, so none
        /// escape here.
        /// </summary>
        public async void OnAppearing()
        {
            await LoadAsync();
        }
        /// <summary>
        /// A stored card number of 0 or none means no card. Otherwise the state code picks the
        /// status: 2 is valid, 1 is awaiting payment, 0 is awaiting validation, and any other value
        /// is no account with a login error alert.
        /// </summary>
        private async System.Threading.Tasks.Task LoadAsync()
        {
            IsBusy = true;
            // Visual helpers
            try
            {
                // App actions
                if (Xamarin.Essentials.Preferences.Get("Numerocartao", 0) != 0)
                {
                    // Card exists

                    // Update
                    GetJovem();
                    // A missing Validade reads as default(DateTime), which is never later than
                    // now, so such a card always goes to the login branch.
                    if (DadosJovem?.Validade > DateTime.Now)
                    {
                        // Get status
                        if (DadosJovem?.Estado == 2)
                        {
                            ChangeStatus("valid");
                        }
                        else if (DadosJovem?.Estado == 1)
                        {
                            ChangeStatus("awaitpayment");
                        }
                        else if (DadosJovem?.Estado == 0)
                        {
                            ChangeStatus("awaitvalidation");
                        }
                        else
                        {
                            ChangeStatus("noaccount");

                            await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorLogin, "OK");
                        }
                    }
                    else
                    {
                        // Validate

                        // Update
                        await backendHelper.GetLoginAsync(Constants.LoginUrl.Replace("***dataNascimento***", DadosJovem.Datadenascimento.ToString("yyyy-MM-dd")).Replace("***cartao***", DadosJovem.Numerocartao.ToString()));
                        // The login call above fills the URL template with the birth date as
                        // yyyy-MM-dd (for example 2001-03-09) and the card number. GetJovem then
                        // rereads preferences. If nothing updated the stored Validade, the check
                        // below fails again and the page ends at no account.
                        GetJovem();
                        if (DadosJovem?.Validade > DateTime.Now)
                        {
                            // Get status
                            if (DadosJovem?.Estado == 2)
                            {
                                ChangeStatus("valid");
                            }
                            else if (DadosJovem?.Estado == 1)
                            {
                                ChangeStatus("awaitpayment");
                            }
                            else if (DadosJovem?.Estado == 0)
                            {
                                ChangeStatus("awaitvalidation");
                            }
                            else
                            {
                                ChangeStatus("noaccount");

                                await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorLogin, "OK");
                            }
                        }
                        else
                        {
                            // The card is still expired after the refresh, so it is shown as no
                            // account, whatever the page showed before, and the alert is shown.
                            ChangeStatus("noaccount");
                            await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorExpirationDate, "OK");
                    }
                    }
                }
                else
                {
                    // Card doesn't exist
                    ChangeStatus("noaccount");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the login call, is logged and leaves the page
                // in the no-account state.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "CardPageModel>Load", ex.StackTrace },
                });
                ChangeStatus("noaccount");
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// "awaitvalidation" and "awaitpayment" set the same flags and differ only in the Status
        /// text. "noaccount" and "valid" leave Status as it was, and an unknown name changes
        /// nothing.
        /// </summary>
        private void ChangeStatus(string status)
        {
            if (string.Equals(status, "noaccount"))
            {
                IsLoggedin = false;
                IsCardFrontVisible = false;
                IsValidating = false;
                ShowQrCode = false;
            }
            else if (string.Equals(status, "awaitvalidation"))
            {
                Status = Translations.Lang.ErrorCardAwaitValidation;

                IsLoggedin = true;
                IsCardFrontVisible = true;
                IsValidating = true;
                ShowQrCode = false;
            }
            else if (string.Equals(status, "awaitpayment"))
            {
                Status = Translations.Lang.ErrorCardAwaitPayment;

                IsLoggedin = true;
                IsCardFrontVisible = true;
                IsValidating = true;
                ShowQrCode = false;
            }
            else if (string.Equals(status, "valid"))
            {
                IsLoggedin = true;
                IsCardFrontVisible = true;
                IsValidating = false;
                ShowQrCode = true;
            }
        }
        /// <summary>
        /// Missing keys fall back to 0, default(DateTime) or an empty string. A missing Estado
        /// therefore reads as 0, which LoadAsync maps to awaiting validation when the date is still
        /// valid.
        /// </summary>
        private void GetJovem()
        {
            // Update
            DadosJovem = new Jovem
            {
                Numerocartao = Preferences.Get("Numerocartao", 0),
                Validade = Preferences.Get("Validade", new DateTime()),
                Nome = Preferences.Get("Nome", string.Empty),
                Datadenascimento = Preferences.Get("Datadenascimento", new DateTime()),
                Naturalidade = Preferences.Get("Naturalidade", string.Empty),
                Nacionalidade = Preferences.Get("Nacionalidade", string.Empty),
                Cartaodecidadao = Preferences.Get("Cartaodecidadao", string.Empty),
                Nif = Preferences.Get("Nif", string.Empty),
                Morada = Preferences.Get("Morada", string.Empty),
                Contacto = Preferences.Get("Contacto", string.Empty),
                Email = Preferences.Get("Email", string.Empty),
                Qrcode = Preferences.Get("Qrcode", string.Empty),
                Estado = Preferences.Get("Estado", 0)
            };
        }

        public Jovem DadosJovem
        {
            get { return dadosJovem; }
            set { SetProperty(ref dadosJovem, value); }
        }
        public bool IsLoggedin
        {
            get => isLoggedin;
            set => SetProperty(ref isLoggedin, value);
        }
        public bool IsCardFrontVisible
        {
            get => isCardFrontVisible;
            set => SetProperty(ref isCardFrontVisible, value);
        }
        public bool IsValidating
        {
            get => isValidating;
            set => SetProperty(ref isValidating, value);
        }
        public bool ShowQrCode
        {
            get => showQrCode;
            set => SetProperty(ref showQrCode, value);
        }
        public string Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }
    }
}
