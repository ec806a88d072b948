/*
 * Builds the page's controls from its XAML, then gives it a new PartnerPageModel as the source for
 * its bindings.
 */
using Ixviren.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.CommunityToolkit;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Ixviren.Views
{
    public partial class PartnerPage : ContentPage
    {
        public PartnerPage()
        {
            InitializeComponent();

            // Each page instance gets its own model, so two pages do not share state.
            BindingContext = new PartnerPageModel();
        }
    }
}
