/*
 * A small image button for the window's title bar that shows an embedded image and raises Click.
 * Opacity shows its state: 0.5 at rest, 1.0 while hovered and 0.2 while disabled. Source works
 * like ImageButton.Icon: the change callback sends the value through the setter, which loads the
 * pack URI into the image. Click fires when the button is pressed, not when it is released.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет кнопку окна MainWindow, с прозрачностью и картинками.
    /// </summary>
    public partial class WindowsControlButton : UserControl
    {
        #region Public Events

        public event EventHandler Click;

        #endregion

        #region Public Dependency Properties

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(string), typeof(WindowsControlButton), new PropertyMetadata(Source_Changed));

        #endregion

        #region Public Properties

        public string Source
        {
            get { return (String)GetValue(SourceProperty); }
            set
            {
                SetValue(SourceProperty, value);
                // Source is a path relative to the assembly root and is resolved as an embedded
                // resource of NGenuityInstaller.
                var uriSource = new Uri("pack://application:,,,/NGenuityInstaller;component/" + value);
                var imageSource = new BitmapImage();
                imageSource.BeginInit();
                imageSource.UriSource = uriSource;
                imageSource.EndInit();
                this.image.Source = imageSource;
            }
        }

        private static void Source_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as WindowsControlButton;
            button.Source = e.NewValue as string;
        }

        public WindowsControlButton()
        {
            InitializeComponent();
            // The resting opacity is set here because IsEnabledChanged fires only on a change, not
            // for the starting state.
            this.Opacity = 0.5;
            IsEnabledChanged += WindowsControlButton_IsEnabledChanged;
        }

        #endregion

        #region Private Methods

        private void WindowsControlButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // e.NewValue holds the new boolean IsEnabled value.
            if ((bool)e.NewValue == true)
            {
                this.Opacity = 0.5;
                return;
            }
            this.Opacity = 0.2;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (IsEnabled == false)
            {
                return;
            }
            this.Opacity = 1.0;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (IsEnabled == false)
            {
                return;
            }
            this.Opacity = 0.5;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (IsEnabled == false)
            {
                return;
            }
            // Click is raised on press, and opacity drops to 0.5 as feedback. OnMouseUp raises it
            // back to 1.0, since the pointer is still over the button. MainWindow's WndProc leaves
            // title-bar presses over this button unhandled, so they reach this method instead of
            // starting a window drag.
            this.Opacity = 0.5;
            this.Click?.Invoke(this, e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsEnabled == false)
            {
                return;
            }
            this.Opacity = 1.0;
        }

        #endregion
    }
}
