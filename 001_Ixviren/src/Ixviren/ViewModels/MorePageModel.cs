/*
 * View model for a settings-style page offering contact details, a data protection page, a
 * language switch, logout and the app version. Contact and data protection content are read once,
 * in the constructor, from the app-wide DadosIxviren data. The logged-in flag is instead re-read
 * from the stored card number each time OnAppearing is called. Changing the language or logging
 * out writes or clears Xamarin.Essentials preferences and then rebuilds or redirects the shell, so
 * state outside this view model changes too.
 */
using Ixviren.Helpers;
using Ixviren.Models;
using Ixviren.Translations;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class MorePageModel : BaseViewModel
    {
        bool isLoggedin;

        public MorePageModel()
        {
            Title = "More";

            // The alert body is the localized entity name and the localized contact text, joined
            // by a CRLF line break. Contact is read when the command runs, not when it is created.
            ContactCommand = new Command(async () => await Shell.Current.DisplayAlert(Lang.Contacts, Contact.Entidade.Localized +
                "\r\n" + Contact.Contactos.Localized, "OK"));

            DataProtectionCommand = new Command(async () => await Shell.Current.GoToAsync("DataProtectionPage"));

            LanguageCommand = new Command(async () => await OnChangeLanguage());

            EndSessionCommand = new Command(async () => await OnEndSession());

            AppVersion = String.Format("{0}.{1}.{2}", AppInfo.Version.Major, AppInfo.Version.Minor, AppInfo.Version.Build);

            Load();

            Analytics.TrackEvent("Opened Page",
            new Dictionary<string, string>
            {
                {"Page", "MorePage" }
            });
        }

        public void OnAppearing()
        {
            try
            {
                // The stored card number defaults to 0 when absent, so any non-zero value counts
                // as logged in.
                IsLoggedin = Preferences.Get("Numerocartao", 0) != 0;

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"MorePageModel>OnAppearing", ex.StackTrace } });
            }
        }


        private void Load()
        {
            IsBusy = true;
            try
            {
                // Casting App.Current requires the running application to be App. Any failure
                // here, such as missing data, is only logged and leaves Contact or DataProtection
                // unset.
                Contact = ((App)App.Current).DadosIxviren.Contactos.Contacto;
                DataProtection = ((App)App.Current).DadosIxviren.Protecaodados;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"MorePageModel>Load", ex.StackTrace } });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Offers two fixed languages through an action sheet and maps the chosen label to a
        /// culture code.
        /// </summary>
        async Task OnChangeLanguage()
        {
            IsBusy = true;
            try
            {
                string choice;
                // The returned text is compared against the same literal option labels; cancel or
                // a tap outside yields a value, or null, that matches neither, and the method
                // returns without changes.
                string response = await Shell.Current.DisplayActionSheet(Lang.Language, Lang.Cancel, null, "Português", "English");

                if (response == "Português")
                {
                    choice = "pt";
                }
                else if (response == "English")
                {
                    choice = "en";
                }
                else
                {
                    return;
                }

                LocalizationResourceManager.Current.CurrentCulture = CultureInfo.GetCultureInfo(choice);
                // The stored two-letter code, "pt" or "en" here, is read back from the culture
                // just set. The shell is then recreated so every page is built again under the new
                // culture, which also discards the current navigation stack.
                Preferences.Set("language", LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName);

                // refresh app
                Application.Current.MainPage = new AppShell();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"MorePageModel>OnChangeLanguage", ex.StackTrace } });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Logs out only when a card number is stored and the user confirms the alert. Otherwise it
        /// shows a toast or returns with nothing changed.
        /// </summary>
        async Task OnEndSession()
        {
            IsBusy = true;
            try
            {
                if (Preferences.Get("Numerocartao", 0) == 0)
                {
                    await Shell.Current.DisplayToastAsync(Lang.NoAccount, 3000);
                    return;
                }

                bool response = await Shell.Current.DisplayAlert(Lang.Logout, Lang.ConfirmLogout, Lang.Logout, Lang.Cancel);
                if (!response)
                    return;

                // Clearing all preferences removes the card number that OnAppearing checks, and
                // also the saved language.
                Preferences.Clear();
                // The absolute route resets navigation to the card page before the confirmation
                // toast is shown.
                await Shell.Current.GoToAsync("//CardPage");
                await Shell.Current.DisplayToastAsync(Lang.ConfirmationLogout, 3000);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"MorePageModel>OnEndSessionOpen", ex.StackTrace } });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Bindable flag that changes only when OnAppearing is called.
        /// </summary>
        public bool IsLoggedin
        {
            get => isLoggedin;
            set => SetProperty(ref isLoggedin, value);
        }

        Contacto contact;
        public Contacto Contact
        {
            get => contact;
            set => SetProperty(ref contact, value);
        }

        Protecaodados dataProtection;
        public Protecaodados DataProtection
        {
            get => dataProtection;
            set => SetProperty(ref dataProtection, value);
        }

        public string AppVersion { get; }

        public Command ContactCommand { get; }
        public Command DataProtectionCommand { get; }
        public Command LanguageCommand { get; }
        public Command EndSessionCommand { get; }
    }
}
