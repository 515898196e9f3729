using System.Drawing;

namespace JalvaDor.Resources
{
    /// <summary>
    /// The library's skin images, by key.
    /// </summary>
    public static partial class BroadcastResourceManager
    {
        /// <summary>
        /// The image stored under <paramref name="key"/> in the library's resources; null where
        /// there is none.
        /// </summary>
        public static Image GetImage(string key)
        {
            return key == null ? null : Properties.Resources.ResourceManager.GetObject(key) as Image;
        }
    }
}
