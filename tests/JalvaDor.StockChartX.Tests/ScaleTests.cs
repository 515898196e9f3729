using JalvaDor.Extensions;
using Xunit;

namespace JalvaDor.Tests
{
    // The scale engines hold their ChartPanel (a WPF control) and cannot be built here: even
    // new LinearScaleEngine(null) loads PresentationFramework. What is tested is the step and
    // rounding rules they run their labels and bounds through.
    public class ScaleTests
    {
        // The linear engine's step between labels, (max - min) / label count, scaled into
        // [0.1, 1) by its digit count and stepped down to 0.1, 0.2, 0.25, 0.4, 0.5, 0.6, 0.75 or 0.8:
        // 2.5 -> 0.25 -> 2.5; 12456 -> 0.12456 -> 0.1 -> 10000; 0.07 (digit count -1) -> 0.7 -> 0.6 -> 0.06.
        [Theory]
        [InlineData(2.5, 2.5)]
        [InlineData(12456, 10000)]
        [InlineData(0.07, 0.06)]
        public void LinearLabelStep_StepsDownToARoundValue(double rawStep, double expected)
        {
            Assert.Equal(expected, rawStep.RoundScaleDown(), 10);
        }

        // The logarithmic engines step up instead: 3.3 -> 0.33 -> 0.4 -> 4; 12456 -> 0.2 -> 20000;
        // 0.85 (digit count 0) -> above 0.8 -> 1.
        [Theory]
        [InlineData(3.3, 4)]
        [InlineData(12456, 20000)]
        [InlineData(0.85, 1)]
        public void LogarithmicLabelStep_StepsUpToARoundValue(double rawStep, double expected)
        {
            Assert.Equal(expected, rawStep.RoundScaleUp(), 10);
        }

        // Auto-fit widens the bounds outward at the panel's decimals: the lower bound down, the
        // upper up, 17.456 -> 17.45 / 17.46; a bound already at the decimals stays (0.29, 1.1).
        [Theory]
        [InlineData(17.456, 2, 17.45, 17.46)]
        [InlineData(0.29, 2, 0.29, 0.29)]
        [InlineData(1.1, 2, 1.1, 1.1)]
        public void AutoFitBounds_RoundOutwardAtThePanelsDecimals(double value, int decimals, double down, double up)
        {
            Assert.Equal(down, value.RoundDown(decimals));
            Assert.Equal(up, value.RoundUp(decimals));
        }

        // A study's scale is saved with the chart as text (ScaleConfig.ToString) and read back
        // through FromString: the same separator, each field at the place it was written. (Fixed
        // values are read through the decimal separator of Utils, a WPF type: none here.)
        [Fact]
        public void SavedScale_ReadsBackAsWritten()
        {
            var scale = new ScaleConfig { LabelMode = LabelMode.MaxMin, GridVisible = YesNoOption.Yes, MaxValue = 100, MaxElements = 10, ResizeScaleMode = ResizeScaleMode.Fixed, StartFromZero = true };

            var read = ScaleConfig.FromString(scale.ToString());

            Assert.Equal(scale.ToString(), read.ToString());
            Assert.Equal(ResizeScaleMode.Fixed, read.ResizeScaleMode);
        }
    }
}
