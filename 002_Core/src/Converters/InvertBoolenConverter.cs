using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Converters
{
    public class InvertBoolenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not bool pass through unchanged.
            if (value is bool)
            {
                return !((bool)value);
            }
            return value;
        }

        /// <summary>
        /// Inverts back, so a two-way binding writes the value the user chose.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
