/*
 * Xamarin.Forms page whose XAML bindings resolve against a BuyDataPageModel.
 */
using Ixviren.ViewModels;
using Xamarin.Forms;

namespace Ixviren.Views {
	public partial class BuyDataPage : ContentPage {
		public BuyDataPage() {
			InitializeComponent();
			// Each page instance creates its own view model.
			BindingContext = new BuyDataPageModel();
		}
	}
}
