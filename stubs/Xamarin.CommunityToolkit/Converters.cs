// Stand-in for Xamarin.CommunityToolkit (not served here): the converters the app uses.
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xamarin.CommunityToolkit.Converters
{
    /// <summary>True when the value is neither null nor an empty or blank text.</summary>
    public class IsNotNullOrEmptyConverter : IValueConverter, IMarkupExtension<IValueConverter>
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text ? !string.IsNullOrWhiteSpace(text) : value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();

        public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }

    public enum OperatorType
    {
        NotEqual,
        Smaller,
        SmallerOrEqual,
        Equal,
        Greater,
        GreaterOrEqual
    }

    /// <summary>
    /// Compares the value with ComparingValue by ComparisonOperator and gives TrueObject or
    /// FalseObject, or the bare result when those are not set. A value that is not comparable
    /// compares below any ComparingValue.
    /// </summary>
    public class CompareConverter : IValueConverter, IMarkupExtension<IValueConverter>
    {
        public OperatorType ComparisonOperator { get; set; }
        public IComparable ComparingValue { get; set; }
        public object TrueObject { get; set; }
        public object FalseObject { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var order = value is IComparable comparable ? comparable.CompareTo(ComparingValue) : (ComparingValue == null ? 0 : -1);
            bool result;
            switch (ComparisonOperator)
            {
                case OperatorType.NotEqual: result = order != 0; break;
                case OperatorType.Smaller: result = order < 0; break;
                case OperatorType.SmallerOrEqual: result = order <= 0; break;
                case OperatorType.Equal: result = order == 0; break;
                case OperatorType.Greater: result = order > 0; break;
                default: result = order >= 0; break;
            }
            if (TrueObject == null && FalseObject == null)
                return result;
            return result ? TrueObject : FalseObject;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();

        public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
