using JalvaDor.Framework.Utils;

namespace JalvaDor
{
    /// <summary>
    /// The screen's measures for windows placed at a point of the screen.
    /// </summary>
    public static class ScreenHelper
    {
        /// <summary>
        /// What a window's position is for each pixel of the screen (96 over the screen's DPI): a
        /// point that <see cref="System.Windows.Media.Visual.PointToScreen"/> gives, times it, is
        /// where a window's Left and Top put the window.
        /// </summary>
        public static float GetDpiRatio()
        {
            return (float)(1 / DpiHelper.GetDpiScale());
        }
    }
}
