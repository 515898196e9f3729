using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// The symbols a symbol parameter of a study may not take in a configuration
    /// (AppSymbolEditor, IndicatorUtils.GetExcludedSymbols).
    /// </summary>
    public delegate IEnumerable<string> ExcludedSymbolsDelegate(IndicatorConfig config, IndicatorParameter parameter);
}
