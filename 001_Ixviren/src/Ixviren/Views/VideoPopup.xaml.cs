using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixviren.Views
{
    /// <summary>
    /// The intro video shown on the first start; the video file is the app's art, shipped with the
    /// platform project.
    /// </summary>
    public partial class VideoPopup : Popup
    {
        public VideoPopup()
        {
            InitializeComponent();
            // Fills the screen, converted from pixels to device-independent units.
            Size = new Size(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density, DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density);
        }

        /// <summary>
        /// Any tap on the video closes the popup.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Dismiss(this);
        }
    }
}
