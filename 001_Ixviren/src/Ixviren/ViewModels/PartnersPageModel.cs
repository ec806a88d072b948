/*
 * Fills a page's partner list from the data already loaded into the running App, and opens a
 * partner page when one is selected. The constructor runs Load once, which copies
 * App.DadosIxviren.Parceiros.Parceiro into ListPartners. SelectedItemCommand calls OnItemSelected,
 * and ItemHeight reads the height of the CollectionView assigned to PartnersCollectionView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Ixviren.Models;

namespace Ixviren.ViewModels
{
    public class PartnersPageModel : BaseViewModel
    {


        CollectionView partnersCollectionView;
        double itemHeight;
        public ObservableCollection<Parceiro> ListPartners { get; }
        public Xamarin.Forms.Command<Parceiro> SelectedItemCommand { get; }
        public PartnersPageModel()
        {
            Title = "Partners";
            ListPartners = new ObservableCollection<Parceiro>();

            SelectedItemCommand = new Command<Parceiro>(OnItemSelected);
            Load();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Opened Page", new Dictionary<string, string> {
                            { "Page", "PartnersPage" }
                        });

        }

        void Load()
        {

            IsBusy = true; 

            try { 
            // Clearing first means a repeat call replaces the entries instead of appending
            // duplicates. If any link of the data chain below is null, the exception comes after
            // the clear, so the list is left empty and the error goes to App Center.
            ListPartners.Clear();
            foreach (var item in (App.Current as App).DadosIxviren.Parceiros.Parceiro)
            {
                ListPartners.Add(item);
            }

               
                

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                            { "PartnersPageModel>Load", ex.StackTrace }
                        });

            }
            finally
            {
                IsBusy = false;
            }
        }
        private async void OnItemSelected(Parceiro item)
        {
            if (item == null)
                return;
            
            // The partner's IdParceiro becomes the ItemId query value, e.g. id 7 gives
            // "PartnerPage?ItemId=7"; SelectedItem is cleared only after navigation finishes.
            await Shell.Current.GoToAsync($"PartnerPage?{nameof(PartnerPageModel.ItemId)}={item.IdParceiro}");

            SelectedItem = null;
        }

        public double ItemHeight { get
            { 
                // A height below 640 gives a fixed 160, while 800 gives 800 / 4 = 200; at exactly
                // 640 both branches give 160. PartnersCollectionView must be set before this is
                // read.
                if(PartnersCollectionView.Height < 640)
                {

                    return 160;
                }
                else
                {
                    return (PartnersCollectionView.Height / 4);
                }
            }
        }

        public CollectionView PartnersCollectionView { 
            get { return partnersCollectionView; }
            set { SetProperty(ref partnersCollectionView, value); }
        }

        private Parceiro _selectedItem;
        public Parceiro SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }
    }
}
