/*
 * Draws a single-point line study as a LineCross shape and adds two cross-position settings to the
 * inherited price and date visibility. Each property setter raises a change notification, and
 * ApplySettings binds the shape element to the LineCross properties of the same names. Serialize
 * copies the four settings into a new data object and then passes it to the base class.
 * Deserialize and ApplyDefault call the base first, then copy the settings back only when the
 * result is a TrendLineCross.
 */
using System.Windows.Shapes;
using JalvaDor.Indicators.Parameters;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    public class TrendLineCross : SinglePointBase<LineCross, Serialization.DataObjects.TrendLineCross>
    {
        /// <summary>
        /// These names are passed to OnPropertyChanged so listeners can tell which setting changed.
        /// </summary>
        public const string CrossPricePositionProperty = "CrossPricePosition";
        public const string CrossDatePositionProperty = "CrossDatePosition";

        #region Fields
        private CrossPosition _crossPricePosition;
        private CrossPosition _crossDatePosition;
        #endregion

        #region Properties
        public CrossPosition CrossPricePosition
        {
            get { return _crossPricePosition; }
            set
            {
                _crossPricePosition = value;
                // The notification is raised on every set, even when the value is the same.
                this.OnPropertyChanged(CrossPricePositionProperty);
            }
        }

        public CrossPosition CrossDatePosition
        {
            get { return _crossDatePosition; }
            set
            {
                _crossDatePosition = value;
                this.OnPropertyChanged(CrossDatePositionProperty);
            }
        }
        #endregion

        public TrendLineCross(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.TrendLineCross;
        }

        #region Serialization
        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            Serialization.DataObjects.TrendLineCross lineCross = new Serialization.DataObjects.TrendLineCross();
            lineCross.PriceVisible = this.PriceVisible;
            lineCross.DateVisible = this.DateVisible;
            lineCross.CrossPricePosition = this.CrossPricePosition;
            lineCross.CrossDatePosition = this.CrossDatePosition;
            // The new lineCross object goes to base.Serialize, not the passed-in argument.
            return base.Serialize(lineCross);
        }

        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            // The base runs first, so these assignments win; a source of another type leaves all
            // four settings as they were.
            base.Deserialize(source);
            Serialization.DataObjects.TrendLineCross tlc = source as Serialization.DataObjects.TrendLineCross;
            if (tlc != null)
            {
                PriceVisible = tlc.PriceVisible;
                DateVisible = tlc.DateVisible;
                CrossPricePosition = tlc.CrossPricePosition;
                CrossDatePosition = tlc.CrossDatePosition;
            }
        }
        #endregion

        #region Restore Default
        /// <summary>
        /// Applies the default.
        /// </summary>
        /// <returns>
        /// Returns the ILineStudy that was replaced
        /// </returns>
        public override Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // A null or non-TrendLineCross default makes the cast null, so nothing is copied and
            // null is returned.
            Serialization.DataObjects.TrendLineCross defaultSetting = base.ApplyDefault() as Serialization.DataObjects.TrendLineCross;
            if (defaultSetting != null)
            {
                PriceVisible = defaultSetting.PriceVisible;
                DateVisible = defaultSetting.DateVisible;
                CrossPricePosition = defaultSetting.CrossPricePosition;
                CrossDatePosition = defaultSetting.CrossDatePosition;
            }
            return defaultSetting;
        }
        #endregion

        #region Apply Settings
        protected override void ApplySettings(Shape shape)
        {
            // Both bindings are added before base.ApplySettings runs for the shape.
            AddBindingSameName(ShapeElement, LineCross.CrossPricePositionProperty);
            AddBindingSameName(ShapeElement, LineCross.CrossDatePositionProperty);
            base.ApplySettings(shape);
        }
        #endregion
    }
}
