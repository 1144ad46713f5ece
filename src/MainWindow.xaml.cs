using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет главное окно приложения. Отсюда можно переключаться между страницами (BasePage).
    /// </summary>
    public partial class MainWindow : Window
    {
        #region DllImport(DefWindowProc)

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr DefWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        #endregion

        private HwndSource source;
        
        /// <summary>
        /// Получает команду закрытия.
        /// </summary>
        public ICommand CancelCommand { get; }
        
        public MainWindow()
        {
            // The command passes no CancelEventArgs, so answering No simply returns; the dialog
            // owner is the command parameter only if that is a MainWindow.
            CancelCommand = new RelayCommand(obj => OnClosing(obj, null));
            // Once shutdown is confirmed, the Closing handler is removed so the window closing
            // during shutdown does not ask again.
            SetupApplication.ShutdownRequested += () => Closing -= OnClosing;
            InitializeComponent();

            Loaded += MainWindow_Loaded;
            Unloaded += MainWindow_Unloaded;
        }

        #region Private Methods

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            this.source = HwndSource.FromHwnd(helper.Handle);
            this.source.AddHook(new HwndSourceHook(WndProc));
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate to the same method on the same instance compares equal, so this
            // removes the hook added on Loaded.
            this.source.RemoveHook(new HwndSourceHook(this.WndProc));
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // CancelDialogContent and CancelDialogTitle must exist in the application resources,
            // or ToString throws on null.
            if (MessageBox.Show(sender as MainWindow, Application.Current.Resources["CancelDialogContent"].ToString(), Application.Current.Resources["CancelDialogTitle"].ToString(),
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                SetupApplication.Shutdown();
            }
            else if (e != null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Обрабатывает любые сообщения Windows, которые будут представляться перед окном.
        /// </summary>
        /// <param name="hwnd">Обработчик окна, получающего сообщение.</param>
        /// <param name="msg">Значение идентификатора сообщения.</param>
        /// <param name="wParam">Дополнительная информация о сообщении. Содержимое этого параметра зависит от значения параметра msg.</param>
        /// <param name="lParam">Дополнительная информация о сообщении. Содержимое этого параметра зависит от значения параметра msg.</param>
        /// <param name="handled">Значение, указывающее, было ли обработано сообщение.</param>
        /// <returns>Результат, который зависит от посланного сообщения.</returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_LBUTTONDOWN = 0x0201;
            const int WM_NCLBUTTONDOWN = 0x00A1;
            const int HT_CAPTION = 0x0002;
            
            // Left clicks in the top 32 units become a title-bar drag, since the window has its
            // own title-bar buttons.
            if (msg == WM_LBUTTONDOWN)
            {
                System.Windows.Point point = Mouse.GetPosition(this);
                if (point.Y < 32)
                {
                    // A click within either button's width is left unhandled so the button
                    // receives it.
                    point = Mouse.GetPosition(btnClose);
                    if (point.X >= 0 && point.X < btnClose.ActualWidth)
                        return IntPtr.Zero;
                    point = Mouse.GetPosition(btnMinimize);
                    if (point.X >= 0 && point.X < btnMinimize.ActualWidth)
                        return IntPtr.Zero;
                    // WM_NCLBUTTONDOWN with HT_CAPTION starts the system window-move loop.
                    SendMessage(hwnd, WM_NCLBUTTONDOWN, new IntPtr(HT_CAPTION), IntPtr.Zero);
                    handled = true;

                    return IntPtr.Zero;
                }
            }

            // Unhandled messages go on to WPF, which runs the default action itself.
            return IntPtr.Zero;
        }

        private void btnMinimize_Click(object sender, EventArgs e) => 
            this.WindowState = WindowState.Minimized;

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The close button does nothing while installing, so the cancel prompt cannot be
            // opened from it mid-install.
            if (SetupApplication.Installing)
                return;
            this.Close();
        }

        #endregion
    }
}
