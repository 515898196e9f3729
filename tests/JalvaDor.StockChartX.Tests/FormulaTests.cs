using System;
using Xunit;

namespace JalvaDor.Tests
{
    // Main bar O 9, H 12, L 6, C 10.5; the second symbol's bar closes at 4 (its other prices are
    // 100 and must not be read). Factor1 2, Factor2 0.75: first terms 18, 24, 12, 21, second term 3.
    public class FormulaTests
    {
        /// <summary>
        /// Tick takes close, high, low, open after the date, so this is O 9, H 12, L 6, C 10.5. On
        /// the second bar, the 100s land on its open, high and low.
        /// </summary>
        private static ITick Main() => new Tick(new DateTime(2024, 3, 1), 10.5, 12, 6, 9, 0, 0, 0, 0, 0);

        private static ITick Second(double close) => new Tick(new DateTime(2024, 3, 1), close, 100, 100, 100, 0, 0, 0, 0, 0);

        /// <summary>
        /// Each formula type needs a public parameterless constructor for Activator.CreateInstance.
        /// </summary>
        private static IFormula Create(Type type) => (IFormula)Activator.CreateInstance(type);

        private static void AssertPrices(ITick tick, double open, double high, double low, double close)
        {
            // Compared as arrays so that a failure shows all four prices, in open, high, low,
            // close order.
            Assert.Equal(new[] { open, high, low, close }, new[] { tick.Open, tick.High, tick.Low, tick.Close });
        }

        // A bar whose DataType is History: the deflation takes its history branch.
        private class HistoryBar : Tick, ISeriesBar
        {
            public double TypicalPrice { get; set; }
            public double WeightedClose { get; set; }
            public double TotalQuantity { get; set; }
            public double TotalTradeContracts { get; set; }
            public double TotalVolume { get; set; }
            public void Check() { }
        }

        [Theory]
        [InlineData(typeof(FormulaSum), 21, 27, 15, 24)]                 // 2x + 3
        [InlineData(typeof(FormulaSubtraction), 15, 21, 9, 18)]          // 2x - 3
        [InlineData(typeof(FormulaMultiply), 54, 72, 36, 63)]            // 2x * 3
        [InlineData(typeof(FormulaDivision), 6, 8, 4, 7)]                // 2x / 3
        [InlineData(typeof(FormulaPercentual), 500, 700, 300, 600)]      // (2x - 3) / 3 * 100
        [InlineData(typeof(FormulaDeflation), 18, 24, 12, 21)]           // live: 2x / 3 * 3
        public void Calculate_CombinesEachPriceWithTheSecondClose(Type type, double open, double high, double low, double close)
        {
            var formula = Create(type);
            formula.Factor1 = 2;
            formula.Factor2 = 0.75;

            var result = formula.Calculate(Main(), Second(4));

            AssertPrices(result, open, high, low, close);
            // Both bars share this date, so this checks only that the date is kept, not which bar
            // it came from.
            Assert.Equal(new DateTime(2024, 3, 1), result.Date);
        }

        [Theory]
        [InlineData(typeof(FormulaSum))]
        [InlineData(typeof(FormulaSubtraction))]
        [InlineData(typeof(FormulaMultiply))]
        [InlineData(typeof(FormulaDivision))]
        [InlineData(typeof(FormulaPercentual))]
        public void Revert_WithTheScaledSecondTerm_GivesBackTheMainBar(Type type)
        {
            var formula = Create(type);
            formula.Factor1 = 2;
            formula.Factor2 = 0.75;

            // Revert takes the already scaled second term 3, not the raw close 4. For Sum the
            // close goes 24 - 3 = 21, then 21 / 2 = 10.5.
            var reverted = formula.Revert(formula.Calculate(Main(), Second(4)), 3);

            AssertPrices(reverted, 9, 12, 6, 10.5);
        }

        [Fact]
        public void Deflation_OfHistoryBars_MultipliesByTheDeflatorWithoutFactor1_AndRevertDividesItOut()
        {
            var bar = new HistoryBar { Open = 9, High = 12, Low = 6, Close = 10.5, DataType = SeriesDataType.History };
            var formula = new FormulaDeflation { Factor1 = 2, Factor2 = 0.75 };

            // Factor1 2 is not applied on the history branch: the close becomes 10.5 * 3 = 31.5,
            // where a live bar gives 21.
            var result = formula.Calculate(bar, Second(4));

            AssertPrices(result, 27, 36, 18, 31.5);                       // x * 3
            AssertPrices(formula.Revert(result, 3), 9, 12, 6, 10.5);
        }

        [Fact]
        public void NoOperation_ScalesTheMainBarByFactor1_AndTakesNoSecondBar()
        {
            var formula = new FormulaNoOperation { Factor1 = 2 };

            AssertPrices(formula.Calculate(Main()), 18, 24, 12, 21);
            // The two-bar overload yields null instead of a bar.
            Assert.Null(formula.Calculate(Main(), Second(4)));
            // Revert here takes no second term: 21 / 2 = 10.5.
            AssertPrices(formula.Revert(formula.Calculate(Main())), 9, 12, 6, 10.5);
        }

        [Theory]
        [InlineData(1.5, true)]
        [InlineData(0, false)]              // zero or out of range: every revert divides by the factor
        [InlineData(1.123456, false)]       // six decimals, five allowed
        public void IsFactorValid_RejectsZeroOutOfRangeAndTooManyDecimals(double factor, bool valid)
        {
            // The second argument is the number of decimals allowed.
            Assert.Equal(valid, FormulaFactory.IsFactorValid(factor, 5));
        }
    }
}
