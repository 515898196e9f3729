/*
 * User control that draws a zoom rectangle with left and right edge lines, a statistic area and a
 * close button. Presses on the edge lines and on the rectangle are forwarded as
 * LeftLineMouseLeftButtonDown, RightLineMouseLeftButtonDown and BothMouseLeftButtonDown with the
 * original mouse arguments. The close button raises CloseButtonClicked, and the subscribers decide
 * what dragging or closing means. SetScrollableMode switches the rectangle outline and the
 * statistic area between the three modes. ShowCloseButton is a Visibility dependency property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JalvaDor.Controls
{
    /// <summary>
    /// Логика взаимодействия для ZoomArea.xaml
    /// </summary>
    public partial class ZoomArea : UserControl
    {
        public event EventHandler<MouseButtonEventArgs> LeftLineMouseLeftButtonDown;
        public event EventHandler<MouseButtonEventArgs> RightLineMouseLeftButtonDown;
        public event EventHandler<MouseButtonEventArgs> BothMouseLeftButtonDown;
        /// <summary>
        /// Defaults to Visibility.Visible.
        /// </summary>
        public static DependencyProperty ShowCloseButtonProperty = DependencyProperty.Register("ShowCloseButton", typeof(Visibility), typeof(ZoomArea), new PropertyMetadata(Visibility.Visible));
        public event EventHandler CloseButtonClicked;

        public Visibility ShowCloseButton
        {
            get { return (Visibility)GetValue(ShowCloseButtonProperty); }
            set { SetValue(ShowCloseButtonProperty, value); }
        }

        #region  Constructors
        public ZoomArea()
        {
            InitializeComponent();
        }        
        #endregion

        void LeftZoomEdgeLineGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LeftLineMouseLeftButtonDown != null)
                LeftLineMouseLeftButtonDown(this, e);

            // Marked handled only after subscribers have run, so they see the unhandled arguments
            // and the press then stops routing.
            e.Handled = true;
        }

        void RightZoomEdgeLineGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (RightLineMouseLeftButtonDown != null)
                RightLineMouseLeftButtonDown(this, e);

            e.Handled = true;
        }

        internal void SetScrollableMode(SCROLLABLE_FORMAT sf)
        {
            // BOTH_LEFT_RIGHT draws a gray outline dashed two units on and two off with the
            // statistic area hidden. LEFT removes the outline and shows the statistic area, and
            // NONE removes the outline and hides it. Any other value leaves the control unchanged.
            switch (sf)
            {
                case SCROLLABLE_FORMAT.BOTH_LEFT_RIGHT:
                    {
                        ZoomRectangle.StrokeDashArray = new DoubleCollection() { 2, 2 };
                        ZoomRectangle.Stroke = Brushes.Gray;
                            
                        StatisticArea.Visibility=System.Windows.Visibility.Collapsed;
                            
                    }
                    break;
                case SCROLLABLE_FORMAT.LEFT:
                    {
                        ZoomRectangle.StrokeDashArray = null;
                        ZoomRectangle.Stroke = null;
                            
                        StatisticArea.Visibility=System.Windows.Visibility.Visible;
                    }
                    break;
                case SCROLLABLE_FORMAT.NONE:
                    {
                        ZoomRectangle.StrokeDashArray = null;
                        ZoomRectangle.Stroke = null;

                        StatisticArea.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
            }
        }

        void BtnCloseArea_Click(object sender, RoutedEventArgs e)
        {
            // The routed click arguments are passed on as plain EventArgs.
            if (CloseButtonClicked != null)
                CloseButtonClicked(this, e);
        }

        void ZoomRectangle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Unlike the edge handlers, this one does not set Handled, so the press keeps routing
            // after subscribers run.
            if (BothMouseLeftButtonDown != null)
                BothMouseLeftButtonDown(this, e);
        }
    }
}
