namespace JalvaDor.Indicators.ZigZag
{
    internal sealed partial class ZigZagData
    {
        /// <summary>
        /// Hidden helper: the text of a value, used as a name or label.
        /// </summary>
        internal static string Ⴍ<T>(T value, int a, int b)
        {
            return value.ToString();
        }
    }
}
