/*
 * Lists the discount categories from the app's loaded data and, once Shell supplies the island
 * name, derives that island's map image file name. Selecting a category navigates to the category
 * page and passes the island id and name and the category id and localized name in the query
 * string, then clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Ixviren.Helpers;
using Ixviren.Models;
using Ixviren.Views;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixviren.ViewModels
{
    [QueryProperty(nameof(IslandId), nameof(IslandId))]
    [QueryProperty(nameof(IslandName), nameof(IslandName))]
    public class DiscountsIslandPageModel : BaseViewModel
    {
        private int islandId;
        private string islandName;
        private string islandMapImage;

        public ObservableCollection<Categoria> ListCategory { get; }
        public Command<Categoria> SelectedItemCommand { get; }
        public Command BackCommand { get; }
        public DiscountsIslandPageModel()
        {
            Title = "Discounts by Island";

            ListCategory = new ObservableCollection<Categoria>();
            SelectedItemCommand = new Command<Categoria>(OnItemSelected);
            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));

            // Runs before Shell sets IslandId and IslandName, which works because the category
            // list does not depend on the island.
            Load();

            Analytics.TrackEvent("Opened Page", new Dictionary<string, string>
            {
                { "Page", "DiscountsIslandPage" }
            });
        }

        private void Load()
        {
            IsBusy = true;

            try
            {
                // Clearing first keeps a repeated Load from duplicating entries.
                ListCategory.Clear();
                foreach (Categoria item in ((App)App.Current).DadosIxviren.Descontos.Categorias.Categoria)
                {
                    ListCategory.Add(item);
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
        public int IslandId
        {
            get => islandId;
            set => SetProperty(ref islandId, value);
        }
        public string IslandName
        {
            get => islandName;
            set
            {
                // An unchanged name is skipped, so the image name is rebuilt only on a real
                // change; for a converter result X, the image becomes descontos_mapaX.jpg.
                if (value != islandName)
                {
                    // The image property is updated before islandName itself, so its change
                    // notification fires first.
                    IslandMapImage = $"descontos_mapa{Converters.ConvertIslandToFile(value)}.jpg";
                    SetProperty(ref islandName, value);
                }
            }
        }

        public string IslandMapImage
        {
            get => islandMapImage;
            set => SetProperty(ref islandMapImage, value);
        }

        private Categoria _selectedItem;
        public Categoria SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        /// <summary>
        /// Runs as the command callback, and a null parameter is ignored.
        /// </summary>
        private async void OnItemSelected(Categoria item)
        {
            if (item == null)
                return;

            // The island and category names are URL-escaped, so a '&' or '=' in them stays in the
            // name.
            await Shell.Current.GoToAsync($"{nameof(DiscountsCategoryPage)}?{nameof(IslandId)}={IslandId}&" +
                $"{nameof(IslandName)}={Uri.EscapeDataString(IslandName)}&" +
                $"CategoryId={item.IdCategoria}&" +
                $"CategoryName={Uri.EscapeDataString(item.Nome.Localized)}");

            // Clearing the selection after navigation lets the same category be chosen again.
            SelectedItem = null;
        }
    }
}
