using System.Resources;
using Xunit;

namespace JalvaDor.Tests
{
    public class CultureResourceTests
    {
        [Fact]
        public void PlainKeyResolvesToItsCaption()
        {
            // The embedded resources hold each plain key with its words as caption:
            // DATA_TABLE_OPEN -> "Data table open". CultureResource's static constructor runs a
            // command's hidden initializer (a WPF type), so its resources are read the way it
            // reads them.
            var resources = new ResourceManager("JalvaDor.Culture.Resources.CultureResource", typeof(CultureResource).Assembly);
            Assert.Equal("Data table open", resources.GetString("DATA_TABLE_OPEN"));
        }
    }
}
