using System.Windows;

namespace JalvaDor.Framework.Serialization
{
    public static class SerializationExtensions
    {
        /// <summary>
        /// Hidden helper: draws <paramref name="element"/> on whole device pixels, as the Fibonacci
        /// channel's shape does at the same step.
        /// </summary>
        public static void Stateless(UIElement element, bool value)
        {
            element.SnapsToDevicePixels = value;
        }
    }
}
