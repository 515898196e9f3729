/*
 * Draws and manages a two-point line study whose visual is a polyline paint object of type
 * TShapeObject and whose saved form is a data object of type TSerializeObject. The shape is
 * created in CreatePaint, added to the parent panel, and bound by same-named properties to
 * ExtendLeft, ExtendRight, VisiblePrice, VisibleReference and CrossPosition, so changing these
 * properties reaches the shape. StartPoint and EndPoint hold the geometry; Update, Move and
 * OnResize copy their pixel and price values into the shape and call the matching EnginePosition
 * method. The EnginePosition is built in the constructor and holds BarReference, and it also
 * writes and reads its own state during Serialize and Deserialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.Framework;
using JalvaDor.Indicators;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;
using System.Collections.Generic;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Base class for geometry paint objects (lines and channels).
    /// </summary>
    /// <typeparam name="TShapeObject">Paint object that draws the line.</typeparam>
    /// <typeparam name="TSerializeObject">Serialize object for the line.</typeparam>
    public abstract class GeometryBase<TShapeObject, TSerializeObject> : LineStudy, IPosition, IRevertible
        where TShapeObject : GeometryPolyline, new()
        where TSerializeObject : JalvaDor.Serialization.DataObjects.GeometryBase, new()
    {
        #region Members

        /// <summary>
        /// Paint object that controls shape and visualization.
        /// </summary>
        [CLSCompliant(false)]
        protected TShapeObject _shape = null;

        /// <summary>
        /// Starts at TopRight until a setter, Deserialize or ApplyDefault changes it.
        /// </summary>
        private CrossPosition _crossPosition = CrossPosition.TopRight;
        /// <summary>
        /// Created in the constructor, so BarReference, EnginePosition and the update paths can
        /// reach it on any constructed instance.
        /// </summary>
        private EnginePosition _enginePosition;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the engine that keeps the points positions.
        /// </summary>
        public EnginePosition EnginePosition
        {
            get
            {
                return this._enginePosition;
            }
        }

        /// <summary>
        /// Name of the <see cref="BarReference"/> property.
        /// </summary>
        public const string BarReferenceProperty = "BarReference";
        
        /// <summary>
        /// Stored in the position engine, not in a field here; the setter runs the engine's Update
        /// before raising the change notification, so the engine has applied the new reference by
        /// the time listeners react.
        /// </summary>
        public BarReference BarReference
        {
            get
            {
                return this._enginePosition.BarReference;
            }
            set
            {
                this._enginePosition.BarReference = value;
                this._enginePosition.Update();
                OnPropertyChanged(BarReferenceProperty);
            }
        }

        #region ChartPoints Position

        /// <summary>
        /// Name of the <see cref="ExtendLeft"/> property.
        /// </summary>
        public const string ExtendLeftProperty = "ExtendLeft";

        private bool _extendLeft;

        /// <summary>
        /// Bound by name to the shape in CreatePaint; the Project to Left menu item toggles it.
        /// </summary>
        public bool ExtendLeft
        {
            get
            {
                return this._extendLeft;
            }
            set
            {
                this._extendLeft = value;
                OnPropertyChanged(ExtendLeftProperty);
            }
        }

        /// <summary>
        /// Name of the <see cref="ExtendRight"/> property.
        /// </summary>
        public const string ExtendRightProperty = "ExtendRight";

        private bool _extendRight;

        /// <summary>
        /// Bound by name to the shape in CreatePaint; the Project to Right menu item toggles it.
        /// </summary>
        public bool ExtendRight
        {
            get
            {
                return this._extendRight;
            }
            set
            {
                this._extendRight = value;
                OnPropertyChanged(ExtendRightProperty);
            }
        }

        #endregion

        #region Geometry Position

        /// <summary>
        /// Name of the <see cref="VisiblePrice"/> property.
        /// </summary>
        public const string VisiblePriceProperty = "VisiblePrice";

        private bool _visiblePrice;

        /// <summary>
        /// Bound by name to the shape's VisiblePrice property in CreatePaint.
        /// </summary>
        public bool VisiblePrice
        {
            get
            {
                return this._visiblePrice;
            }
            set
            {
                this._visiblePrice = value;
                OnPropertyChanged(VisiblePriceProperty);
            }
        }

        /// <summary>
        /// Name of the <see cref="VisibleReference"/> property.
        /// </summary>
        public const string VisibleReferenceProperty = "VisibleReference";

        private bool _visibleReference;

        /// <summary>
        /// Shares its backing field with VisiblePercentage, so the setter raises a notification for
        /// both names to keep bindings on either one current.
        /// </summary>
        public bool VisibleReference
        {
            get
            {
                return this._visibleReference;
            }
            set
            {
                this._visibleReference = value;
                OnPropertyChanged(VisibleReferenceProperty);
                OnPropertyChanged(VisiblePercentageProperty);
            }
        }

        public const string VisiblePercentageProperty = "VisiblePercentage";

        /// <summary>
        /// Another name for VisibleReference with no field of its own: setting either property
        /// changes both, and each setter notifies both names.
        /// </summary>
        public bool VisiblePercentage
        {
            get { return this._visibleReference; }
            set
            {
                this._visibleReference = value;
                OnPropertyChanged(VisiblePercentageProperty);
                OnPropertyChanged(VisibleReferenceProperty);
            }
        }

        /// <summary>
        /// Name of the <see cref="CrossPosition"/> property.
        /// </summary>
        public const string CrossPositionProperty = "CrossPosition";

        /// <summary>
        /// Bound by name to the shape's CrossPosition property in CreatePaint.
        /// </summary>
        public CrossPosition CrossPosition
        {
            get
            {
                return this._crossPosition;
            }
            set
            {
                this._crossPosition = value;
                OnPropertyChanged(CrossPositionProperty);
            }
        }

        #endregion

        /// <summary>
        /// Gets LineStudy graphical element.
        /// </summary>
        public override UIElement Element
        {
            // Returns the shape built by CreatePaint, so it is null until CreatePaint has run.
            get
            {
                return this._shape;
            }
        }

        #endregion

        /// <summary>Initializes a new instance of the <see cref="GeometryBase"/> class.</summary>
        /// <param name="key">Panel key.</param>
        /// <param name="chartPanel">Reference to chart panel.</param>
        public GeometryBase(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            // Runs after the base constructor, passing this study to the engine.
            this._enginePosition = new EnginePosition(this);
        }

        #region Menus

        /// <summary>
        /// Adds the menu in display order: edit, then copy, cut and delete, then orientation and
        /// the two projections, then help, with separators between the groups.
        /// </summary>
        public override void CreateContextMenu()
        {
            // create edit menu action
            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_EDIT, new RoutedEventHandler(this.OnEdit)));
            this._menuCollection.Add(new MenuAction(MenuType.Separator));

            this._menuCollection.Add(new MenuAction(CopyStudyCommand.Instance, CultureResource.MENU_LINE_STUDY_COPY));
            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_CUT, new RoutedEventHandler(this.OnCut)));
            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_DELETE, new RoutedEventHandler(this.OnDelete)));
            this._menuCollection.Add(new MenuAction(MenuType.Separator));

            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_REVERT_ORIENTATION, new RoutedEventHandler(this.OnRevertOrientation)));
            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_PROJECT_TO_RIGHT, new RoutedEventHandler(this.OnProjectToRight)));
            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_PROJECT_TO_LEFT, new RoutedEventHandler(this.OnProjectToLeft)));
            this._menuCollection.Add(new MenuAction(MenuType.Separator));

            this._menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_HELP, new RoutedEventHandler(this.OnHelp)));
        }

        /// <summary>
        /// Each click flips ExtendRight, so the item works as an on/off toggle.
        /// </summary>
        public void OnProjectToRight(object sender, EventArgs e)
        {
            this.ExtendRight = !this.ExtendRight;
        }

        /// <summary>
        /// Each click flips ExtendLeft, so the item works as an on/off toggle.
        /// </summary>
        public void OnProjectToLeft(object sender, EventArgs e)
        {
            this.ExtendLeft = !this.ExtendLeft;
        }

        public void OnRevertOrientation(object sender, EventArgs e)
        {
            RevertOrientation();
        }

        /// <summary>
        /// The old start is kept in temp, so the old end becomes the start and the old start
        /// becomes the end. Update then pushes the swapped points into the shape and the engine.
        /// </summary>
        public void RevertOrientation()
        {
            var temp = this.StartPoint.Clone();
            this.StartPoint = this.EndPoint.Clone();
            this.EndPoint = temp;
            Update();
        }

        #endregion

        #region Common operations

        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            // The cast yields null when the base duplicate is not this same generic type; in that
            // case nothing is copied and null is returned.
            var target = base.Duplicate(panel, source) as GeometryBase<TShapeObject, TSerializeObject>;
            if (target != null)
            {
                target.ExtendLeft = this.ExtendLeft;
                target.ExtendRight = this.ExtendRight;
                target.VisiblePrice = this.VisiblePrice;
                // Both this line and the next write the same backing field on the target, so the
                // copy keeps the source's single flag.
                target.VisibleReference = this.VisibleReference;
                target.VisiblePercentage = this.VisiblePercentage;
                target.CrossPosition = this.CrossPosition;
                // Set through the property, so the target's engine runs Update with the copied
                // reference before the Repaint.
                target.BarReference = this.BarReference;
                target.Repaint();
            } 

            return target;
        }

        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            // cast reference
            var target = serialized as TSerializeObject;
            // create instance if not specified
            if (target == null)
                target = new TSerializeObject();
            // serialize additional properties
            if (target != null)
            {
               
                // Reached after a fresh TSerializeObject is created whenever the passed object is
                // null or of another type.
                target.ExtendLeft = this.ExtendLeft;
                target.ExtendRight = this.ExtendRight;
                target.VisiblePrice = this.VisiblePrice;
                target.VisibleReference = this.VisibleReference;
                // Taken from the same field as VisibleReference, so the two saved flags are always
                // equal.
                target.VisiblePercentage = this.VisiblePercentage;
                target.CrossPosition = this.CrossPosition;
                target.BarReference = this.BarReference;
                // After the flags, the engine adds its own position state to the same data object.
                this._enginePosition.Serialize(target);
            }

            // The base fills in the common line study fields and its result is returned to the
            // caller.
            return base.Serialize(target);
        }

        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            // deserialize base properties
            base.Deserialize(source);

            // cast reference
            var target = source as Serialization.DataObjects.GeometryBase;

            // fill object from serialized source
            if (target != null)
            {
                // Runs only when the source is a geometry data object; base properties have
                // already been restored above.
                this.ExtendLeft = target.ExtendLeft;
                this.ExtendRight = target.ExtendRight;

                this.VisiblePrice = target.VisiblePrice;
                // Either saved flag turns the shared field on. For example, VisibleReference false
                // with VisiblePercentage true gives true, and only both false gives false.
                this.VisibleReference = target.VisibleReference || target.VisiblePercentage;
                this.CrossPosition = target.CrossPosition;
                // The setter runs the engine's Update; the engine's saved state is read on the
                // next line.
                this.BarReference = target.BarReference;
                this._enginePosition.Deserialize(target);
            }
        }

        /// <summary>
        /// Applies the defaults the base returns, but only if they are a geometry data object; the
        /// returned object is null when the cast fails.
        /// </summary>
        public override Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // call base method
            var source = base.ApplyDefault() as JalvaDor.Serialization.DataObjects.GeometryBase;
            if (source is JalvaDor.Serialization.DataObjects.GeometryBase)
            {
                this.ExtendLeft = source.ExtendLeft;
                this.ExtendRight = source.ExtendRight;
                this.VisiblePrice = source.VisiblePrice;
                // As in Deserialize, the shared field is true when either default flag is true.
                this.VisibleReference = source.VisibleReference || source.VisiblePercentage ? true : false;
                this.CrossPosition = source.CrossPosition;
                this.BarReference = source.BarReference;
            }
            return source;
        }


        #endregion

        public override void RefreshFontStyle()
        {
            // Needs the shape, so it can only run after CreatePaint has created it; CreatePaint
            // calls it at that point.
            this._shape.FontSize = this.Chart.LineStudyFontSize;
            this._shape.FontFamily = new FontFamily(this.Chart.LineStudyFont);
        }


        #region Polyline Creation method
 
        /// <summary>
        /// Creates graphical line object and registers events.
        /// </summary>
        protected override void CreatePaint()
        {
            // create paint object
            this._shape = new TShapeObject();
            // Panel, display format, price format and precision come from the current panel and
            // chart when the shape is created; later changes to them are not copied here.
            this._shape.Panel = this.Panel;
            this._shape.DisplayFormatType = this.Panel.DisplayFormatType;
            this._shape.FormatPrice = this.Chart.DefaultNumericFormat;
            this._shape.ScalePrecision = this.Chart.ScalePrecision;
            RefreshFontStyle();
            // The fill is transparent, and the brush is frozen when it can be.
            this._shape.Fill = new SolidColorBrush(Colors.Transparent);
            InternalUtils.TryFreeze(this._shape.Fill);

            // extendible properties
            AddBindingSameName(this._shape, MultiPointShape.ExtendLeftProperty);
            // Same-name bindings connect this study's properties to the shape's matching
            // properties, so the setters above reach the drawing without copying values by hand.
            AddBindingSameName(this._shape, MultiPointShape.ExtendRightProperty);     

            // positions properties
            AddBindingSameName(this._shape, GeometryPolyline.VisiblePriceProperty);
            AddBindingSameName(this._shape, GeometryPolyline.VisibleReferenceProperty);
            // The shape has no binding for BarReference; that value only affects the position
            // engine.
            AddBindingSameName(this._shape, GeometryPolyline.CrossPositionProperty); 
            
            // apply settings
            ApplySettings(this._shape);

            // add to management panel
            Parent.Children.Add(this._shape);
        }

        #endregion

        #region Resize methods

        /// <summary>
        /// Resizing the line.
        /// </summary>
        /// <param name="corner">Draging corner.</param>
        /// <param name="newPosition">Actual mouse position.</param>
        protected override void OnResize(Corner corner, Point newPosition)
        {
            // Copies both points into the shape's corners and prices, then lets the engine resize,
            // marks the study selected and records the chart modification time.
            DrawAction = DrawWorFlow.Resize;
            this._shape.X1 = this.StartPoint.XPixel;
            this._shape.Y1 = this.StartPoint.YPixel;
            this._shape.X2 = this.EndPoint.XPixel;
            this._shape.Y2 = this.EndPoint.YPixel;
            this._shape.StartPrice = this.StartPoint.YPrice;
            this._shape.EndPrice = this.EndPoint.YPrice;
            // Runs after the shape's coordinates and prices are set from the points.
            this._enginePosition.Resize();
            Selected = true;
            this.Chart.SetLastModificationTime();
        }

        /// <summary>
        /// Returns four selection dots built from the shape's two corner points. For example,
        /// X1=10, Y1=20, X2=50, Y2=80 gives TopLeft (10,20), TopRight (50,20), BottomLeft (10,80)
        /// and BottomRight (50,80).
        /// </summary>
        internal override IEnumerable<LineStudy.SelectionDotInfo> GetSelectionPointsInfo()
        {
            // In Magnetic mode the TopLeft and BottomRight dots, the points that snap to bars, are
            // drawn in red, as FigureBase marks them. All four corners still come back, in the
            // same order as the non-magnetic list.
            if (this.BarReference == BarReference.Magnetic)
            {
                // The second and third dots set no DotColor, so they keep the SelectionDotInfo
                // default.
                return new List<LineStudy.SelectionDotInfo> {
                        new SelectionDotInfo{
                            Corner = Corner.TopLeft,
                            Position = new Point(this._shape.X1, this._shape.Y1),
                            DotColor = Brushes.Red,
                        },
                        new SelectionDotInfo{
                            Corner = Corner.TopRight,
                            Position = new Point(this._shape.X2, this._shape.Y1)
                        },
                        new SelectionDotInfo{
                            Corner = Corner.BottomLeft,
                            Position = new Point(this._shape.X1, this._shape.Y2)
                        },
                        new SelectionDotInfo{
                            Corner = Corner.BottomRight,
                            Position = new Point(this._shape.X2, this._shape.Y2),
                            DotColor = Brushes.Red,
                        },
                    };
            }
            // Outside Magnetic mode, none of the four dots sets a DotColor.
            return new List<LineStudy.SelectionDotInfo> {
                        new SelectionDotInfo{  
                            Corner = Corner.TopLeft, 
                            Position = new Point(this._shape.X1, this._shape.Y1)
                        },
                        new SelectionDotInfo{
                            Corner = Corner.TopRight, 
                            Position = new Point(this._shape.X2, this._shape.Y1)
                        },
                        new SelectionDotInfo{
                            Corner = Corner.BottomLeft, 
                            Position = new Point(this._shape.X1, this._shape.Y2)
                        },
                        new SelectionDotInfo{
                            Corner = Corner.BottomRight, 
                            Position = new Point(this._shape.X2, this._shape.Y2)
                        },
                    };
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Shifts both shape corners by the drag vector and writes the new pixels back to the
        /// points. For example, X1=10, Y1=20 with a drag of (5,-3) gives X1=15, Y1=17, and
        /// StartPoint takes those pixels.
        /// </summary>
        internal override void Move(Vector drag) 
        {
            DrawAction = DrawWorFlow.Move;
            this._shape.X1 += drag.X;
            this._shape.Y1 += drag.Y;
            this._shape.X2 += drag.X;
            this._shape.Y2 += drag.Y;
            this.StartPoint.XPixel = this._shape.X1;
            this.StartPoint.YPixel = this._shape.Y1;
            this.EndPoint.XPixel = this._shape.X2;
            this.EndPoint.YPixel = this._shape.Y2;
            // Read after the pixel assignments, so the prices come from the points' new positions.
            this._shape.StartPrice = this.StartPoint.YPrice;
            this._shape.EndPrice = this.EndPoint.YPrice;

            // Called once the points and shape match, so the engine works from the moved
            // positions.
            this._enginePosition.Move();

            Selected = true;
            this.Chart.SetLastModificationTime();
        }

        /// <summary>
        /// Updates line position basing on actual points positions.
        /// </summary>
        internal override void Update()
        {
            // The current selection is kept and restored after the coordinates are refreshed, so
            // the update itself leaves the selection state as it was.
            var selected = Selected;
            Selected = false;

            // The engine runs first, so the shape gets the points as they stand after the engine's
            // update.
            this._enginePosition.Update();

            this._shape.X1 = this.StartPoint.XPixel;
            this._shape.Y1 = this.StartPoint.YPixel;
            this._shape.X2 = this.EndPoint.XPixel;
            this._shape.Y2 = this.EndPoint.YPixel;
            this._shape.StartPrice = this.StartPoint.YPrice;
            this._shape.EndPrice = this.EndPoint.YPrice;

            Selected = selected;

            // Forces a redraw with the new corner and price values.
            this._shape.InvalidateVisual();
        }

        #endregion
    }
}
