// Stands in for the host platform's assembly AE.BroadcastNext.Core (namespace
// AE.BroadcastNext.Core.Extensions): the null checks SeriesManagerBase calls.
namespace AE.BroadcastNext.Core.Extensions
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
