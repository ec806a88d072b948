/*
 * Shows a Mapsui map of the view model's pins, centred on the device location. The constructor
 * binds a new view model and starts Load without awaiting it, so the map is assigned to the view
 * only after the location lookup finishes. Load builds an OpenStreetMap layer in spherical
 * mercator, falls back to a fixed point and wider zoom when no location is returned, and reports
 * any failure to App Center instead of throwing. Appearing and disappearing attach and detach the
 * pin-click handler that toggles callouts.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using Mapsui;
using Mapsui.Extensions;
using Mapsui.Layers;
using Mapsui.Projections;
using Mapsui.Tiling;
using Mapsui.UI;
using Mapsui.UI.Forms;
using Ixviren.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixviren.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NearbyPage : ContentPage
    {
        /// <summary>
        /// Supplies the pins and location to Load and is told when the page disappears.
        /// </summary>
        NearbyViewModel vm;
        public NearbyPage()
        {
            InitializeComponent();
            BindingContext = vm = new NearbyViewModel();
            // Not awaited, so the constructor returns before the map exists.
            Load();
        }

        /// <summary>
        /// Being async void, an uncaught exception here would not reach the caller, hence the
        /// catch-all.
        /// </summary>
        async void Load()
        {
            try
            {
                var map = new Mapsui.Map
                {
                    CRS = "EPSG:3857"
                };

                map.Layers.Add(OpenStreetMap.CreateTileLayer("ixviren"));
                map.RotationLock = true;

                mapView.Pins.AddRange(vm.ListEntities);

                // Resolutions are indexed by zoom level, so 15 is close and the fallback 6 is much
                // wider.
                var mapResolution = map.Resolutions[15];

                var currentLocation = await vm.GetCurrentLocation();
                if (currentLocation == null)
                {
                    // Setting to default location .
                    currentLocation = new Xamarin.Essentials.Location()
                    {
                        Latitude = 38.4327178,
                        Longitude = -28.1567447
                    };
                    mapResolution = map.Resolutions[6];
                    // The fallback point is not the user's position, so no location marker is
                    // drawn.
                    mapView.MyLocationLayer.Enabled = false;
                }

                // Update the location
                mapView.MyLocationLayer.UpdateMyLocation(new Position(currentLocation.Latitude, currentLocation.Longitude), animated: false);
                // Takes longitude first and yields metres matching the map's EPSG:3857 CRS.
                var sphericalMercatorCoordinate = SphericalMercator.FromLonLat(currentLocation.Longitude, currentLocation.Latitude).ToMPoint();

                // Set the home start point of the map
                map.Home = n => n.NavigateTo(sphericalMercatorCoordinate, mapResolution);

                // Apply limits: no wider than the home view, which the view has not applied yet
                map.Limiter.ZoomLimits = new MinMax(1, mapResolution);

                // Apply the map
                mapView.Map = map;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "NearbyPage>Load", ex.Message },
                });
            }
        }

        protected override void OnAppearing()
        {
            // Paired with the removal in OnDisappearing so repeated appearances add only one
            // handler.
            mapView.PinClicked += OnPinClicked;
            mapView.IsVisible = true;
            mapView.Refresh();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            vm.OnDisappearing();

            mapView.PinClicked -= OnPinClicked;
            base.OnDisappearing();
        }



        private void OnPinClicked(object sender, PinClickedEventArgs e)
        {
            if (e.Pin != null)
            {
                if (e.Pin.Callout.IsVisible)
                {
                    e.Pin.HideCallout();
                }
                else
                {
                    e.Pin.ShowCallout();
                }
            }

            // Marks the click as handled even when no pin was hit.
            e.Handled = true;
        }
    }
}
