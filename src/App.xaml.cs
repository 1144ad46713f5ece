using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет собой класс для запуска приложения.
    /// </summary>
    public partial class App : Application
    {
        private static readonly ISet<CultureInfo> cultures = new HashSet<CultureInfo>();
        
        /// <summary>
        /// Создаёт объект класса App для демонстрации принятия решения об изменении языка.
        /// </summary>
        public App()
        {
            if (cultures.Contains(Thread.CurrentThread.CurrentUICulture))
            {
                // ToList takes a snapshot because removing from MergedDictionaries while
                // enumerating it would throw; afterwards at most one lang.* dictionary stays
                // loaded.
                foreach (var i in Current.Resources.MergedDictionaries.Where(d => d.Source?.OriginalString?.StartsWith("Resources/lang.") == true).ToList())
                    Current.Resources.MergedDictionaries.Remove(i);
                // For example, culture "de-DE" loads "Resources/lang.de-DE.xaml", so that file
                // must exist.
                Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri($"Resources/lang.{Thread.CurrentThread.CurrentUICulture.Name}.xaml", UriKind.Relative) });
            }
        }
    }
}
