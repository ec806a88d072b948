/*
 * Page binds to its own DataProtectionPageModel and notifies it whenever the page appears.
 */
using Ixviren.ViewModels;
using Xamarin.Forms;

namespace Ixviren.Views
{
	public partial class DataProtectionPage : ContentPage
    {
        DataProtectionPageModel _viewModel;

		public DataProtectionPage()
		{
            InitializeComponent();

			// The field keeps the same instance, so OnAppearing needs no BindingContext cast.
			BindingContext = _viewModel = new DataProtectionPageModel();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.OnAppearing();
        }
    }
}
