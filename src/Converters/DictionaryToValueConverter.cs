/*
 * A one-way WPF binding converter that uses the binding parameter as a key into the bound
 * dictionary and returns the value stored under it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace NGenuityInstaller.Converters
{
    public class DictionaryToValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IDictionary dict = value as IDictionary;
            return dict[parameter];
        }
        /// <summary>
        /// Binding back to the source is not supported, so ConvertBack always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
