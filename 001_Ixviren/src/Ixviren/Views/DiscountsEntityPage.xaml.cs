/*
 * Xamarin.Forms page that loads its XAML layout, then binds it to a new DiscountsEntityPageModel.
 */
using Ixviren.ViewModels;

using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class DiscountsEntityPage : ContentPage
    {
        public DiscountsEntityPage()
        {
            InitializeComponent();
            // Each page gets its own model instance, so pages share no state.
            BindingContext = new DiscountsEntityPageModel();
        }
    }
}
