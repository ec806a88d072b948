/*
 * Shows the purchase conditions held in the app-wide data on App, and lets the user go on to the
 * buy data page only once the conditions are accepted. The constructor wires the submit and back
 * commands, reads the conditions once through Load, and logs a page-open event to App Center
 * Analytics. Each handler sets IsBusy for its duration. It reports any exception to App Center
 * Crashes with its stack trace instead of letting it escape.
 */
using Ixviren.Models;
using System;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class BuyPageModel : BaseViewModel
    {
        private Condicoes conditions;
        public Command SubmitCommand { get; }
        public Command BackCommand { get; }
        private bool isConditionsAccepted;

        public BuyPageModel()
        {
            Title = "Buy";

            // Command runs these lambdas without observing their tasks, so each handler catches
            // its own exceptions.
            SubmitCommand = new Command(async () => await OnSubmit());
            BackCommand = new Command(async () => await OnBack());

            // Visual helpers
            Load();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Opened Page", new System.Collections.Generic.Dictionary<string, string>
            {
               { "Page", "BuyPage" },
            });
        }
        /// <summary>
        /// Runs only from the constructor, so the conditions are read once, when the model is
        /// built.
        /// </summary>
        void Load()
        {
            IsBusy = true;
            try
            {
                // A failed cast of Application.Current to App, or a null DadosIxviren, throws
                // here; the catch logs it and Conditions stays null.
                Conditions = ((App)Application.Current).DadosIxviren.Condicoes;
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "BuyPageModel>Load", ex.StackTrace },
                });
            }
            finally
            {
                IsBusy = false;
            }
        }
        public Condicoes Conditions
        {
            get { return conditions; }
            set { SetProperty(ref conditions, value); }
        }

        public bool IsConditionsAccepted
        {
            get => isConditionsAccepted;
            set => SetProperty(ref isConditionsAccepted, value);
        }


        /// <summary>
        /// The flag is normally set by the page's binding; with it unset, the alert is shown and
        /// nothing navigates.
        /// </summary>
        async System.Threading.Tasks.Task OnSubmit()
        {
            IsBusy = true;
            // Visual helpers
            try
            {
                // App actions
                if (IsConditionsAccepted)
                {
                    // Open buy data page
                    await Shell.Current.GoToAsync("BuyDataPage");
                }
                else
                {
                    // The early return still passes through finally, so IsBusy is reset on this
                    // path too.
                    await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorAcceptTerms, "OK");
                    return;
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "BuyPageModel>OnSubmit", ex.StackTrace },
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// ".." pops one level of the Shell navigation stack, returning to the page that opened
        /// this one.
        /// </summary>
        async System.Threading.Tasks.Task OnBack()
        {
            IsBusy = true;
            // Visual helpers
            try
            {
                // App actions
                await Shell.Current.GoToAsync("..");
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "BuyPageModel>OnBack", ex.StackTrace },
                });
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
