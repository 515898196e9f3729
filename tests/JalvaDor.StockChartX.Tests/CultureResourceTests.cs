using Xunit;

namespace JalvaDor.Tests
{
    public class CultureResourceTests
    {
        [Fact]
        public void PlainKeyResolvesToItsCaption()
        {
            // The embedded resources hold each plain key with its words as caption:
            // DATA_TABLE_OPEN -> "Data table open".
            Assert.Equal("Data table open", CultureResource.DATA_TABLE_OPEN);
        }
    }
}
