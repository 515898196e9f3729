namespace JalvaDor.LineStudies.Channels;

using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.PaintObjects;
using JalvaDor.PaintObjects.Channels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// Represents base channel class.
/// </summary>
/// <typeparam name="TShapeObject">The type of the paint object (shape).</typeparam>
/// <typeparam name="TSerializeObject">The type of the serialize object.</typeparam>
public abstract class ChannelBase<TShapeObject, TSerializeObject> : LineStudy, IPosition, IRevertible
    where TShapeObject : MultiPointShape, IChannelShape, new()
    where TSerializeObject : JalvaDor.Serialization.DataObjects.LineStudy, JalvaDor.Serialization.DataObjects.LineStudies.IChannel, JalvaDor.Serialization.DataObjects.IPosition, new()
{
    /// <summary>
    /// The <see cref="BarReference"/> dependency property name.
    /// </summary>
    public const string BarReferenceProperty = "BarReference";

    /// <summary>
    /// The <see cref="ExtendLeft"/> dependency property name.
    /// </summary>
    public const string ExtendLeftProperty = "ExtendLeft";

    /// <summary>
    /// The <see cref="ExtendRight"/> dependency property name.
    /// </summary>
    public const string ExtendRightProperty = "ExtendRight";

    /// <summary>
    /// The <see cref="BandHeight"/> dependency property name.
    /// </summary>
    public const string BandHeightProperty = "BandHeight";

    #region Private members
    /// <summary>
    /// Represents the shape object.
    /// </summary>
    private TShapeObject shape;

    /// <summary>
    /// Holds the value specifying whether to extend shape to the left.
    /// </summary>
    private bool extendLeft;

    /// <summary>
    /// Holds the value specifying whether to extend shape to the right.
    /// </summary>
    private bool extendRight;

    private readonly EnginePosition enginePosition;

    /// <summary>
    /// Holds the band height in pixels.
    /// </summary>
    private double bandHeight;

    /// <summary>
    /// Holds the band price.
    /// </summary>
    private double bandPrice;
    #endregion

    #region Private properties
    /// <summary>
    /// Gets a value indicating whether the band path should be drown.
    /// </summary>
    private bool HasBandLine
    {
        get { return !BandHeight.IsCloseTo(0f); }
    }
    #endregion

    #region Protected properties
    /// <summary>
    /// Gets the shape object.
    /// </summary>
    protected TShapeObject Shape
    {
        get { return shape; }
    }

    /// <summary>
    /// Gets the color that is applied by default.
    /// </summary>
    public override Brush DefaultColor
    {
        get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Traces); }
    }
    #endregion

    #region IPaintObject Members
    /// <summary>
    /// Gets an element of the painting object.
    /// </summary>
    public override UIElement Element
    {
        get { return shape; }
    }
    #endregion

    #region IChannel Members
    /// <summary>
    /// Gets or sets the band height.
    /// </summary>
    /// <value>The band height in pixels.</value>
    public double BandHeight
    {
        get { return bandHeight; }
        set
        {
            bandHeight = value;
            OnPropertyChanged(BandHeightProperty);
        }
    }
    #endregion

    #region IPosition Members
    /// <summary>
    /// Gets the engine position.
    /// </summary>
    public EnginePosition EnginePosition
    {
        get { return enginePosition; }
    }

    /// <summary>
    /// Gets or sets the position of the painting object on the chart.
    /// </summary>
    /// <value>Holds the bar reference.</value>
    public BarReference BarReference
    {
        get { return enginePosition.BarReference; }
        set
        {
            // The engine position is refreshed right after its bar reference changes, before
            // listeners are notified.
            enginePosition.BarReference = value;
            enginePosition.Update();
            OnPropertyChanged(BarReferenceProperty);
        }
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets or sets a value indicating whether to extend the shape to the left.
    /// </summary>
    /// <value>
    /// <c>True</c> if chart should be extended to the left; otherwise, <c>false</c>.
    /// </value>
    public bool ExtendLeft
    {
        get { return extendLeft; }
        set
        {
            extendLeft = value;
            OnPropertyChanged(ExtendLeftProperty);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to extend the shape to the right.
    /// </summary>
    /// <value>
    /// <c>True</c> if chart should be extended to the right; otherwise, <c>false</c>.
    /// </value>
    public bool ExtendRight
    {
        get { return extendRight; }
        set
        {
            extendRight = value;
            OnPropertyChanged(ExtendRightProperty);
        }
    }

    /// <summary>
    /// Gets or sets the band price.
    /// </summary>
    /// <value>The band price.</value>
    public double BandPrice
    {
        get { return bandPrice; }
        set { bandPrice = value; }
    }
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ChannelBase&lt;TShapeObject, TSerializeObject&gt;"/> object.
    /// </summary>
    /// <param name="studyType">Type of the line study.</param>
    /// <param name="key">The unique key that identifies an indicator instance.</param>
    /// <param name="chartPanel">Owner panel.</param>
    public ChannelBase(StudyType studyType, string key, ChartPanel chartPanel)
        : base(key, chartPanel)
    {
        this._studyType = studyType;
        // Both band values start as NaN until the first drawing or a deserialization sets them.
        BandHeight = double.NaN;
        BandPrice = double.NaN;
        // This must run before EnginePosition is constructed, since that object receives this
        // study.
        EnableVirtualPoint(true);
        this.enginePosition = new EnginePosition(this);
    }

    #region IPaintObject methods
    /// <summary>
    /// This method is performing last tuning after start dragging.
    /// </summary>
    public override void EndPaint()
    {
        // This is forced so that a finished drawing with a band gets the default offset even when
        // its endpoints are nearly level.
        if (this.HasBandLine)
        {
            InitializeBandHeight(force: true);
        }

        base.EndPaint();
    }
    #endregion

    #region ILineStudy Members
    /// <summary>
    /// Prepares the context menu build.
    /// </summary>
    public override void CreateContextMenu()
    {
        _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_EDIT,
            new RoutedEventHandler(OnEdit)));
        _menuCollection.Add(new MenuAction(MenuType.Separator));

        _menuCollection.Add(new MenuAction(CopyStudyCommand.Instance, CultureResource.MENU_LINE_STUDY_COPY));
        _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_CUT,
            new RoutedEventHandler(OnCut)));
        _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_DELETE,
            new RoutedEventHandler(OnDelete)));
        _menuCollection.Add(new MenuAction(MenuType.Separator));

        _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_REVERT_ORIENTATION,
            new RoutedEventHandler(OnRevertOrientation)));
        _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_PROJECT_TO_RIGHT,
            new RoutedEventHandler(OnProjectToRight)));
        _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_PROJECT_TO_LEFT,
            new RoutedEventHandler(OnProjectToLeft)));
        // Derived channels add their items here, between the orientation items and Help.
        OnContextMenuBuild(this._menuCollection);

        _menuCollection.Add(new MenuAction(MenuType.Separator));
        _menuCollection.Add(
            new MenuAction(CultureResource.MENU_LINE_STUDY_HELP, new RoutedEventHandler(OnHelp)));
    }
    #endregion

    #region IRevertible - Methods

    /// <summary>
    /// Reverts the form orientation from top to bottom and vice versa.
    /// </summary>
    public void RevertOrientation()
    {
        // Both points are cloned first, so each assignment below reads the old Y values rather
        // than a value already swapped.
        object tempStartPoint = StartPoint.Clone();
        ICloneable<ChartPoint> tempEndPoint = EndPoint.Clone();

        StartPoint.YPixel = (tempEndPoint as ChartPoint).YPixel;
        EndPoint.YPixel = (tempStartPoint as ChartPoint).YPixel;

        // Negating the offset mirrors the band together with the flipped line, which keeps it on
        // the same relative side.
        this.BandHeight = this.BandHeight * -1;

        // The price is recomputed from the mirrored offset, or Update would restore the old band
        // position from the old price.
        UpdateBandPrice();

        Update();
    }
    #endregion

    #region ICloneableObject Members
    /// <summary>
    /// Creates duplicate of the current <see cref="LineStudy"/> object.
    /// </summary>
    public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
    {
        var duplicab = base.Duplicate(panel, source) as ChannelBase<TShapeObject, TSerializeObject>;
        if (duplicab != null)
        {
            duplicab.BandHeight = this.BandHeight;
            duplicab.ExtendLeft = this.ExtendLeft;
            duplicab.ExtendRight = this.ExtendRight;
            // This goes through the property, so the copy's engine position is also updated.
            duplicab.BarReference = this.BarReference;
            // The price is copied after the other settings, so the copy draws its band at the same
            // price.
            duplicab.BandPrice = this.BandPrice;
            duplicab.Repaint();
        }

        return duplicab;
    }

    /// <summary>
    /// Serializes this instance.
    /// </summary>
    /// <param name="serialized">The LineStudy object to serialize.</param>
    /// <returns>Serialized object that holds all clone info.</returns>
    public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
    {
        TSerializeObject clone = serialized as TSerializeObject;

        if (clone == null)
        {
            clone = new TSerializeObject();
        }

        if (clone != null)
        {
            clone.ExtendLeft = this.ExtendLeft;
            clone.ExtendRight = this.ExtendRight;
            clone.BarReference = this.BarReference;
            clone.BandPrice = this.BandPrice;
        }

        // The engine position writes onto the same data object before the base class adds its
        // common fields.
        enginePosition.Serialize(clone);

        return base.Serialize(clone);
    }

    /// <summary>
    /// Deserializes the specified source.
    /// </summary>
    /// <param name="source">The source to deserialize from.</param>
    public override void Deserialize(Serialization.DataObjects.LineStudy source)
    {
        base.Deserialize(source);

        var pt = source as TSerializeObject;
        if (pt != null)
        {
            this.ExtendLeft = pt.ExtendLeft;
            this.ExtendRight = pt.ExtendRight;
            // The BarReference setter updates the engine position before that position's own saved
            // state is applied.
            this.BarReference = pt.BarReference;
            this.BandPrice = pt.BandPrice;

            // This runs last, so the saved engine state wins over the updates triggered by the
            // setters above.
            enginePosition.Deserialize(pt);
        }
    }
    #endregion

    #region IEditable Source
    /// <summary>
    /// Gets current configuration object. 
    /// This object is used to exchange information between inner object model and public.
    /// </summary>
    /// <returns> 
    /// Current implementation of <see cref="JalvaDor.Serialization.DataObjects.LineStudy "/> object. 
    /// </returns>
    public override Serialization.DataObjects.LineStudy ApplyDefault()
    {
        // Only extend flags and the bar reference are taken from the defaults. Band values keep
        // their current state.
        TSerializeObject config = base.ApplyDefault() as TSerializeObject;
        if (config != null)
        {
            this.ExtendLeft = config.ExtendLeft;
            this.ExtendRight = config.ExtendRight;

            // Apply default
            this.BarReference = config.BarReference;
        }

        return config;
    }
    #endregion

    #region ITextPaintObject Members
    /// <summary>
    /// Refreshes the font style.
    /// </summary>
    public override void RefreshFontStyle()
    {
        shape.FontSize = this.Chart.LineStudyFontSize;
        shape.FontFamily = new FontFamily(this.Chart.LineStudyFont);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Updates the layout. Ensures that all shape's points are updated.
    /// </summary>
    public void UpdateLayout()
    {
        this.shape.UpdateLayout();
    }

    /// <summary>
    /// Invokes when context menu is building.
    /// </summary>
    /// <param name="menu">A list with all menu actions.</param>
    protected virtual void OnContextMenuBuild(IList<MenuAction> menu)
    {
    }
    #endregion

    #region Protected Members
    /// <summary>
    /// Creates shape.
    /// </summary>
    protected override void CreatePaint()
    {
        this.shape = new TShapeObject();
        this.ApplySettings(this.shape);
        // The shape has to be on the panel's children before it can be drawn.
        Parent.Children.Add(this.shape);
    }

    /// <summary>
    /// Applies the settings for CPaintObject.
    /// </summary>
    /// <param name="shape">The paint object shape.</param>
    protected override void ApplySettings(System.Windows.Shapes.Shape shape)
    {
        base.ApplySettings(shape);
        this.shape.Fill = new SolidColorBrush(Colors.Transparent);
        // Freezing is attempted on the shared transparent fill so it cannot be changed later.
        InternalUtils.TryFreeze(this.shape.Fill);

        // Required by save and load template.
        RefreshFontStyle();

        // These bind the shape's extend properties to this study's properties of the same name, so
        // the menu toggles redraw the shape.
        AddBindingSameName(this.shape, MultiPointShape.ExtendLeftProperty);
        AddBindingSameName(this.shape, MultiPointShape.ExtendRightProperty);
    }
    #endregion

    #region Private methods
    #region ILineStudy Member
    /// <summary>
    /// Called when left mouse button down and holds.
    /// </summary>
    /// <param name="corner">Specifies the selected corner.</param>
    /// <param name="newPosition">Value, that represent mouse position on the chart panel.</param>
    protected override void OnResize(Corner corner, Point newPosition)
    {
        DrawAction = DrawWorFlow.Resize;

        if (corner == Corner.TopCenter)
        {
            // The band handle sets only the offset, which is the mouse Y minus the channel
            // midpoint Y. The channel endpoints stay where they are.
            DrawAction = DrawWorFlow.ChannelBandResize;
            this.BandHeight = newPosition.GetYPixel() - shape.GetMidPoint().GetYPixel();
        }
        else
        {
            shape.X1 = StartPoint.XPixel;
            shape.Y1 = StartPoint.YPixel;
            shape.X2 = EndPoint.XPixel;
            shape.Y2 = EndPoint.YPixel;
        }

        // The price is updated after the engine position is resized, so it is read from the final
        // geometry.
        enginePosition.Resize();
        this.UpdateBandPrice();
    }

    protected override void OnResizing(Corner corner, Point newPosition)
    {
        // Band-handle drags stop here, so the base resize logic never moves the channel endpoints
        // for this corner.
        if (corner == Corner.TopCenter)
        {
            return;
        }

        base.OnResizing(corner, newPosition);
    }

    /// <summary>
    /// Gets the collection of the selection dots.
    /// </summary>
    /// <returns>The selection dots.</returns>
    internal override IEnumerable<SelectionDotInfo> GetSelectionPointsInfo()
    {
        // The list holds up to four dots: two endpoints, the band handle and the move dot.
        var result = new List<SelectionDotInfo>(4);
        result.Add(new SelectionDotInfo(Corner.TopLeft, new Point(shape.X1, shape.Y1)));

        result.Add(new SelectionDotInfo(Corner.BottomRight, new Point(shape.X2, shape.Y2)));

        if (this.HasBandLine)
        {
            result.Add(new SelectionDotInfo(Corner.TopCenter, GetBandMidPoint()));

            // The move dot is shown only when the band handle is more than 3 px from the channel
            // midpoint, so the two dots do not sit on top of each other.
            if (this.BandHeight < -3d || this.BandHeight > 3d)
            {
                result.Add(new SelectionDotInfo(Corner.MoveAll, shape.GetMidPoint()));
            }
        }
        else
        {
            // With no band, the midpoint dot is always available for moving the whole shape.
            result.Add(new SelectionDotInfo(Corner.MoveAll, shape.GetMidPoint()));
        }

        return result;
    }

    /// <summary>
    /// Moves shape on the chart to the specified destination.
    /// </summary>
    /// <param name="drag">Destination vector.</param>
    internal override void Move(Vector drag)
    {
        DrawAction = DrawWorFlow.Move;
        shape.X1 += drag.X;
        shape.Y1 += drag.Y;
        shape.X2 += drag.X;
        shape.Y2 += drag.Y;
        StartPoint.XPixel = shape.X1;
        StartPoint.YPixel = shape.Y1;
        EndPoint.XPixel = shape.X2;
        EndPoint.YPixel = shape.Y2;
        UpdateBandPrice();
        enginePosition.Move();

        Selected = true;
        Chart.SetLastModificationTime();
    }

    /// <summary>
    /// Called when redrawing.
    /// </summary>
    /// <remarks>
    /// Usually called on resize and initialization operations.
    /// </remarks>
    internal override void Update()
    {
        base.Update();

        // Selected is cleared while the geometry is recomputed and restored in finally, even if a
        // step throws.
        var selectedState = Selected;
        try
        {
            Selected = false;

            // The engine position is updated first, so StartPoint and EndPoint hold current pixels
            // before they are copied into the shape.
            enginePosition.Update();
            shape.X1 = StartPoint.XPixel;
            shape.Y1 = StartPoint.YPixel;
            shape.X2 = EndPoint.XPixel;
            shape.Y2 = EndPoint.YPixel;

            // Only while drawing, so that re-initializing does not overwrite the band height the
            // user dragged, nor the saved one.
            if ((DrawAction == DrawWorFlow.Paint) && this.HasBandLine)
            {
                InitializeBandHeight();
            }

            // During a band resize, and once the drawing is done (zoom, scroll, reload), the price is
            // not recomputed from pixels. UpdateBandHeight then sets the offset from the stored price.
            if (DrawAction != DrawWorFlow.ChannelBandResize && DrawAction != DrawWorFlow.Update)
            {
                UpdateBandPrice();
            }
            UpdateBandHeight();
            shape.InvalidateVisual();
        }
        finally
        {
            Selected = selectedState;
        }
    }
    #endregion

    #region Event Listener
    /// <summary>
    /// Each click flips the flag, so choosing the item again undoes the extension.
    /// </summary>
    private void OnProjectToRight(object sender, EventArgs e)
    {
        ExtendRight = !ExtendRight;
    }

    private void OnProjectToLeft(object sender, EventArgs e)
    {
        ExtendLeft = !ExtendLeft;
    }

    private void OnRevertOrientation(object sender, EventArgs e)
    {
        RevertOrientation();
    }
    #endregion

    /// <summary>
    /// Sets the default band 20% of the paintable height away from the channel. For example, a 300
    /// px panel gives a 60 px band. Unless forced, a channel whose endpoints are less than 5 px
    /// apart vertically keeps its current offset.
    /// </summary>
    private void InitializeBandHeight(bool force = false)
    {
        if (Math.Abs(StartPoint.YPixel - EndPoint.YPixel) < 5 && !force)
        {
            return;
        }

        double height = this.Panel.PaintableHeight * 0.2;
        // Screen Y grows downward, so a start point lower on screen than the end point gives a
        // negative offset, which places the band above the midpoint.
        if ((StartPoint.YPixel - EndPoint.YPixel) > 0)
        {
            height = (-1) * height;
        }

        this.BandHeight = height;

        // The price must follow the new offset, or the next Update would pull the band back to the
        // old price.
        this.UpdateBandPrice();
    }

    private Point GetBandMidPoint()
    {
        Point result = shape.GetMidPoint();
        result.Y = result.GetYPixel() + this.BandHeight;
        return result;
    }

    /// <summary>
    /// Converts the band's pixel offset into a price so the band can keep its price when the scale
    /// changes. The band midpoint is the channel midpoint Y plus BandHeight; for example, a
    /// midpoint at 200 px with BandHeight -40 is read at 160 px. When the offset is close to zero
    /// there is no band, and the stored price is kept.
    /// </summary>
    private void UpdateBandPrice()
    {
        if (this.BandHeight.IsCloseTo(0))
        {
            return;
        }

        Point bandMidPoint = shape.GetMidPoint();
        double yPixel = bandMidPoint.GetYPixel() + this.BandHeight;
        this.BandPrice = this.Panel.GetYValue(yPixel);
    }

    /// <summary>
    /// Converts the stored band price back into a pixel offset from the channel midpoint, so the
    /// band follows its price after zoom or scroll. This is the reverse of UpdateBandPrice. A price
    /// close to zero is treated as unset, and the current offset is kept.
    /// </summary>
    private void UpdateBandHeight()
    {
        if (this.BandPrice.IsCloseTo(0))
        {
            return;
        }

        var point = this.Panel.GetYPixel(this.BandPrice);
        var channelMidPoint = shape.GetMidPoint();
        this.BandHeight = point - channelMidPoint.GetYPixel();
    }
    #endregion
}
