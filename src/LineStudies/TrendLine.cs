using System.Windows;
using JalvaDor.PaintObjects;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// A straight line between two chart points, extendable to either side.
    /// </summary>
    public class TrendLine : GeometryBase<ExtendableLine, Serialization.DataObjects.TrendLine>
    {
        public TrendLine(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.TrendLine;
        }

        /// <summary>
        /// A copy of the line on its panel, a tenth of the panel's height below it.
        /// </summary>
        public void CreateParallelLine()
        {
            var line = Duplicate(Panel, this);
            if (line == null)
            {
                return;
            }

            line.Move(new Vector(0, Panel.PaintableHeight / 10));
            line.EndMove();
            Chart.LineStudySelected = line;
        }
    }
}
