using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.Indicators;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Base for drawing tools anchored to one chart point. T is the shape placed on the panel;
    /// TSerializeObject is the data object used when Serialize receives none of that type.
    /// </summary>
    public abstract class SinglePointBase<T, TSerializeObject> : LineStudy, IPosition, ISinglePoint
        where T : SinglePointShape, new()
        where TSerializeObject : Serialization.DataObjects.SinglePointBase, new()
    {
        #region Construction

        public const string PriceVisibleProperty = "PriceVisible";
        public const string DateVisibleProperty = "DateVisible";
        public const string BarReferenceProperty = "BarReference";

        /// <summary>
        /// Backing fields for the label flags; the shape reads them through bindings set up in
        /// CreatePaint, so changes go through the setters to raise PropertyChanged.
        /// </summary>
        bool _priceVisible;
        bool _dateVisible;
        EnginePosition _enginePosition;

        public SinglePointBase(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            // Created in the constructor so BarReference and the position hooks in Move, OnResize
            // and Update never see a null engine.
            _enginePosition = new EnginePosition(this);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Platform specify default color of this kind of LineStudy
        /// </summary>
        public override System.Windows.Media.Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Lines); }
        }

        #region ShapeElement

        T shapeElement;

        /// <summary>
        /// Specify the core UIElement of this LineStudy
        /// </summary>
        public T ShapeElement
        {
            get { return shapeElement; }
            protected set { shapeElement = value; }
        }
        #endregion

        /// <summary>
        /// Define what drawing element will be added to Panel to show the state of this LineStudy
        /// </summary>
        public override UIElement Element
        {
            get { return ShapeElement; }
        }

        public virtual bool PriceVisible
        {
            get { return _priceVisible; }
            set
            {
                _priceVisible = value;
                OnPropertyChanged(PriceVisibleProperty);
            }
        }

        public virtual bool DateVisible
        {
            get { return _dateVisible; }
            set
            {
                _dateVisible = value;
                OnPropertyChanged(DateVisibleProperty);
            }
        }

        /// <summary>
        /// Meant only for internal use
        /// </summary>
        public EnginePosition EnginePosition
        {
            get { return _enginePosition; }
        }

        /// <summary>
        /// Gets/sets the BarReference object that specifies how this LineStudy will be positioned on chart
        /// </summary>
        public BarReference BarReference
        {
            // The bar reference lives in the engine position rather than here, so Serialize and
            // Deserialize go through the engine as well.
            get { return _enginePosition.BarReference; }
            set
            {
                _enginePosition.BarReference = value;
                // Update runs before the change notification, so listeners read the position
                // already recomputed for the new reference.
                _enginePosition.Update();
                OnPropertyChanged(BarReferenceProperty);
            }
        }

        #endregion

        #region Implementing IPosition

        /// <summary>
        /// Based on LineStudy.Duplicate(), and more we use source object to 
        /// set the same visibility and font style for duplicated LineStudy
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            // Null when the base duplicate is not of this generic type; the caller then gets null
            // rather than a half-copied tool.
            var duplicated = base.Duplicate(panel, source) as SinglePointBase<T, TSerializeObject>;
            if (duplicated == null)
                return null;
            duplicated.PriceVisible = PriceVisible;
            duplicated.DateVisible = DateVisible;

            // ensure the duplicated one keep the same bar reference of source one
            duplicated.BarReference = this.BarReference;
            duplicated.Repaint();
            return duplicated;
        }

        /// <summary>
        /// Meant only for internal use
        ///Lineobjects use this method to paint themselves
        /// </summary>
        /// <param name="currentPoint"></param>
        public override void Painting(Point currentPoint)
        {
            // The mode is set before the null check, so the workflow is marked as painting even
            // when no shape exists yet.
            this.DrawAction = DrawWorFlow.Paint;
            if (ShapeElement == null)
                return;

            this.StartPoint.XPixel = currentPoint.X;
            this.StartPoint.YPixel = currentPoint.Y;

            // Labels stay hidden while the point follows the cursor; EndPaint applies the defaults
            // that can turn them back on.
            ShapeElement.DateVisible = false;
            ShapeElement.PriceVisible = false;
            Update();
            Selected = true;
        }

        /// <summary>
        /// Ends ShowDrawingObject
        /// </summary>
        public override void EndPaint()
        {
            // Defaults are applied before the base ends painting, so the finished tool already
            // holds the configured bar reference and settings.
            ApplyDefault();
            base.EndPaint();
        }

        /// <summary>
        /// Serializes this LineStudy object into IDataObject by using information stored in this LineStudy 
        /// </summary>
        /// <returns></returns>
        public override JalvaDor.Serialization.DataObjects.LineStudy Serialize(JalvaDor.Serialization.DataObjects.LineStudy serialized)
        {
            // A passed object of the wrong type is replaced by a new one, so the base always
            // receives a TSerializeObject.
            var data = serialized as TSerializeObject ?? Activator.CreateInstance<TSerializeObject>();
            var dataPosition = data as Serialization.DataObjects.IPosition;
            if (dataPosition != null)
            {
                dataPosition.BarReference = this.BarReference;
            }
            // The engine writes its state after the bar reference, so whatever the engine stores
            // lands on top of the same data object.
            _enginePosition.Serialize(data);
            return base.Serialize(data);
        }

        /// <summary>
        /// Initializes the object with serialized information
        /// </summary>
        public override void Deserialize(JalvaDor.Serialization.DataObjects.LineStudy source)
        {
            // The base is restored first; the bar reference setter then calls the engine update
            // against the restored state.
            base.Deserialize(source);
            var sourcePosition = source as Serialization.DataObjects.IPosition;

            if (sourcePosition != null)
                this.BarReference = sourcePosition.BarReference;

            _enginePosition.Deserialize(source);
        }

        /// <summary>
        /// Applys default settings to this LineStudy that configured in application now
        /// </summary>
        public override JalvaDor.Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // Takes the bar reference from the stored defaults; a default object without position
            // data leaves the current reference unchanged.
            var baseObj = base.ApplyDefault();
            var defaultPosition = baseObj as Serialization.DataObjects.IPosition;
            if (defaultPosition != null)
            {
                this.BarReference = defaultPosition.BarReference;
            }
            return baseObj;
        }

        public override void RefreshFontStyle()
        {
            if (ShapeElement != null)
            {
                ShapeElement.FontSize = Panel.Chart.LineStudyFontSize;
                ShapeElement.FontFamily = new System.Windows.Media.FontFamily(Panel.Chart.LineStudyFont);
            }
        }
        #endregion

        /// <summary>
        /// Prepare LineStudy for painting
        /// </summary>
        protected override void CreatePaint()
        {
            // Runs once per paint setup: it creates the shape, copies fonts, binds the label
            // flags, applies settings, positions the shape and adds it to the panel.
            TooltipEnabled = false;

            // Create instance if this LineStudy
            ShapeElement = Activator.CreateInstance<T>();

            // Must follow shape creation because RefreshFontStyle writes to ShapeElement.
            RefreshFontStyle();
            // Set Binding Relationship
            AddBindingSameName(ShapeElement, SinglePointShape.PriceVisibleProperty);
            AddBindingSameName(ShapeElement, SinglePointShape.DateVisibleProperty);

            // Set apperance of this LineStudy
            ApplySettings(ShapeElement);

            // Positioning
            ShapeElement.X = this.StartPoint.XPixel;
            ShapeElement.Y = this.StartPoint.YPixel;

            // Add our Element to Panel
            // Panel manage all drawobjects
            Parent.Children.Add(ShapeElement);
        }

        /// <summary>
        /// Shows or hides the selection indicators of this LineStudy.
        /// </summary>
        /// <remarks>
        /// Disabling the Cross Hair when selecting LineStudy by using Single Point Tools
        /// </remarks>
        /// <param name="value"></param>
        protected override void ShowSelection(bool value = false)
        {
            base.ShowSelection(value);
            // While a single point tool is selected the cross hair is turned off so it does not
            // cover the marker; deselecting turns it back on.
            if (value)
                this.Chart.EnabledCrossHair = false;
            else
                this.Chart.EnabledCrossHair = true;
        }

        /// <summary>
        /// Meant only for internal use
        /// </summary>
        /// <param name="corner"></param>
        /// <param name="newPosition"></param>
        protected override void OnResize(Corner corner, Point newPosition)
        {
            // The resize corner and target point are ignored; the shape is only put back on its
            // start point and the engine recomputes.
            UpdatePointPosition();
            this._enginePosition.Resize();
        }

        /// <summary>
        /// Meant only for internal use
        /// </summary>
        /// <param name="drag"></param>
        internal override void Move(Vector drag)
        {
            // Pixel coordinates move first, and the start point is copied from the shape, so the
            // price and date below come from the new position.
            ShapeElement.X += drag.X;
            ShapeElement.Y += drag.Y;
            StartPoint.XPixel = ShapeElement.X;
            StartPoint.YPixel = ShapeElement.Y;

            if (PriceVisible)
            {
                ShapeElement.PriceFormatted = Panel.GetFormattedValue(StartPoint.YPrice);
            }
            if (DateVisible)
            {
                ShapeElement.DateFormatted = Panel.GetFormattedValue(StartPoint.XDateTime);
            }

            // Marks the chart as modified so the moved tool counts as a change.
            this._enginePosition.Move();
            this.Selected = true;
            Chart.SetLastModificationTime();
        }

        /// <summary>
        /// Used when panel size changing
        /// </summary>
        internal override void Update()
        {
            this._enginePosition.Update();
            UpdatePointPosition();
        }

        internal override IEnumerable<SelectionDotInfo> GetSelectionPointsInfo()
        {
            var result = new List<SelectionDotInfo>();

            // A single dot at the anchor point; dragging it goes to OnResize with the TopLeft
            // corner.
            result.Add(new SelectionDotInfo {
                Corner = Corner.TopLeft,
                Clickable = true,
                Position = new Point(ShapeElement.X, ShapeElement.Y),
                ForceCursor = Cursors.SizeWE,
            });

            return result;

        }

        private void UpdatePointPosition()
        {
            ShapeElement.X = StartPoint.XPixel;
            ShapeElement.Y = StartPoint.YPixel;

            if (PriceVisible)
            {
                ShapeElement.PriceFormatted = Panel.GetFormattedValue(StartPoint.YPrice);
            }

            if (DateVisible)
            {
                ShapeElement.DateFormatted = Panel.GetFormattedValue(StartPoint.XDateTime);
            }

            // Setting Selected to itself refreshes the selection visuals at the new position.
            Selected = Selected;
            ShapeElement.InvalidateVisual();
        }
    }
}
