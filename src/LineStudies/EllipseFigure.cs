/*
 * Defines the ellipse line study: a figure shape drawn as an EllipsePolyline and tagged
 * StudyType.Ellipse.
 */
using System.Windows;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.PaintObjects;
using JalvaDor.PriceStyles;

namespace JalvaDor.LineStudies {
    public class EllipseFigure : FigureBase<EllipsePolyline> {
        public EllipseFigure(string key, ChartPanel chartPanel) : base(key, chartPanel) {
            _studyType = StudyType.Ellipse;
        }

        /// <summary>
        /// Supplies the serialization data object type matching this figure.
        /// </summary>
        protected override Serialization.DataObjects.LineStudy CreateSerializationInstance() {
            return new Serialization.DataObjects.EllipseFigure();
        }
    }
}
