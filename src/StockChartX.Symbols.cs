using System;
using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// Picking the chart's symbols and asking for the main symbol's bars from its first one.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The host lets the user pick a symbol (<see cref="OpenSymbolSelection"/>).
        /// </summary>
        public event EventHandler<SymbolSelectionEventArgs> SymbolSelectionRequested;

        /// <summary>
        /// The code the user picks through the host, or null when none is picked.
        /// </summary>
        public object OpenSymbolSelection(IntPtr owner, string toSelect, IEnumerable<string> excluded)
        {
            var args = new SymbolSelectionEventArgs(owner, toSelect, excluded);
            var handler = SymbolSelectionRequested;
            if (handler == null)
            {
                return null;
            }

            handler(this, args);
            return args.Symbol;
        }

        /// <summary>
        /// Shows the symbol the user picks, other than the one shown.
        /// </summary>
        public void ChangeMainSymbol()
        {
            var code = OpenSymbolSelection(IntPtr.Zero, MainSymbol.Code, new[] { MainSymbol.Code }) as string;
            if (!string.IsNullOrEmpty(code) && code != MainSymbol.Code)
            {
                ChangeMainSymbol(code);
            }
        }

        /// <summary>
        /// The bars asked for held no record: asks for them again from the first one there is.
        /// </summary>
        public void FindFirstRecord()
        {
            StartDateRequest = DateTime.MinValue;
            ReloadMainSymbol();
        }
    }
}
