using Ixviren.ViewModels;
using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class BuyPage : ContentPage
    {
        public BuyPage()
        {
            InitializeComponent();
            // The XAML's compiled bindings expect a BuyPageModel.
            BindingContext = new BuyPageModel();
        }
    }
}
