/*
 * Draws a chart channel as parallel lines: a top line between the shape's two points after
 * PrepareForDrawing adjusts them, a bottom line offset in Y by BandHeight, and an optional central
 * line halfway between. The three line geometries live in one field created in the constructor and
 * are overwritten on each render. BandHeight and HasCentralLine are dependency properties
 * registered with AffectsRender, so changing either reruns OnRender.
 */
using System;
using System.Windows;
using System.Windows.Media;
using JalvaDor.Framework.Serialization;
using JalvaDor.Indicators;
namespace JalvaDor.PaintObjects.Channels
{
    public class ChannelShape : MultiPointShape, IChannelShape
    {
        #region Dependency Properties
        public static readonly DependencyProperty BandHeightProperty;
        public static readonly DependencyProperty HasCentralLineProperty;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a boolean property if the channel has a central line.
        /// </summary>
        public bool HasCentralLine
        {
            get { return (bool)GetValue(HasCentralLineProperty); }
            set { SetValue(HasCentralLineProperty, value); }
        }
        /// <summary>
        /// Gets or sets the band height of the Channel Shape.
        /// </summary>
        public double BandHeight
        {
            get { return (double)GetValue(BandHeightProperty); }
            set { SetValue(BandHeightProperty, value); }
        }
        #endregion
        /// <summary>
        /// Holds the top, bottom and central GeometryLine objects, which keep the positions from
        /// the last render.
        /// </summary>
        private ColorBrushConverter.Stock _Geometry = new ColorBrushConverter.Stock();
        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelShape()
            : base()
        {
            // OnRender only assigns Start and End on these lines and never creates them, so all
            // three must exist before the first render.
            this._Geometry.TopLine = new GeometryLine();
            this._Geometry.BottomLine = new GeometryLine();
            this._Geometry.CentralLine = new GeometryLine();

            IndicatorUtils.Movable(this, true);

            this.LineType = LineType.Inclined;
            SerializationExtensions.Stateless(this, true);

            // Overrides the registered default of 0, which would make OnRender draw only the top
            // line.
            this.BandHeight = 50;
        }
        /// <summary>
        /// Renders the channel
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {

            Pen pen = this.CreatePen();
            System.Windows.Point startPoint = new System.Windows.Point(this.X1, this.Y1);
            System.Windows.Point endPoint = new System.Windows.Point(this.X2, this.Y2);

            // The points are passed by ref, so the lines are built from the adjusted points rather
            // than from X1, Y1, X2 and Y2 directly.
            this.PrepareForDrawing(ref startPoint, ref endPoint);

            this._Geometry.TopLine.Start = startPoint;
            this._Geometry.TopLine.End = endPoint;
            drawingContext.DrawLine(pen, this._Geometry.TopLine.Start, this._Geometry.TopLine.End);
            // A zero height skips both the bottom and the central line, even when HasCentralLine
            // is true.
            if (this.BandHeight != 0)
            {
                //Bottom Line
                this._Geometry.BottomLine.Start = new System.Windows.Point(this._Geometry.TopLine.Start.X, this._Geometry.TopLine.Start.Y + this.BandHeight);
                this._Geometry.BottomLine.End = new System.Windows.Point(this._Geometry.TopLine.End.X, this._Geometry.TopLine.End.Y + this.BandHeight);
                drawingContext.DrawLine(pen, this._Geometry.BottomLine.Start, this._Geometry.BottomLine.End);


                //Central Line

                if (HasCentralLine)
                {
                    // For example, BandHeight 50 and a top start of (10, 100) give a central start
                    // of (10, 125) and a bottom start of (10, 150).
                    double bandHeight = this.BandHeight / 2;
                    // NaN != 0 is true, so a NaN BandHeight still reaches the bottom-line step;
                    // this check keeps the central line from taking a NaN offset.
                    if (!double.IsNaN(bandHeight))
                    {
                        this._Geometry.CentralLine.Start = new System.Windows.Point(this._Geometry.TopLine.Start.X, this._Geometry.TopLine.Start.Y + bandHeight);
                        this._Geometry.CentralLine.End = new System.Windows.Point(this._Geometry.TopLine.End.X, this._Geometry.TopLine.End.Y + bandHeight);
                        drawingContext.DrawLine(pen, this._Geometry.CentralLine.Start, this._Geometry.CentralLine.End);
                    }
                }
            }
        }

        static ChannelShape()
        {


            // Default 0.0 with AffectsRender, so each set invalidates the visual and OnRender runs
            // again.
            ChannelShape.BandHeightProperty = DependencyProperty.Register(JalvaDor.PriceStyles.Candles.DecodeString(841161637, 8, 1L), typeof(double), typeof(ChannelShape), new FrameworkPropertyMetadata((Double)0.0, FrameworkPropertyMetadataOptions.AffectsRender));
            // Default false, so the central line is drawn only after it is switched on.
            ChannelShape.HasCentralLineProperty = DependencyProperty.Register(JalvaDor.PriceStyles.Candles.DecodeString(841161554, 5, 6L), typeof(bool), typeof(ChannelShape), new FrameworkPropertyMetadata((Boolean)false, FrameworkPropertyMetadataOptions.AffectsRender));

        }
    }
}
