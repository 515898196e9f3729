using JalvaDor.Extensions;
using Xunit;

namespace JalvaDor.Tests
{
    public class CultureResourceTests
    {
        [Fact]
        public void PlainKeyResolvesToCaptionAndHiddenKeyMisses()
        {
            // The embedded resources hold each plain key with its words as caption:
            // DATA_TABLE_OPEN -> "Data table open".
            Assert.Equal("Data table open", CultureResource.DATA_TABLE_OPEN);

            // INDICATOR_PARAMETER_SIGNAL_LINE looks up the key ColorExtensions.Ⴈ(null, 724111002, 0, 2)
            // makes; an accessor's opaque key is in no resource, so the lookup gives null.
            Assert.Null(CultureResource.ResourceManager.GetString(ColorExtensions.Ⴈ(null, 724111002, 0, 2), CultureResource.Culture));
        }
    }
}
