using System;
using System.Reflection;
using JalvaDor.Indicators;
using Xunit;

namespace JalvaDor.Tests
{
    // The spread's operations (Spread.SetCalculator picks one by operation and inversion). The main
    // close 100 with factor 2, the second close 50 with factor 1: inverted, the second close comes
    // first and each close keeps its own factor.
    public class SpreadTests
    {
        [Theory]
        [InlineData("PercentSpreadInvertCalculator", -75)]        // (50 - 200) / 200 * 100
        [InlineData("ProportionSpreadInvertCalculator", 0.25)]    // 50 / 200
        [InlineData("DifferenceSpreadInvertCalculator", -150)]    // 50 - 200
        public void InvertedOperation_PutsTheSecondCloseFirst_WithItsOwnFactor(string calculator, double expected)
        {
            var type = typeof(Spread).GetNestedType(calculator, BindingFlags.NonPublic);
            var instance = Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance, null, new object[] { 2.0, 1.0 }, null);
            var result = (double)type.GetMethod("Calculate").Invoke(instance, new object[] { 100.0, 50.0 });
            Assert.Equal(expected, result, 9);
        }
    }
}
