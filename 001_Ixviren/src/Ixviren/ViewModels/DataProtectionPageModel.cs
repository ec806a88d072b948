/*
 * Shows the data-protection text from the app-wide data and, for a user with a stored card, lets
 * them suspend or delete that card. OnAppearing sets IsLoggedin from whether a non-zero card
 * number is stored. OnCancelCard runs a chain of dialogs: pick an action, confirm it, give a
 * reason, optionally type a reason, then confirm again. Any back or cancel answer ends the chain
 * before the server is called. An XML reply whose root text is "1" clears all preferences, returns
 * to the card page and shows an e-mail notice. Any other reply, an empty reply or an exception
 * shows the connection error.
 */
using Ixviren.Helpers;
using Ixviren.Models;
using System;
using System.Xml.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.ViewModels
{
    public class DataProtectionPageModel : BaseViewModel
    {
        private bool isLoggedin;
        private Protecaodados dataprotection;
        public Command CancelCardCommand { get; }
        public Command BackCommand { get; }

        /// <summary>
        /// Used by both cancel branches to fetch the server's reply as a string.
        /// </summary>
        readonly BackendHelper backendHelper = new BackendHelper();

        public DataProtectionPageModel()
        {
            Title = "Data Protection";

            // Visual helpers
            Load();

            // App actions
            CancelCardCommand = new Command(async () => await OnCancelCard());

            // Visual helpers
            BackCommand = new Command(async () => await Shell.Current.GoToAsync(".."));

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Opened Page", new System.Collections.Generic.Dictionary<string, string>
            {
               { "Page", "DataProtectionPage" },
            });
        }
        /// <summary>
        /// Reads the data-protection content once, at construction; a failure is logged and
        /// DataProtection stays null.
        /// </summary>
        void Load()
        {
            IsBusy = true;
            try
            {
                DataProtection = ((App)Application.Current).DadosIxviren.Protecaodados;
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { "DataProtectionPageModel>Load", ex.StackTrace },
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Recomputed on every appearance, so after the preferences are cleared the next appearance
        /// sets IsLoggedin to false.
        /// </summary>
        public void OnAppearing()
        {
            try
            {
                // Update
                IsLoggedin = Preferences.Get("Numerocartao", 0) != 0;
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { Title + ">OnAppearing", ex.StackTrace },
                });
            }
        }

        /// <summary>
        /// The guard returns before IsBusy is set, so a second tap while the dialogs are open is
        /// ignored. Each early return inside try still passes through finally, which clears IsBusy.
        /// </summary>
        async System.Threading.Tasks.Task OnCancelCard()
        {
            // Visual helpers
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                // The sheet returns the text of the chosen button, so the branches compare against
                // translated strings. Back, or a dismissed sheet, matches neither branch and
                // nothing happens.
                var response = await Shell.Current.DisplayActionSheet(Translations.Lang.CancelCard, Translations.Lang.Back, null, new string[] { Translations.Lang.Suspend, Translations.Lang.Delete });
                string reason;
                if (response == Translations.Lang.Suspend)
                {
                    // Suspend card
                    if (!await Shell.Current.DisplayAlert(Translations.Lang.SuspendCard, Translations.Lang.ConfirmSuspend, Translations.Lang.Suspend, Translations.Lang.Back))
                    {
                        return;
                    }
                    // Back ends the flow, Skip becomes an empty reason, Other opens a free-text
                    // prompt, and a preset reason is sent as its translated label text.
                    reason = await Shell.Current.DisplayActionSheet(Translations.Lang.GiveReason, Translations.Lang.Back, Translations.Lang.Skip, new string[] { Translations.Lang.ReasonSuspend1, Translations.Lang.ReasonSuspend2, Translations.Lang.ReasonSuspend3, Translations.Lang.Other });
                    if (reason == Translations.Lang.Back)
                    {
                        return;
                    }
                    if (reason == Translations.Lang.Skip)
                    {
                        // An empty reason is still sent; only null aborts.
                        reason = string.Empty;
                    }
                    if (reason == Translations.Lang.Other)
                    {
                        // The prompt returns null when cancelled, which the null check below turns
                        // into an abort; typed text, even empty, goes on.
                        reason = await Shell.Current.DisplayPromptAsync(Translations.Lang.GiveReason, null, Translations.Lang.Suspend, Translations.Lang.Back, null, -1, null, "");
                    }
                    // Null comes from a dismissed sheet or a cancelled prompt. Nothing is sent.
                    if (reason == null)
                    {
                        return;
                    }
                    if (!await Shell.Current.DisplayAlert(Translations.Lang.Confirmation, Translations.Lang.ConfirmSuspend, Translations.Lang.Confirm, Translations.Lang.Back))
                    {
                        return;
                    }
                    // The stored card number and the chosen reason, escaped, fill the
                    // placeholders of the URL template.
                    var returnString = await backendHelper.GetStringFromUrl(Constants.SuspendUrl.Replace("***cartao***", Preferences.Get("Numerocartao", 0).ToString()).Replace("***motivo***", Uri.EscapeDataString(reason)));
                    // An empty or whitespace reply is treated as a connection failure without
                    // being parsed.
                    if (string.IsNullOrWhiteSpace(returnString))
                    {
                        await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorConnection, "OK");
                    }
                    else
                    {
                        // Malformed XML throws here and lands in the catch, which shows the
                        // connection error. Root.Value joins all text under the root, so a reply
                        // like <r>1</r> gives "1".
                        var returnXML = XDocument.Parse(returnString);
                        var returnValue = returnXML.Root.Value;
                        if (returnValue.Equals("1"))
                        {
                            // Removes every stored key, the card data and "firstStart" included,
                            // so the card page then finds no card number and shows no account.
                            Preferences.Clear();
                            // The "//" route replaces the navigation stack with the card page
                            // before the notice is shown.
                            await Shell.Current.GoToAsync("//CardPage");
                            await Shell.Current.DisplayAlert(Translations.Lang.AlertEmailSuspend, null, "OK");
                        }
                        else
                        {
                            await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorConnection, "OK");
                        }
                    }
                }
                else if (response == Translations.Lang.Delete)
                {
                    // Delete card
                    if (!await Shell.Current.DisplayAlert(Translations.Lang.DeleteCard, Translations.Lang.ConfirmDelete, Translations.Lang.Delete, Translations.Lang.Back))
                    {
                        return;
                    }
                    // Same flow as suspending, with two preset reasons and the delete wording.
                    reason = await Shell.Current.DisplayActionSheet(Translations.Lang.GiveReason, Translations.Lang.Back, Translations.Lang.Skip, new string[] { Translations.Lang.ReasonDelete1, Translations.Lang.ReasonDelete2, Translations.Lang.Other });
                    if (reason == Translations.Lang.Back)
                    {
                        return;
                    }
                    if (reason == Translations.Lang.Skip)
                    {
                        reason = string.Empty;
                    }
                    if (reason == Translations.Lang.Other)
                    {
                        reason = await Shell.Current.DisplayPromptAsync(Translations.Lang.GiveReason, null, Translations.Lang.Delete, Translations.Lang.Back, null, -1, null, "");
                    }
                    // As for suspending, null from a dismissed sheet or a cancelled prompt stops
                    // here with nothing sent.
                    if (reason == null)
                    {
                        return;
                    }
                    if (!await Shell.Current.DisplayAlert(Translations.Lang.Confirmation, Translations.Lang.ConfirmDelete, Translations.Lang.Confirm, Translations.Lang.Back))
                    {
                        return;
                    }
                    // Uses the delete URL template with the same card and reason placeholders.
                    var returnString = await backendHelper.GetStringFromUrl(Constants.DeleteUrl.Replace("***cartao***", Preferences.Get("Numerocartao", 0).ToString()).Replace("***motivo***", Uri.EscapeDataString(reason)));
                    if (string.IsNullOrWhiteSpace(returnString))
                    {
                        await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorConnection, "OK");
                    }
                    else
                    {
                        var returnXML = XDocument.Parse(returnString);
                        var returnValue = returnXML.Root.Value;
                        if (returnValue.Equals("1"))
                        {
                            Preferences.Clear();
                            await Shell.Current.GoToAsync("//CardPage");
                            await Shell.Current.DisplayAlert(Translations.Lang.AlertEmailDelete, null, "OK");
                        }
                        else
                        {
                            await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorConnection, "OK");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The alert is awaited before the error is logged.
                await Shell.Current.DisplayAlert(Translations.Lang.Error, Translations.Lang.ErrorConnection, "OK");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                {
                    { Title + ">OnCancelCard", ex.StackTrace },
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        public Protecaodados DataProtection
        {
            get { return dataprotection; }
            set { SetProperty(ref dataprotection, value); }
        }
        public bool IsLoggedin
        {
            get => isLoggedin;
            set => SetProperty(ref isLoggedin, value);
        }
    }
}
