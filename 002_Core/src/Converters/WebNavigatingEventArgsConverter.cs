/*
 * Passes WebView navigation event arguments through a binding unchanged, so a command can receive
 * them, and rejects any other value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Converters
{
    public class WebNavigatingEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var input = value as WebNavigatingEventArgs;
            // Null also fails this check, so a missing argument throws instead of returning null.
            if (!(value is WebNavigatingEventArgs))
            {
                throw new ArgumentException("Expected WebNavigatingEventArgs as value", "value");
            }
            return input;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
