using System;

namespace JalvaDor
{
    /// <summary>
    /// The user asked for news (<see cref="StockChartX.NewsRequested"/>): those of <see cref="Symbol"/>,
    /// or all news when it is null, from <see cref="From"/> to <see cref="To"/>. The host finds and
    /// shows them.
    /// </summary>
    public class NewsRequestEventArgs : EventArgs
    {
        public NewsRequestEventArgs(string origin, string symbol, DateTime from, DateTime to)
        {
            Origin = origin;
            Symbol = symbol;
            From = from;
            To = to;
        }

        /// <summary>
        /// Where the user asked from (NewsCommandParameter.Origin).
        /// </summary>
        public string Origin { get; private set; }

        public string Symbol { get; private set; }

        public DateTime From { get; private set; }

        public DateTime To { get; private set; }
    }
}
