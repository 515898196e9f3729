using System.Drawing;
using System.Windows;

namespace JalvaDor.Resources
{
    /// <summary>
    /// The skin's images, by their keys (<see cref="SkindatConstants"/>): the library's resources and
    /// the application's hold them.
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

        /// <summary>
        /// The application's resource of <paramref name="key"/>; null without a key, an
        /// application or such a resource.
        /// </summary>
        public static object GetImageResource(string key)
        {
            if (key == null || Application.Current == null)
            {
                return null;
            }

            return Application.Current.TryFindResource(key);
        }
    }
}
