/*
 * Builds map pins for the discount entities held in the app-wide DadosIxviren data and handles
 * taps on their callouts. The constructor fills ListEntities once. It reads an embedded SVG
 * marker, parses each entity's "latitude,longitude" text, and attaches a callout handler. That
 * handler navigates to the entity's discount page by looking the entity up again from its title.
 * Location support is separate: GetCurrentLocation asks for when-in-use permission, then requests
 * a fix with a cancellation source that OnDisappearing cancels.
 */
using Ixviren.Models;
using Ixviren.Translations;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mapsui.Styles;
using Mapsui.UI.Forms;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Position = Mapsui.UI.Forms.Position;
using Xamarin.CommunityToolkit.Extensions;

namespace Ixviren.ViewModels
{
    public class NearbyViewModel : BaseViewModel
    {
        /// <summary>
        /// Created anew by each GetCurrentLocation call and cancelled by OnDisappearing. It is null
        /// until the first call.
        /// </summary>
        private CancellationTokenSource cts;

        public Command BackCommand { get; }

        /// <summary>
        /// Plain list filled once in the constructor; it raises no collection change notifications.
        /// </summary>
        public List<Pin> ListEntities { get; }

        public NearbyViewModel()
        {
            Title = "Nearby Discounts";
            ListEntities = new List<Pin>();

            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));

            LoadEntities();

            Analytics.TrackEvent("Opened Page",
                        new Dictionary<string, string>
                        {
                            {"Page", "NearbyPage" }
                        });
        }

        /// <summary>
        /// Cancels an in-flight location request so it does not complete after the page has gone.
        /// Does nothing if no request was started or it was already cancelled.
        /// </summary>
        public void OnDisappearing()
        {
            if (cts != null && !cts.IsCancellationRequested)
                cts.Cancel();

        }


        private void LoadEntities()
        {
            IsBusy = true;
            try
            {
                ListEntities.Clear();
                var entities = ((App)App.Current).DadosIxviren.Descontos.Listadescontos.Desconto;
                // The marker SVG text is read once, and the same string is given to every pin.
                string svg;
                try
                {
                    // Load and read svg as xml markup string
                    var assembly = Assembly.GetExecutingAssembly();
                    var resourceName = "Ixviren.Resources.Images.pinMapa.svg";

                    var stream = assembly.GetManifestResourceStream(resourceName);
                    // GetManifestResourceStream returns null rather than throwing when no resource
                    // has this name, hence the explicit exception.
                    if (stream == null)
                    {
                        throw new Exception("Could not find EmbeddedResource " + resourceName);
                    }

                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        svg = reader.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> {
                        {"NearbyViewModel>GpsData", ex.Message } });

                    // Rethrown after logging so the outer catch ends the whole load. The error is
                    // then logged a second time, and ListEntities stays empty.
                    throw;
                }

                foreach (Desconto entity in entities)
                {
                    // Each entity has its own try block, so a non-numeric coordinate such as
                    // "abc", which makes double.Parse throw, drops only that entity's pin.
                    try
                    {
                        // Entities with empty or whitespace GpsData get no pin and are skipped
                        // silently.
                        if (!string.IsNullOrWhiteSpace(entity?.GpsData))
                        {
                            // GpsData
                            string[] gps = entity?.GpsData?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            // Expects exactly "latitude,longitude" with invariant-culture decimals, e.g.
                            // "38.7,-27.2". With any other count the entity gets no pin.
                            if (gps.Length == 2)
                            {
                                double latitude = double.Parse(gps[0], CultureInfo.InvariantCulture);
                                double longitude = double.Parse(gps[1], CultureInfo.InvariantCulture);
                                // The parsed position is stored back on the entity as well as
                                // being used for the pin.
                                entity.GpsPosition = new Position(latitude, longitude);
                            }
                            else
                            {
                                continue;
                            }

                            Pin entityPin = new Pin
                            {
                                Label = entity.TituloGeral.Localized,
                                Position = entity.GpsPosition,
                                Type = PinType.Svg,
                                Svg = svg,
                                Transparency = 0.2f,
                                Scale = 0.5f
                            };

                            // The callout title is the entity's localized title.
                            // Pin_InfoWindowClicked uses that title as the key to find the entity
                            // again.
                            entityPin.Callout.Type = CalloutType.Single;
                            entityPin.Callout.TitleFontSize = entityPin.Callout.ArrowHeight;
                            entityPin.Callout.Title = entity.TituloGeral.Localized;
                            entityPin.Callout.CalloutClicked += async (s, e) =>
                            {
                                if (e.Callout != null)
                                {
                                    await Pin_InfoWindowClicked(e.Callout.Title);
                                    e.Handled = true;
                                }
                            };
                            ListEntities.Add(entityPin);
                        }
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex, new Dictionary<string, string> {
                            {"NearbyViewModel>GpsData", ex.Message } });
                    }
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"NearbyViewModel>LoadEntities", ex.StackTrace } });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Requests a fix at medium accuracy with a 10-second timeout. Returns null when permission
        /// is not granted or when any exception occurs; the not-supported and not-enabled cases
        /// also show a Portuguese alert first.
        /// </summary>
        public async Task<Location> GetCurrentLocation()
        {
            try
            {
                PermissionStatus locationStatus = await CheckAndRequestLocationPermission();
                if (locationStatus != PermissionStatus.Granted)
                    return null;

                GeolocationRequest request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));

                cts = new CancellationTokenSource();
                return await Geolocation.GetLocationAsync(request, cts.Token);

            }
            catch (FeatureNotSupportedException)
            {
                // Handle not supported on device exception
                await Shell.Current.DisplayAlert("Erro", "Este equipamento não suporta localização", "OK");
            }
            catch (FeatureNotEnabledException)
            {
                // Handle not enabled on device exception
                await Shell.Current.DisplayAlert("Erro", "Por favor ative a localização", "OK");
            }
            catch (PermissionException)
            {
            }
            catch (Exception)
            {
                // Unable to get location
            }
            return null;
        }

        /// <summary>
        /// Returns at once if permission is already granted. Otherwise it shows an explanation when
        /// the platform says a rationale is appropriate, then prompts. It returns whatever status
        /// the prompt yields, which may still be a denial.
        /// </summary>
        public async Task<PermissionStatus> CheckAndRequestLocationPermission()
        {
            PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (status == PermissionStatus.Granted)
                return status;

            if (Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>())
            {
                // Prompt the user with additional information as to why the permission is needed
                await Shell.Current.DisplayAlert("Localização", "Para indicar os parceiros com descontos mais próximos de si, necessitamos da sua localização para mostrar no mapa.", "OK");
            }

            status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

            return status;
        }

        /// <summary>
        /// Resolves a tapped callout back to its entity by exact localized title match. List.Find
        /// returns the first match, so entities sharing a title all open the first one. The island
        /// and category are then looked up by the entity's ids to build the route.
        /// </summary>
        public async Task Pin_InfoWindowClicked(string pinName)
        {
            try
            {
                var entity = ((App)App.Current).DadosIxviren.Descontos.Listadescontos.Desconto.Find(x => x.TituloGeral.Localized == pinName);

                var island = ((App)App.Current).DadosIxviren.Descontos.Ilhas.Ilha.Find(x => x.IdIlhas == entity.IdIlha);
                var category = ((App)App.Current).DadosIxviren.Descontos.Categorias.Categoria.Find(x => x.IdCategoria == entity.IdCategoria);

                // Example: entity Id 12, island "Pico" and category "Food & Drink" give
                // "DiscountsEntityPage?EntityId=12&IslandName=Pico&CategoryName=Food%20%26%20Drink".
                var route = $"DiscountsEntityPage?EntityId={entity.Id}&";
                // Names are URL-escaped, so an ampersand or equals sign in them stays in the name.
                route += "IslandName=" + Uri.EscapeDataString(island.NomeIlha) + "&CategoryName=" + Uri.EscapeDataString(category.Nome.Localized);

                await Shell.Current.GoToAsync(route);
            }
            catch (Exception)
            {
                // A missing entity, island or category surfaces here as an exception and shows a
                // generic retry alert instead of navigating.
                await Shell.Current.DisplayAlert("Erro", "Por favor tente mais tarde", "OK");
            }
        }
    }
}
