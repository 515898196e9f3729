/*
 * Describes line studies. Each LineEntry records a key, study type, panel index, two X and two Y
 * values, selectability, stroke and fill styling, opacity, extra arguments and a chart paint id.
 * LineEntryCollection lists these entries.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace JalvaDor
{
    public class LineEntry
    {
        public string Key { get; set; }
        public StudyType StudyType { get; set; }
        public int PanelIndex { get; set; }

        public double X1Value { get; set; }
        public double X2Value { get; set; }
        public double Y1Value { get; set; }
        public double Y2Value { get; set; }

        public bool Selectable { get; set; }
        public Brush StrokeColor { get; set; }
        public double StrokeThickness { get; set; }
        public LinePattern StrokeType { get; set; }
        public double Opacity { get; set; }
        public Brush Fill { get; set; }

        /// <summary>
        /// Typed as object, so any consumer must cast it to whatever type the study stores here.
        /// </summary>
        public object ExtraArgs { get; set; }

        public string ChartPaintId { get; set; }
    }
    /// <summary>
    /// A plain List&lt;LineEntry&gt; subclass that adds no members.
    /// </summary>
    public class LineEntryCollection : List<LineEntry>
    {
    }
}
