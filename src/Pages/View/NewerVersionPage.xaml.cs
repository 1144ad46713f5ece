/*
 * Code-behind for the view shown when a newer version is installed; it only builds its XAML
 * content.
 */
using System.Windows.Controls;
using Windows.ApplicationModel.Core;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for NewerVersionPage.xaml
    /// </summary>
    public partial class NewerVersionPage : UserControl
    {
        public NewerVersionPage()
        {
            InitializeComponent();
        }
    }
}
