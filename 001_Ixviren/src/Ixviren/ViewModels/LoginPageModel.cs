/*
 * View model for a login form that checks a birth date and a card number against a backend. The
 * two bound fields are inserted into a URL template, and BackendHelper fetches a Jovem record.
 * OnLoginClicked then takes one of two paths. If the record shows an unknown card, or a suspended
 * or deleted account, it shows an error and clears the stored preferences and both fields.
 * Otherwise it navigates back and shows a welcome toast. IsBusy guards the whole attempt, so
 * repeated taps are ignored until it finishes.
 */
using Ixviren.Helpers;
using Ixviren.Models;
using Ixviren.Translations;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class LoginPageModel : BaseViewModel
    {
        private BackendHelper backendHelper = new BackendHelper();
        private string dataNascimento;
        private string cartao;
        public Command LoginCommand { get; }
        public Command BackCommand { get; }


        public LoginPageModel()
        {
            Title = "Login";
            LoginCommand = new Command(OnLoginClicked);

            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));

            Analytics.TrackEvent("Opened Page",
                        new Dictionary<string, string>
                        {
                            {"Page", "LoginPage" }
                        });
        }

        /// <summary>
        /// Runs as async void from the command, so exceptions must be caught here. The catch shows
        /// a generic login error and reports the exception, with its stack trace, to Crashes.
        /// </summary>
        private async void OnLoginClicked()
        {
            if (IsBusy)
                return;

            // Set before the first await so that a second tap during the request hits the guard
            // above. The finally block resets it on every exit, including the early returns.
            IsBusy = true;
            try
            {
                if (string.IsNullOrWhiteSpace(DataNascimento) || string.IsNullOrWhiteSpace(Cartao))
                {
                    //Login Fail
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.FieldsRequirement, "OK");
                    return;
                }
                Jovem person;

                // The field text is URL-escaped into the URL template, with no format check.
                person = await backendHelper.GetLoginAsync(Constants.LoginUrl.Replace("***dataNascimento***", Uri.EscapeDataString(DataNascimento))
                     .Replace("***cartao***", Uri.EscapeDataString(Cartao)));

                // A card number of 0 in the response is treated as no matching account.
                if (person?.Numerocartao == 0)
                {
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.IncorrectData, "OK");

                    // Preferences.Clear removes every stored key, not just login data, so the
                    // stored card number and the saved language choice are dropped too.
                    Preferences.Clear();
                    ClearFields();
                    return;
                }
                // Estado 3 is reported as a suspended account and 4 as a deleted one. Any other
                // value falls through to the success path.
                if (person?.Estado == 3)
                {
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorSuspendedAccount, "OK");
                    Preferences.Clear();
                    ClearFields();
                    return;
                }
                if (person?.Estado == 4)
                {
                    await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorDeletedAccount, "OK");
                    Preferences.Clear();

                    ClearFields();
                    return;
                }

                //Login Success
                await Shell.Current.GoToAsync("..");
                // The toast is shown after navigating back, so it appears over the previous page.
                // Only the first space-separated word of Nome is used, e.g. "Ana Maria Silva"
                // gives "Ana".
                await Shell.Current.DisplayToastAsync(Lang.Welcome + " " + person?.Nome.Split(' ')[0], 3000);

                // The login event records the card number as the user identifier.
                Analytics.TrackEvent("Login",
                        new Dictionary<string, string>
                        {
                            {"User", person?.Numerocartao.ToString()}
                        });
            }
            catch (Exception ex)
            {
                await Shell.Current.DisplayAlert(Lang.Error, Lang.ErrorLogin, "OK");
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"LoginPageModel>OnLoginClicked", ex.StackTrace } });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Resets through the properties rather than the backing fields, so SetProperty notifies
        /// the bound entries.
        /// </summary>
        private void ClearFields()
        {
            DataNascimento = string.Empty;
            Cartao = string.Empty;
        }

        public string DataNascimento
        {
            get => dataNascimento;
            set => SetProperty(ref dataNascimento, value);
        }

        public string Cartao
        {
            get => cartao;
            set => SetProperty(ref cartao, value);
        }
    }
}
