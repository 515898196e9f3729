using System.Collections.Generic;
using JalvaDor.UserSettings.Defaults;
using Xunit;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Tests
{
    public class LineStudyFormTests
    {
        // A kind's defaults as the chart keeps them (LineStudyDefaults): the library's until the user
        // keeps his own (SetDefault), the library's again after RestoreDefault; none for other kinds.
        [Fact]
        public void DefaultsOfAKind_AreTheUsersUntilRestored()
        {
            var defaults = new DefaultSettings<StudyType, DO.LineStudy>(ls => ls.Type);
            var library = new DO.InputText { Type = StudyType.InputText, Size = 10 };
            defaults.LoadSystemDefault(new List<DO.LineStudy> { library });
            var users = new DO.InputText { Type = StudyType.InputText, Size = 14 };

            defaults.Set(StudyType.InputText, users);
            var kept = defaults.Get(StudyType.InputText);
            defaults.Reset(StudyType.InputText);

            Assert.Same(users, kept);
            Assert.Same(library, defaults.Get(StudyType.InputText));
            Assert.Null(defaults.Get(StudyType.TrendLine));
        }
    }
}
