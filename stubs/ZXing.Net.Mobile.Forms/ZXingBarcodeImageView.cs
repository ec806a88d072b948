// Stand-in for ZXing.Net.Mobile.Forms (not served here): the barcode image view. The encoding is
// handed to the served ZXing.Net; drawing the matrix on screen is the platform's.
using ZXing;
using ZXing.Common;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeValueProperty =
            BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView), propertyChanged: OnBarcodeChanged);

        public static readonly BindableProperty BarcodeFormatProperty =
            BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE, propertyChanged: OnBarcodeChanged);

        public static readonly BindableProperty BarcodeOptionsProperty =
            BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), new EncodingOptions(), propertyChanged: OnBarcodeChanged);

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        public BarcodeFormat BarcodeFormat
        {
            get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        public EncodingOptions BarcodeOptions
        {
            get => (EncodingOptions)GetValue(BarcodeOptionsProperty);
            set => SetValue(BarcodeOptionsProperty, value);
        }

        /// <summary>The encoded barcode, null while there is no value.</summary>
        public BitMatrix Matrix { get; private set; }

        static void OnBarcodeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ZXingBarcodeImageView)bindable;
            // Only encodes the value into Matrix and never sets Source, so no picture shows,
            // unlike ZXing.Net.Mobile.Forms, whose platform renderer draws the barcode as the
            // view's image.
            view.Matrix = string.IsNullOrEmpty(view.BarcodeValue)
                ? null
                : new BarcodeWriterGeneric { Format = view.BarcodeFormat, Options = view.BarcodeOptions }.Encode(view.BarcodeValue);
        }
    }
}
