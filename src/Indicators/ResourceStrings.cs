using StringResources;

namespace Indicators
{
    internal static class ResourceStrings
    {
        public static string Get(int id)
        {
            return StringLookup.P3oGDq1uTd(id);
        }
    }
}
