/*
 * Popup that shows a card number as a barcode, sized to fit the screen and closed by a tap.
 */
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class QrCodePopup : Popup
    {
        public QrCodePopup(string theCardNumber)
        {
            InitializeComponent();
            // A requested size larger than the display shrinks to the display size minus 100, then
            // is divided by Density; e.g. 1200 on a 1080 display at density 3 becomes 980 / 3 ≈
            // 326.7.
            double theWidth = (BarcodeViewer.WidthRequest > DeviceDisplay.MainDisplayInfo.Width ? DeviceDisplay.MainDisplayInfo.Width - 100 : BarcodeViewer.WidthRequest);
            double theHeight = (BarcodeViewer.HeightRequest > DeviceDisplay.MainDisplayInfo.Height ? DeviceDisplay.MainDisplayInfo.Height - 100 : BarcodeViewer.HeightRequest);
            Size = new Size(theWidth / DeviceDisplay.MainDisplayInfo.Density, theHeight / DeviceDisplay.MainDisplayInfo.Density);
            BindingContext = this;
            BarcodeViewer.BarcodeValue = theCardNumber;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Closes the popup, passing itself as the result.
            Dismiss(this);
        }
    }
}
