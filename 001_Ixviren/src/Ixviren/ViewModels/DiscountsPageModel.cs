/*
 * Fills the island list from the app's loaded data at construction, and navigates to the island
 * page when an island is picked, or to the nearby page through its own command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Ixviren.Models;
using Ixviren.Views;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class DiscountsPageModel : BaseViewModel
    {
        public ObservableCollection<Ilha> ListIslands { get; }
        public Command<Ilha> SelectedItemCommand { get; }
        public Command NearbyCommand { get; }
        public DiscountsPageModel()
        {
            Title = "Discounts";

            ListIslands = new ObservableCollection<Ilha>();
            SelectedItemCommand = new Command<Ilha>(OnItemSelected);
            NearbyCommand = new Command(async () => await Shell.Current.GoToAsync(nameof(NearbyPage)));

            Load();

            Analytics.TrackEvent("Opened Page", new Dictionary<string, string>
            {
                { "Page", "DiscountsPage" }
            });
        }

        private void Load()
        {
            IsBusy = true;

            try
            {
                // Because the list is cleared before adding, a repeated Load replaces the list
                // rather than appending to it; a failure partway keeps the items added so far and
                // is reported to Crashes.
                ListIslands.Clear();
                foreach (Ilha item in ((App)App.Current).DadosIxviren.Descontos.Ilhas.Ilha)
                {
                    ListIslands.Add(item);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {{ "DiscountsPageModel>Load", ex.StackTrace }});                
            }
            finally
            {
                IsBusy = false;
            }
        }

        private Ilha _selectedItem;
        public Ilha SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        private async void OnItemSelected(Ilha item)
        {
            if (item == null)
                return;

            // The query keys come from nameof on the target view model's properties, so they
            // follow renames, and the island name is URL-escaped so characters such as '&' stay
            // part of it.
            await Shell.Current.GoToAsync($"{nameof(DiscountsIslandPage)}?{nameof(DiscountsIslandPageModel.IslandId)}={item.IdIlhas}&{nameof(DiscountsIslandPageModel.IslandName)}={Uri.EscapeDataString(item.NomeIlha)}");

            // Resetting the selection lets the same island be picked again.
            SelectedItem = null;
        }

    }
}
