/*
 * A RichTextBox whose content is filled from RTF, taken either from a file path (File) or from a
 * byte array (Buffer). Both are dependency properties, so they can be bound in XAML. A change to
 * either one runs a static callback that parses the RTF into the box's FlowDocument, replacing
 * what was shown. WPF runs these callbacks only when the value actually changes, so assigning the
 * same path or array again does not reload.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace NGenuityInstaller.Pages.View
{
    /// <summary>
    /// Interaction logic for RichTextFile.xaml
    /// </summary>
    public partial class RichTextFile : RichTextBox
    {
        public static DependencyProperty FileProperty = DependencyProperty.Register("File", typeof(string), typeof(RichTextFile),
            new PropertyMetadata(OnFileChanged));
        public static DependencyProperty BufferProperty = DependencyProperty.Register("Buffer", typeof(byte[]), typeof(RichTextFile),
            new PropertyMetadata(OnBufferChanged));

        public RichTextFile()
        {
            InitializeComponent();
        }

        public string File
        {
            set
            {
                SetValue(FileProperty, value);
            }
            get
            {
                return (string)GetValue(FileProperty);
            }
        }

        public byte[] Buffer
        {
            set
            {
                SetValue(BufferProperty, value);
            }
            get
            {
                return (byte[])GetValue(BufferProperty);
            }
        }

        private static void OnBufferChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RichTextFile selfRoot = d as RichTextFile;

            // A null buffer leaves the current document untouched.
            if (null != d && null != selfRoot.Buffer)
            {
                BufferFile(selfRoot.Buffer, selfRoot.Document);
            }
        }

        private static void OnFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RichTextFile selfRoot = d as RichTextFile;

            if (null != d)
            {
                ReadFile(selfRoot.File, selfRoot.Document);
            }
        }

        /// <summary>
        /// A path that does not exist, including null, is ignored and leaves the previous content
        /// in place.
        /// </summary>
        private static void ReadFile(string inFilename, FlowDocument inFlowDocument)
        {
            if (System.IO.File.Exists(inFilename))
            {
                // The range spans the whole document, so Load replaces all existing content rather
                // than inserting.
                TextRange range = new TextRange(inFlowDocument.ContentStart, inFlowDocument.ContentEnd);

                // FileShare.Read lets other readers open the file at the same time; the using
                // block closes it after parsing.
                using (FileStream fs = new FileStream(inFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    range.Load(fs, DataFormats.Rtf);
                }
            }
        }

        private static void BufferFile(byte[] inBuffer, FlowDocument inFlowDocument)
        {
            TextRange range = new TextRange(inFlowDocument.ContentStart, inFlowDocument.ContentEnd);

            using (MemoryStream stream = new MemoryStream(inBuffer, writable: false))
            {
                range.Load(stream, DataFormats.Rtf);
            }
        }
    }
}
