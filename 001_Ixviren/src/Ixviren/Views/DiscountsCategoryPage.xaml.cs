/*
 * Code-behind for a page that builds its compiled XAML layout, then binds it to a new discounts
 * category view model each time it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Ixviren.ViewModels;

namespace Ixviren.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiscountsCategoryPage : ContentPage
    {
        public DiscountsCategoryPage()
        {
            InitializeComponent();

            BindingContext = new DiscountsCategoryPageModel();
        }
    }
}
