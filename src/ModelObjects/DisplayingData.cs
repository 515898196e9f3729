using System.Windows.Media;

namespace JalvaDor.ModelObjects
{
    /// <summary>
    /// The values of a <see cref="LastClose"/> marker.
    /// </summary>
    internal struct DisplayingData
    {
        internal double value;
        internal double displayValue;
        internal SolidColorBrush brush;
    }
}
