using System.Windows.Controls;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for InstallProgressPage.xaml
    /// </summary>
    public partial class InstallProgressPage : UserControl
    {
        /// <summary>
        /// No logic of its own; the whole layout comes from the XAML.
        /// </summary>
        public InstallProgressPage()
        {
            InitializeComponent();
        }
    }
}
