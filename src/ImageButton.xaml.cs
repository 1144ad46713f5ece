/*
 * A user control that shows an icon and a caption over a background panel, and runs a bound
 * command when clicked. Each dependency property has a change callback that sends the new value
 * back through its CLR setter. The setter then pushes the value into the named child element, so
 * values set from XAML or bindings reach the visuals too. Enabled state and mouse events drive
 * opacity: 1.0 at rest, 0.6 while hovered, and 0.4 while pressed or disabled. The command fires on
 * mouse up, not on mouse down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет собой кнопку с картинкой и заголовком. Имеет зависимые свойства: Command(ICommand), Title(String), Icon(String, указывает на файл
    /// картинки внутри ресурсов).
    /// </summary>
    public partial class ImageButton : UserControl
    {
        #region Public Dependency Properties

        /// <summary>
        /// Command has no change callback because it is only read at click time, in OnMouseUp.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(ImageButton));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(String), typeof(ImageButton), new PropertyMetadata(Title_Changed));
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(String), typeof(ImageButton), new PropertyMetadata(Icon_Changed));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(Object), typeof(ImageButton), new PropertyMetadata(CommandParameter_Changed));
        public static readonly DependencyProperty FillBrushProperty = DependencyProperty.Register("FillBrush", typeof(SolidColorBrush), typeof(ImageButton), new PropertyMetadata(FillBrush_Changed));
        #endregion

        #region Public Properties

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public String Title
        {
            get { return (String)GetValue(TitleProperty); }
            set
            {
                SetValue(TitleProperty, value);
                // XAML and bindings set the value through SetValue and skip this setter, so
                // Title_Changed calls back into it to keep the text box updated either way.
                this.textbox.Text = value;
            }
        }

        private static void Title_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as ImageButton;
            // Calling the setter again with the same value does not raise this callback a second
            // time, because WPF reports only actual changes, so the round trip stops after one
            // pass.
            button.Title = e.NewValue as String;
        }

        public String Icon
        {
            get { return (String)GetValue(IconProperty); }
            set
            {
                SetValue(IconProperty, value);
                var uriSource = new Uri("pack://application:,,,/NGenuityInstaller;component/" + value);
                var imageSource = new BitmapImage();
                // BeginInit and EndInit bracket the UriSource assignment so the bitmap is set up
                // once, with its source already in place.
                imageSource.BeginInit();
                imageSource.UriSource = uriSource;
                imageSource.EndInit();
                this.icon.Source = imageSource;
            }
        }

        private static void Icon_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as ImageButton;
            button.Icon = e.NewValue as String;
        }

        public Object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        private static void CommandParameter_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as ImageButton;
            button.CommandParameter = e.NewValue;
        }

        public SolidColorBrush FillBrush
        {
            get { return (SolidColorBrush)GetValue(FillBrushProperty); }
            set 
            { 
                SetValue(FillBrushProperty, value);
                // While the control is disabled, the panel keeps the disabled brush. The new brush
                // is still stored, and ImageButton_IsEnabledChanged applies it when the control is
                // enabled again.
                if (this.IsEnabled == true)
                {
                    this.content.Background = value;
                }
            }
        }

        private static void FillBrush_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as ImageButton;
            button.FillBrush = e.NewValue as SolidColorBrush;
        }

        public ImageButton()
        {
            InitializeComponent();

            // Новая реализация изменения свойства - когда включено, когда выключено
            IsEnabledChanged += ImageButton_IsEnabledChanged;

            this.textbox.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            // The starting fill is looked up under ImageButtonBackgroundBrush, so that key must be
            // present in the application resources before any ImageButton is created.
            this.FillBrush = (SolidColorBrush)Application.Current.Resources["ImageButtonBackgroundBrush"];
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// When disabled, the control swaps to the ImageButtonBackgroundDisabledBrush resource and
        /// dims to 0.4. When enabled, it restores FillBrush and full opacity.
        /// </summary>
        private void ImageButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsEnabled == false)
            {
                this.content.Background = (SolidColorBrush)Application.Current.Resources["ImageButtonBackgroundDisabledBrush"];
                this.textbox.Opacity = 0.4;
                this.icon.Opacity = 0.4;
                return;
            }
            this.content.Background = this.FillBrush;
            this.textbox.Opacity = 1.0;
            this.icon.Opacity = 1.0;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (IsEnabled == false)
            {
                return;
            }
            // A press dims the control to 0.4. OnMouseUp or OnMouseLeave brings it back to 1.0.
            this.textbox.Opacity = 0.4;
            this.icon.Opacity = 0.4;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (IsEnabled == false)
            {
                return;
            }
            this.textbox.Opacity = 0.6;
            this.icon.Opacity = 0.6;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (IsEnabled == false)
            {
                return;
            }
            this.textbox.Opacity = 1.0;
            this.icon.Opacity = 1.0;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsEnabled == false)
            {
                return;
            }
            this.textbox.Opacity = 1.0;
            this.icon.Opacity = 1.0;
            // The command runs on release over the control. CanExecute is not consulted here, so
            // IsEnabled is the only gate, and CommandParameter is passed as is, including null.
            this.Command?.Execute(CommandParameter);
        }

        #endregion
    }
}
