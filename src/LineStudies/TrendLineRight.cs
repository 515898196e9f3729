/*
 * Implements a single-point trend line study drawn with a LineRight shape, with a notifying
 * HorizontalPricePosition setting that defaults to Bottom. Serialize copies price visibility and
 * position into a TrendLineRight data object before handing it to the base. Deserialize and
 * ApplyDefault restore those values after the base has run. ApplySettings binds the position to
 * the shape ahead of the base settings.
 */
using JalvaDor.Commands;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;
using System.Windows.Shapes;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Trend line right line study
    /// </summary>
    public class TrendLineRight : SinglePointBase<LineRight, Serialization.DataObjects.TrendLineRight>,
                                        IHorizontal

    {
        #region Const

        /// <summary>
        /// Property name raised through OnPropertyChanged; it matches HorizontalPricePosition
        /// exactly.
        /// </summary>
        public const string
            HorizontalPricePositionProperty = "HorizontalPricePosition";

        #endregion

        #region Ctor, Dtor

        public TrendLineRight(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            // Identifies this instance as the TrendLineRight study type.
            _studyType = JalvaDor.StudyType.TrendLineRight;
        }
        #endregion

        #region Public

        #region Properties
        public HorizontalPosition HorizontalPricePosition
        {
            get { return _horizontalPricePosition; }
            // The notification fires on every set, with no check for an unchanged value.
            set
            {
                _horizontalPricePosition = value;
                OnPropertyChanged(HorizontalPricePositionProperty);
            }
        }
        private HorizontalPosition _horizontalPricePosition = HorizontalPosition.Bottom;
        #endregion        
        #region Overrides of StudyBase

        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            // Built here rather than by the base, so the base serializer gets an object that
            // already carries TextVisible and HorizontalPosition.
            Serialization.DataObjects.TrendLineRight serializedObject = new Serialization.DataObjects.TrendLineRight();

            serializedObject.TextVisible = PriceVisible;
            serializedObject.HorizontalPosition = HorizontalPricePosition;

            return base.Serialize(serializedObject);
        }


        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            // After the base restore, PriceVisible and the position change only if the source is a
            // TrendLineRight; any other type leaves them as they were.
            base.Deserialize(source);

            Serialization.DataObjects.TrendLineRight serializedObject = source as Serialization.DataObjects.TrendLineRight;

            if (serializedObject != null)
            {
                PriceVisible = serializedObject.TextVisible;
                HorizontalPricePosition = serializedObject.HorizontalPosition;
            }
        }
        #endregion
        #region TrendLine - Applying default settings
        public override Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // The cast yields null when the defaults are of another type; then nothing is applied
            // and null is returned to the caller.
            var trendLineRight = base.ApplyDefault() as Serialization.DataObjects.TrendLineRight;
            if (trendLineRight != null)
            {
                PriceVisible = trendLineRight.TextVisible;
                HorizontalPricePosition = trendLineRight.HorizontalPosition;
            }
            return trendLineRight;
        }
        #endregion
        #endregion

        #region Protected
        protected override void ApplySettings(Shape shape)
        {
            // Binds ShapeElement under LineRight's HorizontalPricePosition name, then lets the
            // base apply the remaining settings.
            AddBindingSameName(ShapeElement, LineRight.HorizontalPricePositionProperty);

            base.ApplySettings(shape);
        }       
        #endregion
    }
}
