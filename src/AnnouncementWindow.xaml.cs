/*
 * A borderless-style announcement window: the title and body text are read and written straight
 * through the TitleText and TB controls, and the constructor paints the two borders from
 * application resources. The close control hides the window rather than closing it, so the same
 * instance can be given new text and shown again. Holding the left button while moving the mouse
 * drags the window.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LyAtnIMuZoN3QrvdU0t;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for AnnouncementWindow.xaml
    /// </summary>
    public partial class AnnouncementWindow : Window
    {
        public string AnnouncementTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TitleText.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { TitleText.Text = value; }
        }

        public string AnnouncementContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TB.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { TB.Text = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnnouncementWindow()
        {
            InitializeComponent();
            // The key comes from CL7beuKzn9NqDTQobms.bvIaXX5iuW(14530); the "as" cast yields null
            // when the resource is absent or is not a SolidColorBrush, and the fixed RGB 48,79,112
            // brush is used instead.
            var tryFindResource = Application.Current.TryFindResource(CL7beuKzn9NqDTQobms.bvIaXX5iuW(14530)) as SolidColorBrush;
            if (tryFindResource == null)
                tryFindResource = new SolidColorBrush(Color.FromRgb(48, 79, 112));
            borderTitle.Background = tryFindResource;
            // Same lookup-then-fallback pattern for the main background, falling back to RGB
            // 6,21,40.
            var solidColorBrush = Application.Current.TryFindResource(CL7beuKzn9NqDTQobms.bvIaXX5iuW(14644)) as SolidColorBrush;
            if (solidColorBrush == null)
                solidColorBrush = new SolidColorBrush(Color.FromRgb(6, 21, 40));
            borderMain.Background = solidColorBrush;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseCanvas_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled stops the release from reaching other mouse-up
            // handlers; Hide keeps the window object alive for reuse.
            e.Handled = true;
            Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            ClosePath.Fill = Brushes.DarkGray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            ClosePath.Fill = Brushes.Gray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // DragMove is only valid while the left button is down; any exception it raises is
                // dropped so a mouse move never propagates an error.
                if (e.LeftButton == MouseButtonState.Pressed)
                    DragMove();
            }
            catch
            {
            }
        }
    }
}
