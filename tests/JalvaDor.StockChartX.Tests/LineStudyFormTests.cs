using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.UserSettings.Defaults;
using Xunit;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Tests
{
    // The drawing tools' saved forms, as the chart keeps them: one list of line studies, each in
    // the form of its kind (Chart.LineStudies). The trend channel's form keeps its engine in a type
    // nested in a WPF converter, so it is left to the WPF side.
    public class LineStudyFormTests
    {
        private static readonly Type[] FormTypes =
        {
            typeof(DO.TrendLine), typeof(DO.TrendLineHorizontal), typeof(DO.TrendLineVertical), typeof(DO.TrendLineCross),
            typeof(DO.Fibonacci), typeof(DO.FibonacciTime), typeof(DO.GannFan), typeof(DO.SpeedLines),
            typeof(DO.RectangleFigure), typeof(DO.InputText), typeof(DO.InputSymbol), typeof(DO.LineStudies.FibonacciChannel),
            typeof(DO.ProportionalPosition)
        };

        [Fact]
        public void EachToolKeepsItsOwnSettings()
        {
            var fibonacci = new DO.Fibonacci { Type = StudyType.Fibonacci, CrossPosition = CrossPosition.BottomLeft, VisibleReference = true };
            fibonacci.Lines.Add(new DO.FibonacciLine(0.382, false));
            var channel = new DO.LineStudies.FibonacciChannel { Type = StudyType.FibonacciChannel, BandPrice = 12.5, FibonacciStrokeType = LinePattern.Dot };
            channel.Lines.Add(new DO.FibonacciLine(0.618, true));
            var gann = new DO.GannFan { Type = StudyType.GannFan, ExtendRight = true };
            gann.Lines.Add(new DO.GannFanLine("1/3", 1 / 3.0));
            var forms = new List<DO.LineStudy>
            {
                new DO.TrendLine { Type = StudyType.TrendLine, PanelIndex = 1, Stroke = "#FF112233", IsLocked = true, VisiblePrice = true, ExtendLeft = true },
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
            forms[0].StartPoint = new DO.ChartPoint(new DateTime(2024, 3, 1), 10);

            var read = RoundTrip(forms);

            var line = Assert.IsType<DO.TrendLine>(read[0]);
            Assert.Equal((1, "#FF112233", true, true, true, 10d), (line.PanelIndex, line.Stroke, line.IsLocked, line.VisiblePrice, line.ExtendLeft, line.StartPoint.YPrice));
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
            Assert.Equal("↑", Base64.Decode(((DO.InputSymbol)read[9]).Text));
            var readChannel = Assert.IsType<DO.LineStudies.FibonacciChannel>(read[10]);
            Assert.Equal((12.5, LinePattern.Dot, 1d, 0.618), (readChannel.BandPrice, readChannel.FibonacciStrokeType, readChannel.FibonacciStrokeThickness, readChannel.Lines[0].Percentage));
        }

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

        private static List<DO.LineStudy> RoundTrip(List<DO.LineStudy> forms)
        {
            var serializer = new XmlSerializer(typeof(List<DO.LineStudy>), FormTypes);
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, forms);
                using (var reader = new StringReader(writer.ToString()))
                {
                    return (List<DO.LineStudy>)serializer.Deserialize(reader);
                }
            }
        }
    }
}
