/*
 * Code-behind for the completion view; the constructor only builds the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for InstallationCompletedPage.xaml
    /// </summary>
    public partial class InstallationCompletedPage : UserControl
    {
        public InstallationCompletedPage()
        {
            InitializeComponent();
        }
    }
}
