/*
 * Page that makes a PartnersPageModel its binding context and, each time it appears, gives that
 * model the page's PartnersCollection view.
 */
using Ixviren.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixviren.Views
{
    public partial class PartnersPage : ContentPage
    {
        PartnersPageModel vm;

        public PartnersPage()
        {
            InitializeComponent();

			// vm points to the same model object as BindingContext, so later assignments reach the
			// bound model.
			this.BindingContext = vm = new PartnersPageModel();
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();
			vm.PartnersCollectionView = PartnersCollection;
		}
	}
}
