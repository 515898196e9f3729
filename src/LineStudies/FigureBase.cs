/*
 * Draws a chart figure whose shape is a FigureShape of type T, stretched between a start point and
 * an end point. CreatePaint builds the shape, binds its child opacity and fill to this object's
 * same-named properties, and adds it to the parent panel. An EnginePosition created in the
 * constructor holds the bar reference and is told of each move, resize and update. Serialize,
 * Deserialize and ApplyDefault carry the bar reference, the engine position and the child fill
 * settings alongside the base line-study data. Move and UpdatePosition keep the shape's
 * X1/Y1/X2/Y2 in step with the pixel coordinates of StartPoint and EndPoint.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.Factory;
using JalvaDor.PaintObjects;
using SerializationObjs = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// The new() constraint is what lets CreatePaint construct the shape as new T().
    /// </summary>
    public abstract class FigureBase<T> : LineStudy, IPosition, IFigure where T : FigureShape, new()
    {
        /// <summary>
        /// These names are passed to OnPropertyChanged by the property setters below.
        /// </summary>
        public new const string OpacityChildProperty = "OpacityChild";
        public new const string FillChildProperty = "FillChild";
        public const string BarReferenceProperty = "BarReference";

        /// <summary>
        /// Child opacity starts fully opaque and child fill starts gray until Deserialize or
        /// ApplyDefault replaces them.
        /// </summary>
        double _opacityChild = 1d;
        Brush _fillChild = Brushes.Gray;
        /// <summary>
        /// Created once in the constructor with this figure as its owner and never replaced, so
        /// EnginePosition and BarReference always reach the same instance.
        /// </summary>
        EnginePosition _enginePosition;

        public override Brush DefaultColor
        {
            get
            {
                return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Figures);
            }
        }

        public FigureBase(string key, ChartPanel chartPanel) : 
            base(key, chartPanel)
        {
            _enginePosition = new EnginePosition(this);
        }

        protected abstract SerializationObjs.LineStudy CreateSerializationInstance();

        /// <summary>
        /// If the base copy is not a FigureBase&lt;T&gt;, the as cast gives null and null is
        /// returned with nothing copied. Setting BarReference on the copy also runs its engine
        /// position Update before the repaint.
        /// </summary>
        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            var duplicateFigure = base.Duplicate(panel, source) as FigureBase<T>;
            if (duplicateFigure != null)
            {
                duplicateFigure.OpacityChild = this.OpacityChild;
                duplicateFigure.FillChild = this.FillChild;
                duplicateFigure.BarReference = this.BarReference;
                duplicateFigure.Repaint();
            }
            return duplicateFigure;
        }

        public override SerializationObjs.LineStudy Serialize(SerializationObjs.LineStudy serialized)
        {
            // The incoming argument is discarded in favour of the subclass's own instance; each
            // part below is written only when that instance implements the matching interface.
            serialized = CreateSerializationInstance();

            var lsPosition = serialized as SerializationObjs.IPosition;
            if (lsPosition != null)
            {
                lsPosition.BarReference = this.BarReference;
            }

            _enginePosition.Serialize(serialized);

            var lsFigure = serialized as SerializationObjs.IFigure;
            if (lsFigure != null)
            {
                lsFigure.OpacityChild = this.OpacityChild;
                // The brush is stored as JSON text, which Deserialize and ApplyDefault turn back
                // into a brush with BrushFactory.TryCreate.
                lsFigure.FillChild = FillChild.ToJson<Brush>();
            }

            // The base fills in the shared line-study data last, on the same instance.
            return base.Serialize(serialized);
        }

        public override void Deserialize(SerializationObjs.LineStudy source)
        {
            // Base data is read first, then the bar reference, before the engine position reads
            // its own state.
            base.Deserialize(source);
            var lsPosition = source as SerializationObjs.IPosition;
            if (lsPosition != null)
            {
                BarReference = lsPosition.BarReference;
            }

            _enginePosition.Deserialize(source);

            var ls = source as SerializationObjs.IFigure;
            if (ls != null)
            {
                OpacityChild = ls.OpacityChild;
                FillChild = BrushFactory.TryCreate(ls.FillChild);
            }
        }

        /// <summary>
        /// Takes the default settings object from the base and copies the bar reference and child
        /// settings from it onto this figure, returning that same object.
        /// </summary>
        public override SerializationObjs.LineStudy ApplyDefault()
        {
            var serialized = base.ApplyDefault();

            var lsChartPosition = serialized as SerializationObjs.IPosition;
            if (lsChartPosition != null)
            {
                this.BarReference = lsChartPosition.BarReference;
            }

            var serializedFigure = serialized as SerializationObjs.IFigure;
            if (serializedFigure!=null)
            {
                OpacityChild = serializedFigure.OpacityChild;
                FillChild = BrushFactory.TryCreate(serializedFigure.FillChild);
            }

            return serialized;
        }

        protected override void CreatePaint()
        {
            ShapeElement = new T();
            ApplySettings(ShapeElement);
            // Places the shape in the figures layer of the parent panel.
            ShapeElement.SetValue(System.Windows.Controls.Panel.ZIndexProperty, ZIndexConstants.LineStudiesFigures);

            // The shape's own Fill is transparent and frozen; the child fill and opacity reach the
            // shape through the bindings below.
            ShapeElement.Fill = new SolidColorBrush(Colors.Transparent);
            ShapeElement.Fill.TryFreeze();

            // Without these bindings, later changes to OpacityChild and FillChild would not reach
            // the shape.
            AddBindingSameName(ShapeElement, FigureShape.OpacityChildProperty);
            AddBindingSameName(ShapeElement, FigureShape.FillChildProperty);

            // Until this runs, ShapeElement is not on the panel, and members that use it (Move,
            // Update, ShowSelection, GetSelectionPointsInfo) need it to exist.
            Parent.Children.Add(ShapeElement);
        }

        protected override void ShowSelection(bool value = false)
        {
            base.ShowSelection(value);
            // The shape's children take hit tests only while the figure is selected.
            ShapeElement.IsHitTestVisibleChild = value;
        }

        /// <summary>
        /// Relies on StartPoint and EndPoint already holding the new pixels; corner and newPosition
        /// are not read here.
        /// </summary>
        protected override void OnResize(Corner corner, Point newPosition)
        {
            UpdatePosition();
            _enginePosition.Resize();
            Chart.SetLastModificationTime();
        }

        /// <summary>
        /// Shifts both points by the drag, e.g. X1 = 100 with drag.X = 5 becomes 105, then copies
        /// the shape's coordinates back into StartPoint and EndPoint so the two agree before the
        /// engine position moves.
        /// </summary>
        internal override void Move(Vector drag)
        {
            ShapeElement.X1 += drag.X;
            ShapeElement.Y1 += drag.Y;
            ShapeElement.X2 += drag.X;
            ShapeElement.Y2 += drag.Y;
            StartPoint.XPixel = ShapeElement.X1;
            StartPoint.YPixel = ShapeElement.Y1;
            EndPoint.XPixel = ShapeElement.X2;
            EndPoint.YPixel = ShapeElement.Y2;
            _enginePosition.Move();
            Selected = true;
            Chart.SetLastModificationTime();
        }

        internal override void Update()
        {
            // Selection is switched off while the engine position and shape coordinates are
            // refreshed, then restored below.
            bool isSelected = Selected;
            Selected = false;

            _enginePosition.Update();
            UpdatePosition();

            // ------------- it needed because selection helper positions were changed        
            Selected = isSelected;

        }

        /// <summary>
        /// Returns eight dots, four corners and four edge midpoints; e.g. X1 = 100 and X2 = 200 put
        /// the centre dots at x = 150. For a magnetic bar reference, the TopLeft and BottomRight
        /// dots, which sit on the start and end points, are red.
        /// </summary>
        internal override IEnumerable<SelectionDotInfo> GetSelectionPointsInfo()
        {
            if (BarReference == BarReference.Magnetic)
            {
                return new List<SelectionDotInfo>
                {
                    new SelectionDotInfo { Corner = Corner.TopLeft, Position=new Point(ShapeElement.X1, ShapeElement.Y1), DotColor = Brushes.Red},
                    new SelectionDotInfo { Corner = Corner.TopRight, Position=new Point(ShapeElement.X2, ShapeElement.Y1)},
                    new SelectionDotInfo { Corner = Corner.BottomLeft, Position=new Point(ShapeElement.X1, ShapeElement.Y2)},
                    new SelectionDotInfo { Corner = Corner.BottomRight, Position=new Point(ShapeElement.X2, ShapeElement.Y2), DotColor = Brushes.Red},
                    new SelectionDotInfo { Corner = Corner.TopCenter, Position=new Point((ShapeElement.X1 + ShapeElement.X2)/2, ShapeElement.Y1)},
                    new SelectionDotInfo { Corner = Corner.BottomCenter, Position=new Point((ShapeElement.X1 + ShapeElement.X2)/2, ShapeElement.Y2)},
                    new SelectionDotInfo { Corner = Corner.MiddleLeft, Position=new Point(ShapeElement.X1, (ShapeElement.Y1 + ShapeElement.Y2)/2)},
                    new SelectionDotInfo { Corner = Corner.MiddleRight, Position=new Point(ShapeElement.X2, (ShapeElement.Y1 + ShapeElement.Y2)/2)},
                };
            }
            else
            {
                return new List<SelectionDotInfo>
                {
                    new SelectionDotInfo { Corner = Corner.TopLeft, Position=new Point(ShapeElement.X1, ShapeElement.Y1)},
                    new SelectionDotInfo { Corner = Corner.TopRight, Position=new Point(ShapeElement.X2, ShapeElement.Y1)},
                    new SelectionDotInfo { Corner = Corner.BottomLeft, Position=new Point(ShapeElement.X1, ShapeElement.Y2)},
                    new SelectionDotInfo { Corner = Corner.BottomRight, Position=new Point(ShapeElement.X2, ShapeElement.Y2)},

                    new SelectionDotInfo { Corner = Corner.TopCenter, Position=new Point((ShapeElement.X1 + ShapeElement.X2)/2, ShapeElement.Y1)},
                    new SelectionDotInfo { Corner = Corner.BottomCenter, Position=new Point((ShapeElement.X1 + ShapeElement.X2)/2, ShapeElement.Y2)},
                    new SelectionDotInfo { Corner = Corner.MiddleLeft, Position=new Point(ShapeElement.X1, (ShapeElement.Y1 + ShapeElement.Y2)/2)},
                    new SelectionDotInfo { Corner = Corner.MiddleRight, Position=new Point(ShapeElement.X2, (ShapeElement.Y1 + ShapeElement.Y2)/2)},
                };
            }
        }

        /// <summary>
        /// The reverse of the copy done at the end of Move: point pixels flow into the shape.
        /// </summary>
        private void UpdatePosition()
        {
            ShapeElement.X1 = StartPoint.XPixel;
            ShapeElement.Y1 = StartPoint.YPixel;
            ShapeElement.X2 = EndPoint.XPixel;
            ShapeElement.Y2 = EndPoint.YPixel;
        }

        /// <summary>
        /// Null until CreatePaint has run.
        /// </summary>
        public T ShapeElement { get; protected set; }
        public override UIElement Element { get { return ShapeElement; } }



        public double OpacityChild
        {
            get { return _opacityChild; }
            set
            {
                _opacityChild = value;
                OnPropertyChanged(OpacityChildProperty);
            }
        }
        public Brush FillChild
        {
            get { return _fillChild; }
            set
            {
                _fillChild = value;
                OnPropertyChanged(FillChildProperty);
            }
        }

        public EnginePosition EnginePosition
        {
            get { return _enginePosition; }
        }

        /// <summary>
        /// No field of its own; the value lives in the engine position. The setter runs the
        /// engine's Update on every assignment, even an unchanged value, before raising the change.
        /// </summary>
        public BarReference BarReference
        {
            get
            {
                return _enginePosition.BarReference;
            }
            set
            {
                _enginePosition.BarReference = value;
                _enginePosition.Update();
                OnPropertyChanged(BarReferenceProperty);
            }
        }
    }
}
