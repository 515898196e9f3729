using System.Windows;

namespace JalvaDor.Resources
{
    /// <summary>
    /// The skin's images, by their keys (<see cref="SkindatConstants"/>): the application's
    /// resources hold them.
    /// </summary>
    public static class BroadcastResourceManager
    {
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
