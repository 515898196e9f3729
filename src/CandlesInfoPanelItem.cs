/*
 * Base type for one row of the candle info panel: subclasses supply caption, value and color, and
 * ValueEx substitutes a placeholder for a missing value.
 */
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace JalvaDor
{
    public abstract class CandlesInfoPanelItem
    {
        public abstract string Caption { get; set;}
        public abstract string Value { get; set; }
        public abstract Brush ForeColor { get; set;}

        public string ValueEx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!string.IsNullOrEmpty(Value))
                    return Value;
                // Returned for null or empty Value, so a row never shows blank text.
                return StockChartXConstants.NoValue;
            }
        }

        internal CandlesInfoPanel Panel;
        internal bool Marked;
    }
}
