/*
 * Xamarin.Forms page that loads its XAML layout, then binds it to a new InformationPageModel.
 */
using Ixviren.ViewModels;
using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class InformationPage : ContentPage
    {
        public InformationPage()
        {
            InitializeComponent();
            BindingContext = new InformationPageModel();
        }
    }
}
