using System;
using System.Drawing;

namespace JalvaDor.Controls
{
    /// <summary>
    /// The screen's scale against 96 dots per inch: a pen of 1 / Width draws one device pixel.
    /// </summary>
    public sealed class AdjustWidth
    {
        private static AdjustWidth _instance;

        private AdjustWidth()
        {
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                Width = graphics.DpiX / 96.0;
            }
        }

        public double Width { get; private set; }

        public static AdjustWidth Instance()
        {
            return _instance ?? (_instance = new AdjustWidth());
        }
    }
}
