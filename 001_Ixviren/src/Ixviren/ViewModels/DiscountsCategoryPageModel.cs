/*
 * Lists the discounts of one island and one category, both passed in as Shell query parameters,
 * and opens the detail page for a tapped discount. Load clears ListEntities and refills it from
 * the app-wide discount list, filtered by the current island id and category id. Setting
 * IslandName also derives the name of the island's map image. Tapping an item navigates to
 * DiscountsEntityPage with the discount id and both names.
 */
using Ixviren.Helpers;
using Ixviren.Models;
using Ixviren.Views;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    /// <summary>
    /// Shell assigns these from the navigation query after construction, in no set order, so the
    /// IslandId and CategoryId setters both trigger a Load.
    /// </summary>
    [QueryProperty(nameof(IslandId), "IslandId")]
    [QueryProperty(nameof(IslandName), "IslandName")]
    [QueryProperty(nameof(CategoryId), "CategoryId")]
    [QueryProperty(nameof(CategoryName), "CategoryName")]
    public class DiscountsCategoryPageModel : BaseViewModel
    {
        private int islandId;
        private string islandName;
        private string islandMapImage;
        private int categoryId;
        private string categoryName;
        public ObservableCollection<Desconto> ListEntities { get; }
        public Command<Desconto> SelectedItemCommand { get; }
        public Command BackCommand { get; }
        private Desconto _selectedItem;
        public DiscountsCategoryPageModel()
        {
            Title = "Discounts by Category";

            ListEntities = new ObservableCollection<Desconto>();
            // OnItemSelected is async void, so the command starts navigation and returns without
            // waiting.
            SelectedItemCommand = new Command<Desconto>((item) => OnItemSelected(item));

            // Visual helpers
            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Opened Page", new System.Collections.Generic.Dictionary<string, string>
            {
               { "Page", "DiscountsCategoryPage" },
            });
        }
        /// <summary>
        /// ListEntities is cleared before filtering, so repeated loads don't duplicate entries. An
        /// exception after the clear is logged and leaves the list empty.
        /// </summary>
        void Load()
        {
            IsBusy = true;
            try
            {
                ListEntities.Clear();

                // Filters by island, then by category; the Load of whichever id arrives last
                // sees both.
                var islandDiscounts = ((App)Application.Current).DadosIxviren.Descontos.Listadescontos.Desconto.FindAll(x => x.IdIlha == IslandId);
                var categoryDiscounts = islandDiscounts.FindAll(x => x.IdCategoria == CategoryId);
                foreach (var d in categoryDiscounts)
                {
                    ListEntities.Add(d);
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "DiscountsCategoryPageModel>Load", ex.StackTrace },
                });
            }
            finally
            {
                IsBusy = false;
            }
        }
 
        public int IslandId
        {
            get
            {
                return islandId;
            }
            set
            {
                SetProperty(ref islandId, value);
                // Load runs on every assignment, even when the value is unchanged.
                Load();
            }
        }
        public string IslandName
        {
            get
            {
                return islandName;
            }
            set
            {
                // The map image is set only when the name changes, and before the name itself. Its
                // file name wraps the converter's result, so a result of "X" gives
                // "descontos_mapaX.jpg".
                if (value != islandName)
                {
                    IslandMapImage = $"descontos_mapa{Converters.ConvertIslandToFile(value)}.jpg";
                    SetProperty(ref islandName, value);
                }
            }
        }
        public string IslandMapImage
        {
            get
            {
                return islandMapImage;
            }
            set
            {
                SetProperty(ref islandMapImage, value);
            }
        }

        public int CategoryId
        {
            get
            {
                return categoryId;
            }
            set
            {
                SetProperty(ref categoryId, value);
                Load();
            }
        }
        public string CategoryName
        {
            get
            {
                return categoryName;
            }
            set
            {
                SetProperty(ref categoryName, value);
            }
        }
        public Desconto SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }
        /// <summary>
        /// Both names are escaped for the query string, so an island named "Santa Maria" travels as
        /// "Santa%20Maria". The target page receives EntityId, IslandName and CategoryName.
        /// </summary>
        async void OnItemSelected(Desconto item)
        {
            if (item == null)
                return;

            // This will push the DiscountsEntityPage onto the navigation stack
            await Shell.Current.GoToAsync($"{nameof(DiscountsEntityPage)}?{nameof(DiscountsEntityPageModel.EntityId)}={item.Id}" + $"&IslandName={Uri.EscapeDataString(IslandName)}" + $"&CategoryName={Uri.EscapeDataString(CategoryName)}");

            // Reset the selected item to null
            SelectedItem = null;
        }
    }
}
