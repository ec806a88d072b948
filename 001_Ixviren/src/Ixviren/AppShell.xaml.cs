/*
 * Builds the app's Shell from its XAML layout, registers named routes for nine pages so they can
 * be opened by route string, and then opens on the card tab.
 */
using Ixviren.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixviren {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell {
        public AppShell() {
            InitializeComponent();

            // Each route string is the page's class name via nameof, so navigating with the same
            // nameof value resolves to that page type.
            Routing.RegisterRoute(nameof(LoginPage), typeof(LoginPage));
            Routing.RegisterRoute(nameof(PartnerPage), typeof(PartnerPage));
            Routing.RegisterRoute(nameof(DiscountsIslandPage), typeof(DiscountsIslandPage));
            Routing.RegisterRoute(nameof(DiscountsCategoryPage), typeof(DiscountsCategoryPage));
            Routing.RegisterRoute(nameof(DiscountsEntityPage), typeof(DiscountsEntityPage));
            Routing.RegisterRoute(nameof(BuyPage), typeof(BuyPage));
            Routing.RegisterRoute(nameof(BuyDataPage), typeof(BuyDataPage));
            Routing.RegisterRoute(nameof(NearbyPage), typeof(NearbyPage));
            Routing.RegisterRoute(nameof(DataProtectionPage), typeof(DataProtectionPage));

            // This must follow InitializeComponent, which creates the tabBar and cardItem fields
            // from XAML; it makes the card tab the one shown first.
            tabBar.CurrentItem = cardItem;
        }
    }
}
