/*
 * Page code-behind that builds its compiled XAML layout, then binds it to a new view model.
 */
using Ixviren.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixviren.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiscountsIslandPage : ContentPage
    {
        public DiscountsIslandPage()
        {
            InitializeComponent();
            // Each page instance creates its own model, and the XAML bindings resolve against it.
            BindingContext = new DiscountsIslandPageModel();
        }
    }
}
