using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using JalvaDor.Serialization.DataObjects;
using Xunit;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Tests
{
    // The saved chart (DataObjects/Chart.cs) holds a System.Windows.Size, a WPF type, so its parts
    // are written and read back one by one, and so are the user settings' (their template shortcuts'
    // kind is nested in Template, made with the chart). A saved trend channel keeps its engine in a
    // type nested in a WPF converter, so it is left to the WPF side.
    public class SerializationTests
    {
        // The drawing tools' saved forms, as the chart keeps them: one list of line studies, each in
        // the form of its kind (Chart.LineStudies).
        private static readonly Type[] LineStudyFormTypes =
        {
            typeof(DO.TrendLine), typeof(DO.TrendLineHorizontal), typeof(DO.TrendLineVertical), typeof(DO.TrendLineCross),
            typeof(DO.Fibonacci), typeof(DO.FibonacciTime), typeof(DO.GannFan), typeof(DO.SpeedLines),
            typeof(DO.RectangleFigure), typeof(DO.InputText), typeof(DO.InputSymbol), typeof(DO.LineStudies.FibonacciChannel),
            typeof(DO.ProportionalPosition)
        };

        /// <summary>
        /// The extra types let XmlSerializer write and read derived forms held under a base-typed
        /// member or list. Without them, Serialize throws InvalidOperationException for an unlisted
        /// type.
        /// </summary>
        private static T RoundTrip<T>(T value, params Type[] extraTypes)
        {
            var serializer = new XmlSerializer(typeof(T), extraTypes);
            // The XML is written to a string and read back in memory, so the test touches no file.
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
        public void SavedForms_AreWrittenAndReadBack()
        {
            // Panel, Serie and Indicator each get their own serializer. Only the line studies go
            // through as one list.
            var panel = RoundTrip(new Serialization.DataObjects.Panel { Index = 1, HasVolume = true, RowStarProportion = 0.25 });
            var serie = RoundTrip(new Serie { Name = "PETR4", OHLCType = SeriesTypeOHLC.Close, SeriesType = SeriesTypeEnum.stLineChart, StrokePattern = LinePattern.Dash, SeriesVisibilityState = SeriesVisibility.Canvas });
            var indicator = new Serialization.DataObjects.Indicator { Type = IndicatorType.SimpleMovingAverage, PanelIndex = 1, StrokePattern = LinePattern.DashDot };
            // Parameter values are kept as strings, so the period 14 is "14".
            indicator.Parameters.Add(new Serialization.DataObjects.IndicatorParameter(ParameterType.ptPeriods, "14"));
            indicator = RoundTrip(indicator);
            var fibonacci = new DO.Fibonacci { Type = StudyType.Fibonacci, CrossPosition = CrossPosition.BottomLeft, VisibleReference = true };
            fibonacci.Lines.Add(new DO.FibonacciLine(0.382, false));
            var channel = new DO.LineStudies.FibonacciChannel { Type = StudyType.FibonacciChannel, BandPrice = 12.5, FibonacciStrokeType = LinePattern.Dot };
            channel.Lines.Add(new DO.FibonacciLine(0.618, true));
            var gann = new DO.GannFan { Type = StudyType.GannFan, ExtendRight = true };
            gann.Lines.Add(new DO.GannFanLine("1/3", 1 / 3.0));
            // The list order is the order read back, and the checks below index read[0] to
            // read[10] by it.
            var forms = new List<DO.LineStudy>
            {
                new DO.TrendLine
                {
                    // ProportionalPosition is listed in LineStudyFormTypes, which lets
                    // EnginePosition read back as that type.
                    Type = StudyType.TrendLine, PanelIndex = 1, Stroke = "#FF112233", IsLocked = true, VisiblePrice = true, ExtendLeft = true,
                    StartPoint = new ChartPoint(new DateTime(2024, 3, 1), 10), EndPoint = new ChartPoint(new DateTime(2024, 3, 8), 12),
                    BarReference = BarReference.Proportional, EnginePosition = new DO.ProportionalPosition { FactorY1 = 1.1, FactorY2 = 0.9 }
                },
                new DO.TrendLineHorizontal { Type = StudyType.TrendLineHorizontal, TextVisible = true, HorizontalPosition = HorizontalPosition.Top },
                new DO.TrendLineVertical { Type = StudyType.TrendLineVertical, VerticalPosition = VerticalPosition.Right, CrossDatePosition = CrossPosition.BottomRight },
                new DO.TrendLineCross { Type = StudyType.TrendLineCross, CrossPricePosition = CrossPosition.TopLeft },
                fibonacci,
                new DO.FibonacciTime { Type = StudyType.FibonacciTime, ExtendBottom = true },
                gann,
                new DO.RectangleFigure { Type = StudyType.Rectangle, FillChild = "#800000FF", OpacityChild = 0.4, BarReference = BarReference.Magnetic },
                new DO.InputText { Type = StudyType.InputText, Text = "Breakout", FontFamily = "Verdana", Size = 12, IsBold = true },
                new DO.InputSymbol { Type = StudyType.InputSymbol, Text = Base64.Encode("↑") },
                channel
            };

            // All eleven forms share one serializer built with every type in LineStudyFormTypes.
            var read = RoundTrip(forms, LineStudyFormTypes);

            Assert.Equal((1, true, 0.25), (panel.Index, panel.HasVolume, panel.RowStarProportion));
            Assert.Equal(("PETR4", SeriesTypeOHLC.Close, SeriesTypeEnum.stLineChart, LinePattern.Dash, SeriesVisibility.Canvas),
                (serie.Name, serie.OHLCType, serie.SeriesType, serie.StrokePattern, serie.SeriesVisibilityState));
            Assert.Equal((IndicatorType.SimpleMovingAverage, 1, LinePattern.DashDot), (indicator.Type, indicator.PanelIndex, indicator.StrokePattern));
            Assert.Equal((ParameterType.ptPeriods, "14"), (indicator.Parameters[0].Key, indicator.Parameters[0].Value));
            var line = Assert.IsType<DO.TrendLine>(read[0]);
            Assert.Equal((1, "#FF112233", true, true, true, 10d), (line.PanelIndex, line.Stroke, line.IsLocked, line.VisiblePrice, line.ExtendLeft, line.StartPoint.YPrice));
            Assert.Equal((new DateTime(2024, 3, 8), BarReference.Proportional), (line.EndPoint.XDateTime, line.BarReference));
            // IsType fails if EnginePosition comes back as another type, even with the same
            // factors.
            Assert.Equal(1.1, Assert.IsType<DO.ProportionalPosition>(line.EnginePosition).FactorY1);
            Assert.Equal((true, HorizontalPosition.Top), (((DO.TrendLineHorizontal)read[1]).TextVisible, ((DO.TrendLineHorizontal)read[1]).HorizontalPosition));
            Assert.Equal((VerticalPosition.Right, CrossPosition.BottomRight), (((DO.TrendLineVertical)read[2]).VerticalPosition, ((DO.TrendLineVertical)read[2]).CrossDatePosition));
            Assert.Equal(CrossPosition.TopLeft, ((DO.TrendLineCross)read[3]).CrossPricePosition);
            var readFibonacci = Assert.IsType<DO.Fibonacci>(read[4]);
            Assert.Equal((CrossPosition.BottomLeft, true, 0.382, false), (readFibonacci.CrossPosition, readFibonacci.VisibleReference, readFibonacci.Lines[0].Percentage, readFibonacci.Lines[0].Active));
            Assert.True(((DO.FibonacciTime)read[5]).ExtendBottom);
            Assert.Equal(("1/3", true), (((DO.GannFan)read[6]).Lines[0].FractionLabel, ((DO.GannFan)read[6]).ExtendRight));
            var rectangle = Assert.IsType<DO.RectangleFigure>(read[7]);
            Assert.Equal(("#800000FF", 0.4, BarReference.Magnetic), (rectangle.FillChild, rectangle.OpacityChild, rectangle.BarReference));
            var text = Assert.IsType<DO.InputText>(read[8]);
            Assert.Equal(("Breakout", "Verdana", 12f, true), (text.Text, text.FontFamily, text.Size, text.IsBold));
            // The symbol text is stored Base64-encoded, so it is decoded before it is compared
            // with the arrow.
            Assert.Equal("↑", Base64.Decode(((DO.InputSymbol)read[9]).Text));
            var readChannel = Assert.IsType<DO.LineStudies.FibonacciChannel>(read[10]);
            // FibonacciStrokeThickness is never set above; 1 is the value it reads back with.
            Assert.Equal((12.5, LinePattern.Dot, 1d, 0.618), (readChannel.BandPrice, readChannel.FibonacciStrokeType, readChannel.FibonacciStrokeThickness, readChannel.Lines[0].Percentage));
        }

        [Fact]
        public void Clones_DoNotShareParametersOrPoints()
        {
            var indicator = new Serialization.DataObjects.Indicator();
            indicator.Parameters.Add(new Serialization.DataObjects.IndicatorParameter(ParameterType.ptPeriods, "14"));
            var line = new TrendLine { StartPoint = new ChartPoint(new DateTime(2024, 3, 1), 10) };

            // Each clone is edited after copying. A clone sharing the parameter items or the
            // StartPoint object would change the original too and fail the checks below.
            var indicatorClone = (Serialization.DataObjects.Indicator)indicator.Clone();
            var lineClone = (TrendLine)line.Clone();
            indicatorClone.Parameters[0].Value = "20";
            lineClone.StartPoint.YPrice = 11;

            Assert.Equal("14", indicator.Parameters[0].Value);
            Assert.Equal(10, line.StartPoint.YPrice);
        }
    }
}
