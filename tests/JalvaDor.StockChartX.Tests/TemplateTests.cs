using JalvaDor.Templates;
using Xunit;

namespace JalvaDor.Tests
{
    // The template files themselves hold the chart's saved form, which has a WPF Size, so only the
    // rules of template names and shortcuts run here.
    public class TemplateTests
    {
        [Theory]
        [InlineData("Daily", "", true, true)]
        [InlineData("a/b", "", true, false)]
        [InlineData("", "", true, false)]
        [InlineData("x", "01234567890123456789012345678901", false, false)]
        [InlineData("01234567890123456789012345678901", "01234567890123456789012345678901", true, true)]
        [InlineData("012345678901234567890123456789012", "012345678901234567890123456789012", true, false)]
        public void TemplateNames_AreCheckedWhileTypedAndWhole(string value, string text, bool allText, bool valid)
        {
            Assert.Equal(valid, Util.IsValidValue(value, text, allText));
        }

        [Fact]
        public void LongNamesAreShortenedAndShortcutsNamed()
        {
            Assert.Equal("Sixteen chars ok", Util.ApplyFormat("Sixteen chars ok"));
            Assert.Equal("Seventeen chars + ...", Util.ApplyFormat("Seventeen chars!!"));
            Assert.Equal("Ctrl + 9", Util.GetCommandNameFormatted(Template.ShortCutEnum.Ctrl_9));
            Assert.Equal(string.Empty, Util.GetCommandNameFormatted(Template.ShortCutEnum.None));
        }
    }
}
