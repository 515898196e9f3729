using System.Text.RegularExpressions;
using Xunit;

namespace JalvaDor.Tests
{
    // The rules the dialogs check each typed piece of text against: whole numbers (the custom
    // intraday minutes, the formula's decimal places) and signed decimals (the formula's factors).
    public class InputRuleTests
    {
        [Theory]
        [InlineData("240", true, true)]
        [InlineData("-1.5", false, true)]
        [InlineData("1e", false, false)]
        public void TypedText_IsTakenByTheRuleOfItsNumber(string typed, bool wholeNumber, bool signedDecimal)
        {
            Assert.Equal(wholeNumber, Regex.IsMatch(typed, Utils.MatchNumberChars));
            Assert.Equal(signedDecimal, Regex.IsMatch(typed, Utils.MatchDecimalSignedNumberChars));
        }
    }
}
