/*
 * Turns color text such as "Red" or "#FF00FF00" into WPF brushes through one shared
 * BrushConverter, while TryCreate returns null for null or empty text instead of parsing it.
 */
using System.Windows.Media;

namespace JalvaDor.Factory
{
    public static class BrushFactory
    {
        private static readonly BrushConverter _brushConverter;

        static BrushFactory()
        {
            _brushConverter = new BrushConverter();
        }

        public static Brush Create(string value)
        {
            // A parse result that is not a Brush comes back as null through the as cast.
            return _brushConverter.ConvertFromString(value) as Brush;
        }

        public static Brush TryCreate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return _brushConverter.ConvertFromString(value) as Brush;
        }
    }
}
