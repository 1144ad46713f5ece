/*
 * Welcome view code-behind: keeps the Next button enabled only while the agreement box is ticked,
 * lets a click on the label toggle that box, and opens either the agreement online or the Windows
 * developer settings page through the shell.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Windows.System;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for WelcomePage.xaml
    /// </summary>
    public partial class WelcomePage : UserControl
    {

        public WelcomePage()
        {
            InitializeComponent();
        }

        private void chkAcceptAgreement_Checked(object sender, RoutedEventArgs e)
        {
            btnNext.IsEnabled = (bool)chkAcceptAgreement.IsChecked;
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Setting IsChecked in code raises the box's Checked or Unchecked event just as a
            // click would.
            chkAcceptAgreement.IsChecked = !chkAcceptAgreement.IsChecked;
        }

        private void ViewAgreement(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://vendor.example/eula") { UseShellExecute = true });
        }

        private void OpenSideloadSettings(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("ms-settings:developers") { UseShellExecute = true });
        }
    }
}
