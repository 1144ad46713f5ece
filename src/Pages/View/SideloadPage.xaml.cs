using System.Windows.Controls;
using Windows.System;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for SideloadPage.xaml
    /// </summary>
    public partial class SideloadPage : UserControl
    {
        /// <summary>
        /// No logic of its own; the agree check box lives in the XAML.
        /// </summary>
        public SideloadPage()
        {
            InitializeComponent();
        }
    }
}
