/*
 * Shows one partner from the app-wide DadosIxviren data, chosen by the ItemId query parameter of a
 * Shell navigation. Assigning ItemId triggers Load, which finds the partner by IdParceiro. Load
 * publishes the result through the bindable Partner property and records an analytics event with
 * the partner's Portuguese title.
 */
using Ixviren.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    /// <summary>
    /// Shell sets ItemId from a query such as "?ItemId=7"; the attribute maps that parameter name
    /// to the property of the same name.
    /// </summary>
    [QueryProperty(nameof(ItemId), nameof(ItemId))]
    public class PartnerPageModel : BaseViewModel
    {
        private int itemId;
        private Parceiro partner;

        public PartnerPageModel()
        {
            Title = "Partner";

            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));

            Analytics.TrackEvent("Opened Page",
                        new Dictionary<string, string>
                        {
                            {"Page", "PartnerPage" }
                        });
        }
        public Command BackCommand { get; }

        public int ItemId
        {
            get
            {
                return itemId;
            }
            set
            {
                // Stored without change notification, and the load runs on every assignment, even
                // if the id is unchanged.
                itemId = value;
                Load(value);
            }
        }

        public Parceiro Partner
        {
            get => partner;
            set => SetProperty(ref partner, value);
        }

        private void Load(int itemId)
        {
            IsBusy = true;
            try
            {
                // If no partner has this id, Find returns null and Partner becomes null. Reading
                // the title below then throws, and the exception is only logged.
                Partner = ((App)App.Current).DadosIxviren.Parceiros.Parceiro.Find(x => x.IdParceiro == itemId);
                Analytics.TrackEvent("Opened Partner",
                        new Dictionary<string, string>
                        {
                            {"Partner", partner.TituloGeralPT }
                        });
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    {"PartnerPageModel>Load", ex.StackTrace } });
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
