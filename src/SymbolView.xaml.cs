/*
 * Wraps the TextBlock held as this view's Child, forwarding Text and FontFamily to it through a
 * lazily cached reference, and adds two static string-building helpers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for SymbolView.xaml
    /// </summary>
    public partial class SymbolView
    {
        private TextBlock _textBlock;

        #region Public Properties

        public string Text
        {
            get { return TextBlock.Text; }
            set { TextBlock.Text = value; }
        }

        public FontFamily FontFamily
        {
            get { return TextBlock.FontFamily; }
            set { TextBlock.FontFamily = value; }
        }

        #endregion

        #region Private Properties

        private TextBlock TextBlock
        {
            // Caches Child on first use; if Child is not a TextBlock the field stays null, is
            // retried on each access, and Text or FontFamily then throw NullReferenceException.
            get { return _textBlock ?? (_textBlock = Child as TextBlock); }
        }

        #endregion

        #region Public Constructors

        public SymbolView()
        {
            // Loads the XAML that supplies Child, so it must run before Text or FontFamily are
            // used.
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Test(int a, int b, int c)
        {
            // For example, Test(1, 2, 3) gives "s1_2_3".
            return string.Concat("s", a, "_", b, "_", c);
        }

        public static string Ⴅ<T>(T format, object[] args, char a, char b)
        {
            // A format whose type is not string becomes null here, which string.Format rejects
            // with ArgumentNullException.
            return string.Format(format as string, args);
        }
    }
}
