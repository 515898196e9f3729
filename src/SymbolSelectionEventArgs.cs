using System;
using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// The chart asks its host to let the user pick a symbol (<see cref="StockChartX.OpenSymbolSelection"/>):
    /// the host sets <see cref="Symbol"/> to the code picked; left null, nothing was picked.
    /// </summary>
    public class SymbolSelectionEventArgs : EventArgs
    {
        public SymbolSelectionEventArgs(IntPtr owner, string symbol, IEnumerable<string> excluded)
        {
            Owner = owner;
            Symbol = symbol;
            Excluded = excluded;
        }

        /// <summary>
        /// The window the picker belongs to; zero for the host's main window.
        /// </summary>
        public IntPtr Owner { get; private set; }

        /// <summary>
        /// The code picked; on the way in, the code to show picked.
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// Codes the user may not pick.
        /// </summary>
        public IEnumerable<string> Excluded { get; private set; }
    }
}
