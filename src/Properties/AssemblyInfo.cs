using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("JalvaDor.StockChartX.Tests")]
