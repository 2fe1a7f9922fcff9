using System;
using System.Windows.Data;
using System.Windows.Media;


namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    /// <summary>
    /// Maps false to a gray brush and true to a black brush for one-way bindings; converting back
    /// always yields null.
    /// </summary>
    internal class BoolToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null or for any value that is not a bool.
            if (!(bool)value) return Brushes.Gray;
            return Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
