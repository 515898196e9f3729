using Xunit;

namespace JalvaDor.Tests
{
    // A parameter's default value goes through its conversion, which knows LineConfig (WPF
    // colours), and the registry reads the study classes (IndicatorUtils names a WPF type), so the
    // parameters here carry no default and the rules run over a configuration's values.
    public class IndicatorParameterTests
    {
        private static IndicatorParameter Parameter(ParameterType type, System.Type valueType)
        {
            return new IndicatorParameter { Name = type.ToString(), ParameterType = type, ValueType = valueType };
        }

        private static IndicatorConfig Config(IndicatorParameter parameter, object value)
        {
            var config = new IndicatorConfig(IndicatorType.Trix, (Serialization.DataObjects.Indicator)null);
            config[parameter] = value;
            return config;
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("abcd", true)]
        [InlineData("abcde", false)]
        public void StringLengthRule_BoundsTheText(string text, bool valid)
        {
            var label = Parameter(ParameterType.ptIndicatorLabel, typeof(string));

            Assert.Equal(valid, ValidationRuleFactory.StringLengthConstraint(1, 4)(Config(label, text), label));
        }

        [Fact]
        public void RequiredFieldRule_ReportsItsMessageForAnEmptyValue()
        {
            var symbol = Parameter(ParameterType.ptSymbolEditor, typeof(string));
            var config = Config(symbol, null);

            Assert.False(ValidationRuleFactory.RequiredFieldConstraint("symbol needed")(config, symbol));
            Assert.Equal("symbol needed", config.ErrorMessage);
            config[symbol] = "PETR4";
            Assert.True(ValidationRuleFactory.RequiredFieldConstraint("symbol needed")(config, symbol));
        }

        // A spread factor is a number with a point or a comma that the formula's factor check
        // (FormulaTests) accepts with at most four decimals.
        [Theory]
        [InlineData("1,5", true)]
        [InlineData("1.23456", false)]
        [InlineData("1e3", false)]
        public void SpreadFactorRule_TakesANumberTheFormulaAccepts(string text, bool valid)
        {
            var factor = Parameter(ParameterType.ptFactor, typeof(string));

            Assert.Equal(valid, ValidationRuleFactory.ValidateSpreadFactor()(Config(factor, text), factor));
        }

        [Fact]
        public void EnumKeyRules_GiveTheValuesAllowedForTheParametersValue()
        {
            var kind = Parameter(ParameterType.MovingAverage, typeof(MovingAverageType));
            var config = Config(kind, MovingAverageType.Simple);
            var rules = ValidationRuleFactory.EnumKeyRules(new object[,]
            {
                { MovingAverageType.Simple, new object[] { YesNoOption.Yes } },
                { MovingAverageType.Exponential, new object[] { YesNoOption.Yes, YesNoOption.No } }
            });

            Assert.Equal(new object[] { YesNoOption.Yes }, rules(config, kind)());
            config[kind] = MovingAverageType.Exponential;
            Assert.Equal(2, rules(config, kind)().Count);
            config[kind] = MovingAverageType.Damped;
            Assert.Null(rules(config, kind)());
        }

        // A parameter shown only while another holds a value, or only while it holds another.
        [Fact]
        public void EqualityAndDifferenceRules_CompareTheParametersValue()
        {
            var kind = Parameter(ParameterType.MovingAverage, typeof(MovingAverageType));
            var config = Config(kind, MovingAverageType.Simple);

            Assert.True(ValidationRuleFactory.Equality(new object[] { MovingAverageType.Damped, MovingAverageType.Simple })(config, kind));
            Assert.True(ValidationRuleFactory.Difference(MovingAverageType.None)(config, kind));
            config[kind] = MovingAverageType.None;
            Assert.False(ValidationRuleFactory.Equality(MovingAverageType.Simple)(config, kind));
            Assert.False(ValidationRuleFactory.Difference(MovingAverageType.None)(config, kind));
        }

        // A table whose row holds no list, or a list of values of mixed kinds, makes no rule.
        [Fact]
        public void EnumRules_RefuseTablesAndListsOfMixedKinds()
        {
            Assert.Null(ValidationRuleFactory.EnumKeyRules(new object[,] { { MovingAverageType.Simple, YesNoOption.Yes } }));
            Assert.Null(ValidationRuleFactory.EnumKeyRules(new object[,] { { MovingAverageType.Simple, new object[] { YesNoOption.Yes, LabelMode.Auto } } }));
            Assert.Null(ValidationRuleFactory.EnumList(YesNoOption.Yes, MovingAverageType.Simple));
            Assert.Null(ValidationRuleFactory.EnumList(1, 2));
            Assert.NotNull(ValidationRuleFactory.EnumList(YesNoOption.Yes, YesNoOption.No));
        }
    }
}
