/*
 * Defines the rectangle line study: a figure shape drawn as a RectanglePolyline and tagged
 * StudyType.Rectangle.
 */
using System.Windows;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.PaintObjects;
using JalvaDor.PriceStyles;

namespace JalvaDor.LineStudies {
    public class RectangleFigure : FigureBase<RectanglePolyline> {
        public RectangleFigure(string key, ChartPanel chartPanel) : base(key, chartPanel) {
            _studyType = StudyType.Rectangle;
        }

        /// <summary>
        /// Supplies the serialization data object type matching this figure.
        /// </summary>
        protected override Serialization.DataObjects.LineStudy CreateSerializationInstance() {
            return new Serialization.DataObjects.RectangleFigure();
        }
    }
}
