namespace JalvaDor
{
    public partial class StockChartX
    {
        /// <summary>
        /// Hidden nested type, named only as an argument of a hidden-string accessor.
        /// </summary>
        internal class n
        {
        }
    }
}
