using System;

namespace JalvaDor.PriceStyles
{
    /// <summary>
    /// A way of drawing a series on its panel's root canvas (bars, histogram, filled area); the
    /// series keeps one while its type asks for it (Series.Paint.cs).
    /// </summary>
    internal abstract class Style : IDisposable
    {
        protected Style(Series series)
        {
            BaseSeries = series;
        }

        public Series BaseSeries { get; private set; }

        protected ISymbolInfo Symbol
        {
            get { return BaseSeries.Symbol; }
        }

        /// <summary>
        /// Draws the visible records; false when there was nothing to draw.
        /// </summary>
        public bool Paint()
        {
            return BaseSeries.Painted = PaintInternal();
        }

        /// <summary>
        /// Takes the style's shapes off the canvas; the next Paint puts them back.
        /// </summary>
        public virtual void RemovePaint()
        {
            BaseSeries.Painted = false;
        }

        public void Dispose()
        {
            OnDispose();
        }

        protected abstract bool PaintInternal();

        protected virtual void OnDispose()
        {
            RemovePaint();
        }

        /// <summary>
        /// The last record shows the symbol's settlement instead of its close when the chart
        /// applies settlements and the symbol's last one belongs to that record.
        /// </summary>
        protected bool CanApplySettlement(int index)
        {
            var chart = BaseSeries.Panel.Chart;
            return chart.IsApplySettlementChecked && Symbol != null && index == chart.RecordCount - 1
                && Symbol.IsValidLastSettlement && Symbol.CurrentBar != null && Symbol.CurrentBar.Settlement > 0;
        }

        protected double GetSettlementeValue(int index)
        {
            return Symbol.CurrentBar.Settlement;
        }
    }
}
