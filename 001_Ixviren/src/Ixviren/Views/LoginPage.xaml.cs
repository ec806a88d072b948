/*
 * Builds the login screen's XAML layout and binds it to a new LoginPageModel instance.
 */
using Xamarin.Forms;
using Ixviren.ViewModels;

namespace Ixviren.Views
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
            BindingContext = new LoginPageModel();
        }
    }
}
