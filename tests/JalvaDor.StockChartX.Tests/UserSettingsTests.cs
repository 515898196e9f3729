using JalvaDor.UserSettings.Defaults;
using Xunit;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Tests
{
    // A drawing's defaults as the chart keeps them (StockChartX.LineStudyDefaults): the library's
    // per kind, the user's in their place once set, the library's again after a reset.
    public class UserSettingsTests
    {
        [Fact]
        public void UserDefault_TakesThePlaceOfTheSystemOne_UntilReset()
        {
            var defaults = new DefaultSettings<StudyType, DO.LineStudy>(ls => ls.Type);
            var system = new DO.TrendLine { Type = StudyType.TrendLine };
            var user = new DO.TrendLine { Type = StudyType.TrendLine };
            defaults.LoadSystemDefault(new DO.LineStudy[] { system });

            defaults.Set(StudyType.TrendLine, user);
            Assert.Same(user, defaults.Get(StudyType.TrendLine));

            defaults.Reset(StudyType.TrendLine);
            Assert.Same(system, defaults.Get(StudyType.TrendLine));
        }
    }
}
