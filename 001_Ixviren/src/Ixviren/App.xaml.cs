/*
 * Sets up the app's display language and localization, then shows the shell as the main page. On
 * start it loads the app data through BackendHelper and warns the user when nothing arrives. It
 * then starts App Center analytics and crash reporting, but only on physical devices. The loaded
 * data is kept in DadosIxviren, which raises a change notification whenever it is assigned.
 */
using System;
using System.Resources;
using System.Globalization;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Ixviren.Models;
using System.Threading.Tasks;
using MonkeyCache.FileStore;
using Ixviren.Helpers;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;

namespace Ixviren
{
    public partial class App : Application
    {
        private Dadosapp dadosIxviren;
        public Command LoadItemsCommand { get; }
        BackendHelper backendHelper = new BackendHelper();

        public App()
        {
            // An empty string comes back when no language has been saved, and that sends startup
            // into the fallback below.
            var systemLanguage = Preferences.Get("language", string.Empty);
            if (string.IsNullOrWhiteSpace(systemLanguage))
            {
                // Only Portuguese device cultures map to "pt"; every other culture maps to "en",
                // so a "fr-FR" device stores "en". The choice is saved, so later launches skip
                // this branch.
                if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "pt")
                    systemLanguage = "pt";
                else
                    systemLanguage = "en";

                Preferences.Set("language", systemLanguage);
            }

            CultureInfo.CurrentCulture = new CultureInfo(systemLanguage);

            // The handler is attached before the culture is assigned below, so that assignment
            // also updates the culture of the generated Lang resources.
            LocalizationResourceManager.Current.PropertyChanged += (_, __) => Translations.Lang.Culture = LocalizationResourceManager.Current.CurrentCulture;

            LocalizationResourceManager.Current.Init(Translations.Lang.ResourceManager);

            LocalizationResourceManager.Current.CurrentCulture = CultureInfo.CurrentCulture;

            InitializeComponent();

            Barrel.ApplicationId = "ixviren";

            dadosIxviren = new Dadosapp();

            
            MainPage = new AppShell();
        }

        protected override async void OnStart()
        {
            // Launch the Load command.           
            await ExecuteLoadCommand();            

            // This runs only after the load has finished without throwing, so a failed load also
            // skips App Center.
            if (DeviceInfo.DeviceType == DeviceType.Physical)
                AppCenter.Start("ios={ios-app-secret};android={android-app-secret}",
                                         typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        //load the data when the app starts 
        public async Task ExecuteLoadCommand()
        {            

            try
            {
                // A null result and a thrown exception both lead to the same "need online" alert.
                DadosIxviren = await backendHelper.GetDadosAsync();

                if (DadosIxviren == null)
                {
                    await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorNeedOnline, "OK");
                }
            }
            catch (Exception ex)
            {
                // The stack trace is logged under a key naming this method, and the exception is
                // then rethrown to the awaiting caller.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "App.xaml.cs>ExecuteLoadCommand", ex.StackTrace } });
                await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorNeedOnline, "OK");
                throw ex;
            }
        }
        
        public Dadosapp DadosIxviren
        {
            get { return dadosIxviren; }
            set
            {
                if (value != dadosIxviren)
                {
                    dadosIxviren = value;
                }
                // The notification is raised on every set, even when the same instance is assigned
                // again.
                OnPropertyChanged("DadosIxviren");                                  
            }
        }               
    }
}
