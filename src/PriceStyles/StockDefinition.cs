/*
 * Maps an integer bar width to a StockConfig holding a stroke thickness and left and right
 * half-tick lengths, using a static table filled on first access. Widths 1 to 15 are listed; any
 * other width, including zero or negative, falls back to the width-15 entry.
 */
namespace JalvaDor.PriceStyles
{
    using System.Collections.Generic;
    using System.Windows.Media;

    /// <summary>
    /// The constructor takes the left tick first, then thickness, then right tick, unlike the field
    /// order.
    /// </summary>
    public struct StockConfig
    {
        public int StrokeThickness;
        public int RightHalfTick;
        public int LeftHalfTick;

        public StockConfig(int leftHalfTick, int strokeThickness, int rightHalfTick)
        {
            this.StrokeThickness = strokeThickness;
            this.RightHalfTick = rightHalfTick;
            this.LeftHalfTick = leftHalfTick;
        }
    }

    public static class StockDefinition
    {
        static Dictionary<int, StockConfig> _barWidthVsStockConfig;

        static Dictionary<int, StockConfig> BarWidthVsStockConfig
        {
            get
            {
                if (_barWidthVsStockConfig == null)
                {
                    _barWidthVsStockConfig = new Dictionary<int, StockConfig>();
                    // Each row is (left, stroke, right) with stroke 1; odd widths sum exactly,
                    // e.g. width 5 gives 2+1+2 = 5, while width 6 also gives 5.
                    _barWidthVsStockConfig.Add(1, new StockConfig(0, 1, 0));
                    _barWidthVsStockConfig.Add(2, new StockConfig(0, 1, 1));
                    _barWidthVsStockConfig.Add(3, new StockConfig(1, 1, 1));
                    _barWidthVsStockConfig.Add(4, new StockConfig(1, 1, 1));
                    _barWidthVsStockConfig.Add(5, new StockConfig(2, 1, 2));
                    _barWidthVsStockConfig.Add(6, new StockConfig(2, 1, 2));
                    _barWidthVsStockConfig.Add(7, new StockConfig(3, 1, 3));
                    _barWidthVsStockConfig.Add(8, new StockConfig(3, 1, 3));
                    _barWidthVsStockConfig.Add(9, new StockConfig(4, 1, 4));
                    _barWidthVsStockConfig.Add(10, new StockConfig(4, 1, 4));
                    _barWidthVsStockConfig.Add(11, new StockConfig(5, 1, 5));
                    _barWidthVsStockConfig.Add(12, new StockConfig(5, 1, 5));
                    _barWidthVsStockConfig.Add(13, new StockConfig(6, 1, 6));
                    _barWidthVsStockConfig.Add(14, new StockConfig(6, 1, 6));
                    _barWidthVsStockConfig.Add(15, new StockConfig(7, 1, 7));
                }

                return _barWidthVsStockConfig;
            }
        }

        public static StockConfig GetStockConfig(int barWidth)
        {
            StockConfig _stockConfig;
            if (!BarWidthVsStockConfig.TryGetValue(barWidth, out _stockConfig))
            {
                // Unknown widths get the widest entry, so a width of 20 or 0 returns (7, 1, 7).
                return BarWidthVsStockConfig[15];
            }

            return _stockConfig;
        }

        internal static double GetPointX(ref System.Windows.Point point, short key, char check)
        {
            return point.X;
        }

        internal static FontFamily GetFontFamily<TControl>(TControl control, short key, short check) where TControl : System.Windows.Controls.Control
        {
            return control.FontFamily;
        }
    }
}
