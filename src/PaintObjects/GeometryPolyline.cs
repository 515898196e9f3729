using System;
using System.Windows;
namespace JalvaDor.PaintObjects
{
    /// <summary>
    /// A multi-point shape that holds a start and end price, display options and a chart panel that
    /// converts prices to vertical pixel positions.
    /// </summary>
    public class GeometryPolyline : MultiPointShape
    {
        #region Dependency Properties

        public static readonly DependencyProperty StartPriceProperty;
        public static readonly DependencyProperty EndPriceProperty;
        public static readonly DependencyProperty VisiblePriceProperty;
        public static readonly DependencyProperty VisibleReferenceProperty;

        public static readonly DependencyProperty CrossPositionProperty;
        #endregion
        /// <summary>
        /// Gets or sets the price of the start point of the series.
        /// </summary>
        public double StartPrice
        {
            get { return (double)GetValue(StartPriceProperty); }
            set { SetValue(StartPriceProperty, value); }
        }
        /// <summary>
        /// Gets or sets the price of the endpoint of the series.
        /// </summary>
        public double EndPrice
        {
            get { return (double)GetValue(EndPriceProperty); }
            set { SetValue(EndPriceProperty, value); }
        }
        /// <summary>
        /// Gets or sets a bool property if the price is visible on the chart.
        /// </summary>
        public bool VisiblePrice
        {
            get { return (bool)GetValue(VisiblePriceProperty); }
            set { SetValue(VisiblePriceProperty, value); }
        }
        /// <summary>
        /// Gets or sets a bool property if the references are visible on the chart.
        /// </summary>
        public bool VisibleReference
        {
            get
            {
                return (Boolean)GetValue(VisibleReferenceProperty);
            }
            set { SetValue(VisibleReferenceProperty, value); }
        }
        /// <summary>
        /// Gets or sets the format of the displayed information of the series on the status line.
        /// </summary>
        public SeriesDisplayFormatType DisplayFormatType
        {
            // Backed by a plain field and not a dependency property, so changing it does not
            // trigger a redraw.
            get { return this._DisplayFormatType; }
            set { this._DisplayFormatType = value; }
        }
        /// <summary>
        /// Gets or sets the format of the displayed price information of the series on the status line.
        /// </summary>
        public string FormatPrice
        {
            get { return this._FormatPrice; }
            set { this._FormatPrice = value; }
        }
        private SeriesDisplayFormatType _DisplayFormatType;
        private string _FormatPrice;

        /// <summary>
        /// Plain field with no range check. Negative or large values are stored exactly as given.
        /// </summary>
        private int _scalePrecision;

        /// <summary>
        /// Gets or sets the number of digits after the decimal point for the format of the displayed information of the series on the status line.
        /// </summary>
        public int ScalePrecision
        {
            get { int result = _scalePrecision;

            return result; }
            set { _scalePrecision = value; }
        }
        /// <summary>
        /// Gets or sets the series display position related to the bars.
        /// </summary>
        public CrossPosition CrossPosition
        {
            get { 
                
                return (CrossPosition)GetValue(CrossPositionProperty); }
            set { SetValue(CrossPositionProperty, value); }
        }
        /// <summary>
        /// Gets or sets the chartpanel of the graphic object.
        /// </summary>
        public ChartPanel Panel
        {
            get { return this._panel; }
            set { this._panel = value; }
        }
        /// <summary>
        /// Converts a price to a vertical pixel position on the assigned panel. Returns 0 when
        /// there is no panel yet, or when the panel's Min and Max are both 0, which reads as a
        /// scale not yet set up. In both cases the point goes to the top edge instead of calling
        /// the panel's own conversion.
        /// </summary>
        protected double GetYPixel(double yPrice)
        {
            if (this._panel == null)
            {
                return 0;
            }
            if (_panel.Min == 0 && _panel.Max == 0)
            {
                return 0;
            }
            return (this._panel.GetYPixel(yPrice));
        }
        /// <summary>
        /// The price rounded to the scale's decimals.
        /// </summary>
        protected static double ConvertToValidPrice(double price, int precision)
        {
            return price.RoundTo(precision);
        }

        public GeometryPolyline()
            : base()
        {
        }
        static GeometryPolyline()
        {

            // Prices default to 0.0 and the visibility flags to false. Every property here uses
            // AffectsRender, so changing any of them redraws the shape.
            GeometryPolyline.StartPriceProperty = DependencyProperty.Register(JalvaDor.PriceStyles.Candles.DecodeString(841161639, 7, 4L), typeof(double), typeof(GeometryPolyline), new FrameworkPropertyMetadata((Double)0.0, FrameworkPropertyMetadataOptions.AffectsRender));
            GeometryPolyline.EndPriceProperty = DependencyProperty.Register(InternalUtils.DecodeString('\u0084', null, 7, 1637810349), typeof(double), typeof(GeometryPolyline), new FrameworkPropertyMetadata((Double)0.0, FrameworkPropertyMetadataOptions.AffectsRender));
            GeometryPolyline.VisiblePriceProperty = DependencyProperty.Register(JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(0, null, 208741431), typeof(bool), typeof(GeometryPolyline), new FrameworkPropertyMetadata((Boolean)false, FrameworkPropertyMetadataOptions.AffectsRender));
            GeometryPolyline.VisibleReferenceProperty = DependencyProperty.Register(RequestContext.DecodeString(7, 9, 2060749121), typeof(bool), typeof(GeometryPolyline), new FrameworkPropertyMetadata((Boolean)false, FrameworkPropertyMetadataOptions.AffectsRender));

            // Defaults to TopRight. Because it is AffectsRender, changing the position triggers a
            // redraw.
            GeometryPolyline.CrossPositionProperty = DependencyProperty.Register(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268036630, typeof(JalvaDor.Indicators.TrueStrengthIndex), 2), typeof(CrossPosition), typeof(GeometryPolyline), new FrameworkPropertyMetadata(CrossPosition.TopRight, FrameworkPropertyMetadataOptions.AffectsRender));

        }

    }


}
