/*
 * Failure view code-behind: builds its XAML content and opens the support web page from a handler.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for FailedPage.xaml
    /// </summary>
    public partial class FailedPage : UserControl
    {
        public FailedPage()
        {
            InitializeComponent();
        }

        private void ViewSupport(object sender, RoutedEventArgs e)
        {
            // UseShellExecute hands the address to the shell, which opens it in the default
            // browser.
            Process.Start(new ProcessStartInfo("https://support.vendor.example/Software/NGENUITY/") { UseShellExecute = true });
        }
    }
}
