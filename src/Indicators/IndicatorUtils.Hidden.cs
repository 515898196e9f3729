using System.Windows;

namespace JalvaDor.Indicators
{
    public static partial class IndicatorUtils
    {
        /// <summary>
        /// Hidden helper: lets the pointer find (and so move) <paramref name="element"/>, as the
        /// Fibonacci channel's shape is made hit-test visible at the same step.
        /// </summary>
        public static void Movable(UIElement element, bool value)
        {
            element.IsHitTestVisible = value;
        }

        /// <summary>
        /// Hidden helper: draws the element on whole device pixels, as its line and grid are made
        /// to at the same step.
        /// </summary>
        public static void MapToVerticalTimeFrame(UIElement element)
        {
            element.SnapsToDevicePixels = true;
        }
    }
}
