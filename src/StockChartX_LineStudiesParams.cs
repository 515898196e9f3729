using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Commands;
using JalvaDor.LineStudies;
using JalvaDor.LineStudies.Channels;
using DataObjects = JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    /// <summary>
    /// The drawing tools the chart draws: each study type with its shortcut, if it has one, and the
    /// class that draws it.
    /// </summary>
    public static class StockChartX_LineStudiesParams
    {
        private static readonly List<LineStudyParams> _lineStudiesTypes = new List<LineStudyParams>
        {
            new LineStudyParams(StudyType.TrendLine, (key, panel) => new TrendLine(key, panel)),
            new LineStudyParams(StudyType.TrendLineRight, (key, panel) => new TrendLineRight(key, panel)),
            new LineStudyParams(StudyType.TrendLineHorizontal, (key, panel) => new TrendLineHorizontal(key, panel)),
            new LineStudyParams(StudyType.TrendLineVertical, (key, panel) => new TrendLineVertical(key, panel)),
            new LineStudyParams(StudyType.TrendLineCross, (key, panel) => new TrendLineCross(key, panel)),
            new LineStudyParams(StudyType.Channel, (key, panel) => new Channel(key, panel)),
            new LineStudyParams(StudyType.Fibonacci, (key, panel) => new Fibonacci(key, panel)),
            new LineStudyParams(StudyType.FibonacciTime, (key, panel) => new FibonacciTime(key, panel)),
            new LineStudyParams(StudyType.FibonacciRecursive, (key, panel) => new FibonacciRecursive(key, panel)),
            new LineStudyParams(StudyType.FibonacciFan, (key, panel) => new FibonacciFan(key, panel)),
            new LineStudyParams(StudyType.FibonacciChannel, (key, panel) => new FibonacciChannel(key, panel)),
            new LineStudyParams(StudyType.GannFan, (key, panel) => new GannFan(key, panel)),
            new LineStudyParams(StudyType.SpeedLines, (key, panel) => new SpeedLines(key, panel)),
            new LineStudyParams(StudyType.Rectangle, (key, panel) => new RectangleFigure(key, panel)),
            new LineStudyParams(StudyType.Ellipse, (key, panel) => new EllipseFigure(key, panel)),
            new LineStudyParams(StudyType.InputText, (key, panel) => new InputText(key, panel)),
            new LineStudyParams(StudyType.InputSymbol, (key, panel) => new InputSymbol(key, panel))
        };

        public static IEnumerable<LineStudyParams> LineStudiesTypes
        {
            get { return _lineStudiesTypes; }
        }

        /// <summary>
        /// The library's defaults of the tools that need some to be drawn: the texts and symbols
        /// their font, the Fibonacci channel its levels (those of the retracements), the rectangle
        /// and the ellipse no fill (transparent at full opacity, as their page writes it). Those four
        /// carry a line colour that is not customized: a new drawing takes the chart's colour, and the
        /// general page's DefineDefault, which reads its colour only over a stroke that makes a brush,
        /// keeps the user's.
        /// </summary>
        internal static IList<DataObjects.LineStudy> CreateSystemDefaults(string font, int fontSize)
        {
            var channel = new DataObjects.LineStudies.FibonacciChannel { Type = StudyType.FibonacciChannel };
            channel.Lines = new PaintObjects.FibonacciPolyline().Lines.Select(l => new DataObjects.FibonacciLine(l.Percentage, l.Active)).ToList();
            var noFill = System.Windows.Media.Brushes.Transparent.ToString();
            var line = System.Windows.Media.Brushes.Black.ToString();
            return new List<DataObjects.LineStudy>
            {
                new DataObjects.RectangleFigure { Type = StudyType.Rectangle, Stroke = line, FillChild = noFill, OpacityChild = 1 },
                new DataObjects.EllipseFigure { Type = StudyType.Ellipse, Stroke = line, FillChild = noFill, OpacityChild = 1 },
                new DataObjects.InputText { Type = StudyType.InputText, Stroke = line, FontFamily = font, Size = fontSize },
                new DataObjects.InputSymbol { Type = StudyType.InputSymbol, Stroke = line, FontFamily = font, Size = fontSize, Text = Base64.Encode(InputSymbol.DefaultText) },
                channel
            };
        }

        public class LineStudyParams
        {
            internal LineStudyParams(StudyType studyType, Func<string, ChartPanel, LineStudy> create)
            {
                StudyType = studyType;
                Create = create;
            }

            public StudyType StudyType { get; private set; }

            /// <summary>
            /// The key that picks the tool; null, as none of the tools has a key of its own.
            /// </summary>
            public CustomKeyGesture ShortCut { get; }

            public string Name
            {
                get { return StudyType.ToStringCulture(); }
            }

            internal Func<string, ChartPanel, LineStudy> Create { get; private set; }
        }
    }
}
