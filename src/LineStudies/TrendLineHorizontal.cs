/*
 * Implements a horizontal trend line study anchored at one point, with a HorizontalPricePosition
 * setting that defaults to Bottom and raises change notifications. Serialize packs price
 * visibility and position into a TrendLineHorizontal data object for the base. Deserialize and
 * ApplyDefault read the same two values back. ApplySettings binds the position onto the drawn
 * shape before the base settings run.
 */
using JalvaDor.Indicators;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;
using System.Windows.Shapes;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Trend line horizontal line study
    /// </summary>
    public class TrendLineHorizontal : SinglePointBase<LineHorizontal, Serialization.DataObjects.TrendLineHorizontal>,
                                        IHorizontal

    {
        #region Const

        /// <summary>
        /// Name passed to OnPropertyChanged whenever HorizontalPricePosition is assigned; it spells
        /// the property's own name.
        /// </summary>
        public const string
            HorizontalPricePositionProperty = "HorizontalPricePosition";

        #endregion

        #region Ctor, Dtor

        public TrendLineHorizontal(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            // Tags this instance with its study type.
            _studyType = JalvaDor.StudyType.TrendLineHorizontal;
        }
        #endregion

        #region Public

        #region Properties


        public HorizontalPosition HorizontalPricePosition
        {
            get { return _horizontalPricePosition; }
            // Each assignment raises the notification, even when the new value equals the old one.
            set
            {
                _horizontalPricePosition = value;
                OnPropertyChanged(HorizontalPricePositionProperty);
            }
        }
        private HorizontalPosition _horizontalPricePosition = HorizontalPosition.Bottom;

        #endregion

        #region Overrides of LineStudyBase

        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            // A fresh data object of this study's own type is filled here, so the base serializer
            // receives it with the subclass fields already set.
            Serialization.DataObjects.TrendLineHorizontal serializedObject = new Serialization.DataObjects.TrendLineHorizontal();

            serializedObject.TextVisible       = PriceVisible;
            serializedObject.HorizontalPosition = HorizontalPricePosition;
            
            return base.Serialize(serializedObject);
        }


        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            // Base state is restored first; the two study-specific values are read only when the
            // source is a TrendLineHorizontal, otherwise the current values stay.
            base.Deserialize(source);

            Serialization.DataObjects.TrendLineHorizontal serializedObject = source as Serialization.DataObjects.TrendLineHorizontal;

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
            // If the base defaults are not a TrendLineHorizontal, the cast gives null, no property
            // changes, and null is returned.
            var trendLineHorizontal = base.ApplyDefault() as Serialization.DataObjects.TrendLineHorizontal;
            if (trendLineHorizontal != null)
            {
                PriceVisible = trendLineHorizontal.TextVisible;
                HorizontalPricePosition = trendLineHorizontal.HorizontalPosition;
            }
            return trendLineHorizontal;
        }
        #endregion

        #endregion

        #region Protected

      

        protected override void ApplySettings(Shape shape)
        {
            // Registers a binding on ShapeElement under LineHorizontal's HorizontalPricePosition
            // name before the base applies its own settings.
            AddBindingSameName(ShapeElement, LineHorizontal.HorizontalPricePositionProperty);

            base.ApplySettings(shape);
        }        
        #endregion
    }
}
