/*
 * Xamarin.Forms page that loads its XAML layout, then binds it to a new DiscountsPageModel.
 */
using Ixviren.ViewModels;
using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class DiscountsPage : ContentPage
    {
        public DiscountsPage()
        {
            InitializeComponent();
			// Each page instance gets its own model, so pages share no state.
			BindingContext = new DiscountsPageModel();
        }
    }
}
