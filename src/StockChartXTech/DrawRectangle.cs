/*
 * Wraps one WPF Rectangle on a Canvas. Add creates the rectangle and attaches it, Remove detaches
 * it, and the properties pass z-order and brushes through to it.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor;

namespace StockChartXTech
{
    class DrawRectangle
    {
        public Rectangle Rectangle;
        public void SetArgs(params object[] args)
        {
        }
        /// <summary>
        /// Add must run before the properties below are used, since they all read Rectangle.
        /// </summary>
        public void Add(Canvas c)
        {
            Rectangle = new Rectangle();
            c.Children.Add(Rectangle);
        }
        public void Remove(Canvas c)
        {
            c.Children.Remove(Rectangle);
        }
        /// <summary>
        /// Stored as the Panel attached property, so it orders the rectangle among its canvas
        /// siblings.
        /// </summary>
        public int ZIndex
        {
            get => Panel.GetZIndex(Rectangle);
            set => Panel.SetZIndex(Rectangle, value);
        }
        public Brush Stroke
        {
            get => Rectangle.Stroke;
            set => Rectangle.Stroke = value;
        }
        public Brush Fill
        {
            get => Rectangle.Fill;
            set => Rectangle.Fill = value;
        }
    }
}
