using System;

namespace JalvaDor
{
    /// <summary>
    /// The chart asks its host for a fact about an instrument (<see cref="StockChartX.GetSymbolInfo"/>):
    /// the host sets <see cref="Value"/>; left null, the chart takes its plain default.
    /// </summary>
    public class SymbolInfoRequestEventArgs : EventArgs
    {
        public SymbolInfoRequestEventArgs(string code, string key)
        {
            Code = code;
            Key = key;
        }

        public string Code { get; private set; }

        public string Key { get; private set; }

        public string Value { get; set; }
    }
}
