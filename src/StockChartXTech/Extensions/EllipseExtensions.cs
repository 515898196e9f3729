/*
 * Extension methods that give eight anchor points of an Ellipse's bounding box on a Canvas: the
 * four corners and the four edge midpoints. Each method starts from the attached Canvas.Left and
 * Canvas.Top values, then adds ActualWidth, ActualHeight or half of either.
 */
namespace StockChartXTech.Extensions
{
    static class EllipseExtensions
    {
        /// <summary>
        /// Top-left corner, taken from the attached Left and Top as they stand. If either was never
        /// set, WPF returns NaN and the point carries it.
        /// </summary>
        public static System.Windows.Point GetLT(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle), System.Windows.Controls.Canvas.GetTop(rectangle));
        }
        /// <summary>
        /// Top-right corner. With Left 10, Top 20 and ActualWidth 40, the point is (50, 20).
        /// </summary>
        public static System.Windows.Point GetRT(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth, System.Windows.Controls.Canvas.GetTop(rectangle));
        }
        public static System.Windows.Point GetLB(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle), System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight);
        }
        /// <summary>
        /// Bottom-right corner, which adds both sizes. ActualWidth and ActualHeight stay 0 until
        /// layout has run, so until then every point equals the top-left.
        /// </summary>
        public static System.Windows.Point GetRB(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth, System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight);
        }
        /// <summary>
        /// Centre of the top edge. With Left 10 and ActualWidth 40, x is 30.
        /// </summary>
        public static System.Windows.Point GetCT(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth / 2, System.Windows.Controls.Canvas.GetTop(rectangle));
        }
        public static System.Windows.Point GetCB(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth / 2, System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight);
        }
        /// <summary>
        /// Midpoint of the left edge. With Top 20 and ActualHeight 30, y is 35.
        /// </summary>
        public static System.Windows.Point GetLC(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle), System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight / 2);
        }
        public static System.Windows.Point GetRC(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth, System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight / 2);
        }
    }
}
