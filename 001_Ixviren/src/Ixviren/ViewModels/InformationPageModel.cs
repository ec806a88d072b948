/*
 * Exposes the app's loaded information object for binding, reading it once at construction and
 * reporting any failure to Crashes with the stack trace.
 */
using Ixviren.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class InformationPageModel : BaseViewModel
    {
        private Informacoes informations;
        public InformationPageModel()
        {
            Title = "Information";

            Load();

            Analytics.TrackEvent("Opened Page", new Dictionary<string, string>
            {
                { "Page", "InformationPage" }
            });
        }

        private void Load()
        {
            IsBusy = true;

            try
            {
                // Load is called only from the constructor, so a later replacement of the app's
                // object is not seen by this page model.
                Information = ((App)App.Current).DadosIxviren.Informacoes;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {{ "InformationPageModel>Load", ex.StackTrace }});
            }
            finally
            {
                IsBusy = false;
            }
        }

        public Informacoes Information
        {
            get => informations;
            set => SetProperty(ref informations, value);
        }
    }
}
