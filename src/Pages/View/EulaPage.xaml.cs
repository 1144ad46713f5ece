/*
 * Code-behind for the licence agreement view; it only builds the content declared in its XAML.
 */
using System.Windows.Controls;
using Windows.ApplicationModel.Core;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for EulaPage.xaml
    /// </summary>
    public partial class EulaPage : UserControl
    {
        public EulaPage()
        {
            InitializeComponent();
        }
    }
}
