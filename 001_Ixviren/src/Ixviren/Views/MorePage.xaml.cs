/*
 * Creates a MorePageModel as the page's binding context and passes each appearance of the page on
 * to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Ixviren.ViewModels;

namespace Ixviren.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MorePage : ContentPage
    {
        private MorePageModel _viewModel;

        public MorePage()
        {
            InitializeComponent();
            // Kept in a field so OnAppearing can reach it without casting BindingContext.
            BindingContext = this._viewModel = new MorePageModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            this._viewModel.OnAppearing();
        }

    }
}
