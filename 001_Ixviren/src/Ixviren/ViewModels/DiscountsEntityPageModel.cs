/*
 * Shows one discount item looked up by id in the app's loaded data, and offers commands to go
 * back, open its map location, dial a number, open a web address and compose an email. Shell sets
 * the query properties, and setting EntityId runs Load, which finds the item and decides whether
 * the private address is shown. The map, phone, browser and email handlers share IsBusy as a
 * guard, so a tap during another handler returns at once, and each handler clears the flag in a
 * finally block. Failures are reported to Crashes keyed by the exception source with the item's
 * title as value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Ixviren.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Map = Xamarin.Essentials.Map;

namespace Ixviren.ViewModels
{
    /// <summary>
    /// Shell copies each named query parameter into the property of the same name, and only
    /// EntityId has a side effect.
    /// </summary>
    [QueryProperty(nameof(IslandName), nameof(IslandName))]
    [QueryProperty(nameof(CategoryName), nameof(CategoryName))]
    [QueryProperty(nameof(EntityId), nameof(EntityId))]
    public class DiscountsEntityPageModel : BaseViewModel
    {
        private string islandName;
        private string categoryName;
        private int entityId;
        private Desconto entity;
        private bool showPrivateUrl;

        public Command BackCommand { get; }
        public Command MapCommand { get; }
        public Command PhoneCommand { get; }
        public Command WebsiteCommand { get; }
        public Command EmailCommand { get; }

        public DiscountsEntityPageModel()
        {
            Title = "Discounts by Entity";

            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));
            MapCommand = new Command(async () => await OnMapSelected());
            // For these three commands, the view's CommandParameter supplies the number, the
            // address or the email recipient.
            PhoneCommand = new Command<string>(async (phonenumber) => await PlacePhoneCall(phonenumber));
            WebsiteCommand = new Command<string>(async (url) => await OpenBrowser(url));
            // The subject is fixed, the body is empty, and the bound address becomes the only
            // recipient.
            EmailCommand = new Command<string>(async (email) => await SendEmail("Contacto - Cartão Ixviren", "",
                new List<string>() { email }));


            Analytics.TrackEvent("Opened Page", new Dictionary<string, string>
            {
                { "Page", "DiscountsEntityPage" }
            });
        }
        /// <summary>
        /// Runs from the EntityId setter, so it runs again on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        private void Load()
        {

            IsBusy = true;

            try
            {
                // Find returns the first item with a matching Id, or null when none matches; with
                // null, the member accesses that follow throw into the catch, which then reports a
                // null title.
                Entity = ((App)App.Current).DadosIxviren.Descontos.Listadescontos.Desconto.Find(x => x.Id == EntityId);
                // The private address is shown only when Numerocartao holds a stored value other
                // than the default 0; with nothing stored, ShowPrivateUrl stays false.
                if (Preferences.Get("Numerocartao", 0) != 0)
                {
                    // Only the exact empty string fails this test, so a null Urlprivado also sets
                    // ShowPrivateUrl.
                    if (Entity.Urlprivado != string.Empty)
                    {
                        ShowPrivateUrl = true;
                    }
                }

                Analytics.TrackEvent("Opened Entity", new Dictionary<string, string>
                {   { "Entity", Entity.TituloGeralPT }});
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {   { ex.Source, Entity?.TituloGeralPT }});
            }
            finally
            {
                IsBusy = false;
            }

        }
        async Task OnMapSelected()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                if (!string.IsNullOrWhiteSpace(Entity?.GpsData))
                {
                    // Expects "latitude,longitude" with invariant decimal points: "12.5,-3.25"
                    // gives two parts and parses to 12.5 and -3.25, "12.5,-3.25,7" gives three
                    // parts and is ignored, and a part that is not a number makes Parse throw into
                    // the catch.
                    var values = Entity?.GpsData?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    if (values.Length == 2)
                    {
                        var latitude = double.Parse(values[0], CultureInfo.InvariantCulture);
                        var longitude = double.Parse(values[1], CultureInfo.InvariantCulture);

                        // A zero in either coordinate is treated as no location, and no map opens.
                        if (latitude != 0 && longitude != 0)
                        {
                            await NavigateTo(latitude, longitude, Entity.TituloGeral.Localized);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {   { ex.Source, Entity?.TituloGeralPT }});
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Has no busy check of its own; when called from OnMapSelected the flag is already set,
        /// and the map label is the item's localized title.
        /// </summary>
        public async Task NavigateTo(double lat, double lon, string name)
        {
            var location = new Location(lat, lon);
            var options = new MapLaunchOptions { Name = name };

            try
            {
                await Map.OpenAsync(location, options);
                Analytics.TrackEvent("Opened Map", new Dictionary<string, string>
                {   { "Entity", Entity.TituloGeralPT }});
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {   { ex.Source, Entity?.TituloGeralPT }});
            }
        }
        /// <summary>
        /// An unsupported device gets its own alert and no crash report, while any other failure
        /// gets a generic alert plus a report.
        /// </summary>
        public async Task PlacePhoneCall(string number)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                PhoneDialer.Open(number);
            }
            catch (FeatureNotSupportedException)
            {
                await Shell.Current.DisplayAlert("Erro", "Telefone não está disponivel neste dispositivo", "OK");
            }
            catch (Exception ex)
            {
                await Shell.Current.DisplayAlert("Erro", "Por favor tente mais tarde", "OK");
                Crashes.TrackError(ex, new Dictionary<string, string>
                {   { ex.Source, Entity?.TituloGeralPT }});
            }
            finally
            {
                IsBusy = false;
            }
        }
        public async Task OpenBrowser(string url)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // UriBuilder assumes http when the text has no scheme, so a bare host name still
                // opens; malformed text throws into the catch.
                var uri = new UriBuilder(url).Uri;

                // iOS hands the address to the external browser, while other platforms use the
                // system-preferred browser tinted with the app's "Primary" color resource.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Browser.OpenAsync(uri, BrowserLaunchMode.External);
                }
                else
                {
                    await Browser.OpenAsync(uri, new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Hide,
                        PreferredToolbarColor = (Color?)App.Current.Resources["Primary"],
                        PreferredControlColor = Color.White
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including one from a malformed address, shows this same
                // alert.
                await Shell.Current.DisplayAlert("Erro", "Não tem um navegador instalado no dispositivo", "OK");
                Crashes.TrackError(ex, new Dictionary<string, string>
                {   { ex.Source, Entity?.TituloGeralPT }});
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// The recipients are passed through as given; failures are split the same way as in
        /// PlacePhoneCall.
        /// </summary>
        public async Task SendEmail(string subject, string body, List<string> recipients)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                var message = new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients
                };

                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                await Shell.Current.DisplayAlert("Erro", "Email não está disponivel neste dispositivo", "OK");
            }
            catch (Exception ex)
            {
                await Shell.Current.DisplayAlert("Erro", "Por favor tente mais tarde", "OK");
                Crashes.TrackError(ex, new Dictionary<string, string>
                {   { ex.Source, Entity?.TituloGeralPT }});
            }
            finally
            {
                IsBusy = false;
            }
        }


        public string IslandName
        {
            get => islandName;
            set => SetProperty(ref islandName, value);
        }
        public string CategoryName
        {
            get => categoryName;
            set => SetProperty(ref categoryName, value);
        }
        public int EntityId
        {
            get => entityId;
            // The value is stored before Load runs, because Load reads EntityId to find the item.
            set
            {
                SetProperty(ref entityId, value);
                Load();
            }
        }
        public Desconto Entity
        {
            get => entity;
            set => SetProperty(ref entity, value);
        }

        public bool ShowPrivateUrl
        {
            get => showPrivateUrl;
            set => SetProperty(ref showPrivateUrl, value);
        }
    }
}
