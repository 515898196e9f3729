// Stands in for the host platform's Ralo.Diagnostics: the string checks RequestContext calls.
namespace Ralo.Diagnostics
{
    public static class StringExtensions
    {
        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static bool IsEqualTo(this string value, string other)
        {
            return string.Equals(value, other, System.StringComparison.Ordinal);
        }
    }
}
