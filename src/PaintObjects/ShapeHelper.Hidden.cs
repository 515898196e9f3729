using System;

namespace JalvaDor.PaintObjects
{
    public static partial class ShapeHelper
    {
        /// <summary>
        /// Hidden nested type: the state behind <see cref="SymbolInfoEmpty"/>'s properties and events.
        /// </summary>
        public sealed class Ⴈ
        {
            public StockChartX nq;
            public DateTime? Ⴀ;
            public bool Ⴗ;
            public int Ⴐ;
            public ISeriesManager Ⴍ;
            public bool Ⴓ;
            public DateTime? Ⴜ;
            public string ႣႥ;
            public EventHandler<SeriesArgs> Ⴅ;
            public EventHandler<HistoricalDataArgs> Ⴃ;
            public EventHandler<SeriesManagerChangedEventArgs> Ⴄ;
        }
    }
}
