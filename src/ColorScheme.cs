namespace JalvaDor
{
    public partial class ColorScheme
    {
        /// <summary>
        /// The folder of the schemes the chart listed last (<see cref="StockChartX.RequestSchemesList"/>),
        /// with its separator: a scheme is shown by its file's path without it.
        /// </summary>
        public static string AltColorSchPath { get; set; }
    }
}
