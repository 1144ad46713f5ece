/*
 * A one-way WPF converter that resolves a resource in two steps: the parameter names an
 * application resource, and that resource's text is the name looked up in the project resource
 * manager.
 */
using NGenuityInstaller.Properties;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace NGenuityInstaller.Converters
{
    public class KeyToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value is ignored. If the application resource named by the parameter holds
            // the text Key, this returns ResourceManager.GetObject("Key").
            return Resources.ResourceManager.GetObject(Application.Current.Resources[parameter.ToString()].ToString());
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
