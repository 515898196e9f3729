using System;
using System.IO;
using System.Xml.Serialization;
using JalvaDor.Serialization.DataObjects;
using Xunit;

namespace JalvaDor.Tests
{
    // The saved chart (DataObjects/Chart.cs) holds a System.Windows.Size, a WPF type, so its parts
    // are written and read back one by one, and so are the user settings' (their template shortcuts'
    // kind is nested in Template, made with the chart). A saved
    // Channel keeps its engine in a type nested in a WPF converter, so a trend line stands in.
    public class SerializationTests
    {
        private static T RoundTrip<T>(T value, params Type[] extraTypes)
        {
            var serializer = new XmlSerializer(typeof(T), extraTypes);
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                using (var reader = new StringReader(writer.ToString()))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
        }

        [Fact]
        public void PanelSeriesIndicatorAndLineStudy_AreWrittenAndReadBack()
        {
            var panel = RoundTrip(new Serialization.DataObjects.Panel { Index = 1, HasVolume = true, RowStarProportion = 0.25 });
            var serie = RoundTrip(new Serie { Name = "PETR4", OHLCType = SeriesTypeOHLC.Close, SeriesType = SeriesTypeEnum.stLineChart, StrokePattern = LinePattern.Dash, SeriesVisibilityState = SeriesVisibility.Canvas });
            var indicator = new Serialization.DataObjects.Indicator { Type = IndicatorType.SimpleMovingAverage, PanelIndex = 1, StrokePattern = LinePattern.DashDot };
            indicator.Parameters.Add(new Serialization.DataObjects.IndicatorParameter(ParameterType.ptPeriods, "14"));
            indicator = RoundTrip(indicator);
            var line = RoundTrip(new TrendLine
            {
                Type = StudyType.TrendLine,
                StartPoint = new ChartPoint(new DateTime(2024, 3, 1), 10),
                EndPoint = new ChartPoint(new DateTime(2024, 3, 8), 12),
                BarReference = BarReference.Proportional,
                ExtendRight = true,
                EnginePosition = new Serialization.DataObjects.ProportionalPosition { FactorY1 = 1.1, FactorY2 = 0.9 }
            }, typeof(Serialization.DataObjects.ProportionalPosition));

            Assert.Equal((1, true, 0.25), (panel.Index, panel.HasVolume, panel.RowStarProportion));
            Assert.Equal(("PETR4", SeriesTypeOHLC.Close, SeriesTypeEnum.stLineChart, LinePattern.Dash, SeriesVisibility.Canvas),
                (serie.Name, serie.OHLCType, serie.SeriesType, serie.StrokePattern, serie.SeriesVisibilityState));
            Assert.Equal((IndicatorType.SimpleMovingAverage, 1, LinePattern.DashDot), (indicator.Type, indicator.PanelIndex, indicator.StrokePattern));
            Assert.Equal((ParameterType.ptPeriods, "14"), (indicator.Parameters[0].Key, indicator.Parameters[0].Value));
            Assert.Equal((StudyType.TrendLine, new DateTime(2024, 3, 8), 12d), (line.Type, line.EndPoint.XDateTime, line.EndPoint.YPrice));
            Assert.Equal((BarReference.Proportional, true), (line.BarReference, line.ExtendRight));
            Assert.Equal(1.1, Assert.IsType<Serialization.DataObjects.ProportionalPosition>(line.EnginePosition).FactorY1);
        }

        [Fact]
        public void Clones_DoNotShareParametersOrPoints()
        {
            var indicator = new Serialization.DataObjects.Indicator();
            indicator.Parameters.Add(new Serialization.DataObjects.IndicatorParameter(ParameterType.ptPeriods, "14"));
            var line = new TrendLine { StartPoint = new ChartPoint(new DateTime(2024, 3, 1), 10) };

            var indicatorClone = (Serialization.DataObjects.Indicator)indicator.Clone();
            var lineClone = (TrendLine)line.Clone();
            indicatorClone.Parameters[0].Value = "20";
            lineClone.StartPoint.YPrice = 11;

            Assert.Equal("14", indicator.Parameters[0].Value);
            Assert.Equal(10, line.StartPoint.YPrice);
        }
    }
}
