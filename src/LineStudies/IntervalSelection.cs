/*
 * Lets the user drag out an interval on a chart and reports its start and end dates to a callback.
 * Setting Active to true makes this the chart's pending line study and starts a manual crosshair;
 * setting it to false removes the drawn shape and stops the crosshair. During a drag, StartPaint
 * anchors the start point, Painting moves the end point, and Update copies both points into a
 * vector shape line. EndPaint clamps the dates against the current server time before invoking
 * ExecuteOnAfterSelection. The vector shape is created lazily in CreatePaint and must exist before
 * Update runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Linq;

using AE.BroadcastNext.Core;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.PaintObjects;

namespace JalvaDor.LineStudies
{
    public partial class IntervalSelection : LineStudy
    {
        private const string UriVariometerCursor = "pack://application:,,,/JalvaDor.StockChartX;component/Themes/Cursor/Variometer.cur";
        private readonly string name;
        private Cursor cursor;
        private VectorShape vectorShape;
        private bool active;
        private bool autoHide;
        private int lastOverlayLabelsCount;
        private ExecuteOnAfterSelectionHandler executeOnAfterSelection;

        /// <summary>
        /// Loads the cursor from the pack resource on first use. If that fails, it caches the base
        /// cursor instead, so a non-null fallback stops the resource from being tried again.
        /// </summary>
        public override Cursor Cursor
         {
             get
             {
                if (cursor == null)
                {
                    Uri uri = new Uri(UriVariometerCursor);
                    var info = System.Windows.Application.GetResourceStream(uri);
                    if (info != null && info.Stream != null)
                        cursor = new Cursor(info.Stream);
                }

                if (cursor == null)
                    cursor = base.Cursor;

                return cursor;
             }
         }
		
        /// <summary>
        /// The setter always raises PropertyChanged, even when ActiveChanged ignores the value
        /// because it is unchanged.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.ActiveChanged(value);
                OnPropertyChanged("Active");
            }
        }

        public override Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Traces); }
        }

        public Brush VariometerLine
        {
            get
            {
                return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.VariometerLine);
            }
        }
        
        public override UIElement Element
        {
            get { return vectorShape == null ? null : vectorShape.Line; }
        }

        public override string Name
        {
            get { return name; }
        }

        public bool AutoHide
        {
            get { return autoHide; }
            set { autoHide = value; }
        }

        public delegate void ExecuteOnAfterSelectionHandler(DateTime first, DateTime last);

        public ExecuteOnAfterSelectionHandler ExecuteOnAfterSelection
        {
            get { return this.executeOnAfterSelection; }
            set { this.executeOnAfterSelection = value; }
        }

        /// <summary>
        /// With AutoHide set to true, one finished drag deactivates the selection.
        /// </summary>
        public IntervalSelection(StockChartX chart, string name)
        {
            this.name = name;
            this._studyType = StudyType.IntervalSelection;
            this._chartX = chart;
            this.CountByType = -1;
            this.TooltipEnabled = false;
            this.AutoHide = true;
        }

        public override void CreateContextMenu()
        {
            // Deleting only deactivates the study, and ActiveChanged then removes the shape from
            // the panel.
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_DELETE, (sender1,  e1) =>
            {
                this.Active = false;
            }));
        }

        /// <summary>
        /// Both points start at the press location, which gives a zero-length line. CreatePaint
        /// must run before Update because Update dereferences vectorShape.
        /// </summary>
        public override void StartPaint(Point startPoint = new Point())
        {
            this.ClearPoints();

            this.DrawAction = DrawWorFlow.Paint;
            Mouse.SetCursor(this.Cursor);

            this.StartLocation = startPoint;
            this.StartPoint.XPixel = this.StartLocation.X;
            this.StartPoint.YPixel = this.StartLocation.Y;

            this.EndPoint.XPixel = this.StartLocation.X;
            this.EndPoint.YPixel = this.StartLocation.Y;

            this.CreatePaint();
            this.Update();
        }

        public override void Painting(Point currentPoint)
        {
            Mouse.SetCursor(this.Cursor);
            this.DrawAction = DrawWorFlow.Paint;

            // The start point is restored from StartLocation on every move, so the anchor stays
            // fixed while only the end follows the mouse.
            this.StartPoint.XPixel = this.StartLocation.X;
            this.StartPoint.YPixel = this.StartLocation.Y;

            this.EndPoint.XPixel = currentPoint.X;
            this.EndPoint.YPixel = currentPoint.Y;

            Update();
        }

        public override void EndPaint()
        {
            // Pushes the final end point to the line before AutoHide deactivates the study.
            this.Update();

            if(this.AutoHide)
                this.Active = false;

            if(this.ExecuteOnAfterSelection != null)
            {
                var first = this.StartPoint.XDateTime;
                var last = this.EndPoint.XDateTime;
                // If no server time is cached yet (MinValue), the local clock is used instead.
                var now = ServerCache.Instance.ServerTime != DateTime.MinValue ? ServerCache.Instance.ServerTime : DateTime.Now;

                // When both ends are later than now, the range collapses to now. When only the end
                // is in the future, the start sits on the last valid bar, and the next bar's
                // timestamp is after now, the end is pulled back to the start, leaving a one-bar
                // range.
                if (first > now && last > now)
                    first = last = now;
                else if (last > now && first == this._chartX.LastValidTimeStamp)
                {
                    int endIndex = this._chartX.LastValidIndex;
                    // The next-bar lookup is only tried when a bar exists past the last valid
                    // index within the chart's end index.
                    if (endIndex < this._chartX.EndIndex)
                    {
                        var nextDate = this._chartX.GetTimeStampByIndex(endIndex + 1, false);
                        if (nextDate.HasValue && nextDate.Value > now)
                            last = first;
                    }
                }

                this.ExecuteOnAfterSelection(first, last);
            }
        }

        /// <summary>
        /// This does nothing until CreatePaint has built the shape.
        /// </summary>
        public override void UpdateDefaultColor()
        {
            if (vectorShape == null)
                return;

            vectorShape.Line.Stroke = VariometerLine;
        }

        public override void ShowDialog(bool doubleClick = true)
        {
           
        }

        public void Hide()
        {
            if (this.Active)
                this.Active = false;
        }

        /// <summary>
        /// Forcing Active to false first makes a study that is already active run its deactivate
        /// path and then its activate path, so each call resets the selection.
        /// </summary>
        public void Start()
        {
            if (this.Active)
                this.Active = false;

            this.Active = true;

        }

        /// <summary>
        /// Cancelling a drag also ends selection mode, restoring the arrow cursor and removing the
        /// shape.
        /// </summary>
        protected override void OnCancelled()
        {
            base.OnCancelled();
            this.Active = false;
        }

        /// <summary>
        /// The shape is built once and reused across activations. It is added to Parent only if it
        /// is not already a child, so repeated calls don't create duplicates, and the panel's
        /// display and number/date formats are copied only at the moment it is added.
        /// </summary>
        protected override void CreatePaint()
        {
            if (vectorShape == null)
            {
                vectorShape = new VectorShape(true);
                vectorShape.Line.DataContext = this;

                vectorShape.Line.StrokeThickness = 1;
                vectorShape.Line.Stroke = VariometerLine;
                vectorShape.Line.FillChild = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1683c8"));
                // The fill brush is drawn at 10% opacity, so the chart stays visible under the
                // selected area.
                vectorShape.Line.OpacityChild = 0.1;
                // Only the line and its fill are shown; the shape's grid is hidden.
                vectorShape.Grid.Visibility = Visibility.Hidden;

                vectorShape.ZIndex = ZIndexConstants.LineStudies1;
            }

            if (Parent != null)
            {
                if (vectorShape != null)
                {
                    if (!Parent.Children.Contains(vectorShape))
                    {
                        vectorShape.DisplayFormatType = Panel.DisplayFormatType;
                        vectorShape.FormatPrice = this.Chart.DefaultNumericFormat;
                        vectorShape.FormatDate = this.Chart.DefaultDateTimeFormat;
                        Parent.Children.Add(vectorShape);
                    }
                } 
            }           
        }
        protected override void ShowSelection(bool value = false)
        {

        }
        /// <summary>
        /// The selection offers no dragging or corner resizing once drawn.
        /// </summary>
        internal override void Move(Vector drag)
        {
           
        }

        internal override void Resize(Corner corner, Point newPosition)
        {
           
        }

        /// <summary>
        /// Detaches the shape but keeps the instance, so CreatePaint can add it back on the next
        /// drag.
        /// </summary>
        internal override void RemoveLineStudy()
        {
             if (Parent != null)
             {
                 if (vectorShape != null)
                 {
                     if (Parent.Children.Contains(vectorShape))
                         Parent.Children.Remove(vectorShape);
                 }                  
             }

             base.RemoveLineStudy();
        }

        /// <summary>
        /// Removes the shape from its current parent before switching panels; CreatePaint adds it
        /// to the new parent later.
        /// </summary>
        internal override void SetChartPanel(ChartPanel chartPanel)
        {
            if (Panel != null)
            {
                if (vectorShape != null)
                {
                    if (Parent.Children.Contains(vectorShape))
                        Parent.Children.Remove(vectorShape);
                }
            }
            
            base.SetChartPanel(chartPanel);
        }

        /// <summary>
        /// Prices and dates are stored next to the pixel coordinates so the shape can show them as
        /// labels.
        /// </summary>
        internal override void Update()
        {
            SetOverlayLabels();
            vectorShape.Line.X1 = this.StartPoint.XPixel;
            vectorShape.Line.Y1 = this.StartPoint.YPixel;
            vectorShape.Line.X2 = this.EndPoint.XPixel;
            vectorShape.Line.Y2 = this.EndPoint.YPixel;
            vectorShape.Line.StartPrice = this.StartPoint.YPrice;
            vectorShape.Line.EndPrice = this.EndPoint.YPrice;
            vectorShape.Line.StartDate = this.StartPoint.XDateTime;
            vectorShape.Line.EndDate = this.EndPoint.XDateTime;

            // When the values table is visible, the row at the end date is highlighted as the
            // pointer moves.
            if (this.Chart.ShowTableValues)            
                this.Chart.HighLightRowTableValues(this.EndPoint.XDateTime);
        }

        /// <summary>
        /// The overlay label height is only re-read when the label count changes. For example,
        /// going from 2 labels to 0 sets the height to 0; staying at 2 skips the read.
        /// </summary>
        private void SetOverlayLabels()
        {
            var overlayLabelsCount = Panel.OverlayLabels.Children.Count;

            if (overlayLabelsCount == lastOverlayLabelsCount)
                return;

            if (overlayLabelsCount > 0)
                vectorShape.OverlayLabelHeight = Panel.OverlayLabels.ActualHeight;
            else
                vectorShape.OverlayLabelHeight = 0;

            lastOverlayLabelsCount = overlayLabelsCount;
        }

        /// <summary>
        /// Repeated values return early, so the registration, cursor, and crosshair side effects
        /// run only on a real change.
        /// </summary>
        private void ActiveChanged(bool isActive)
        {
            if (this.active == isActive)
                return;

            this.active = isActive;

            if (this.active)
            {
                this.Chart.LineStudyToAdd = this;
                Mouse.SetCursor(this.Cursor);
                this.Chart.StartManualCrossHair();
            }
            else
            {
                this.Chart.LineStudyToAdd = null;
                Mouse.SetCursor(Cursors.Arrow);
                // Removes the drawn shape, which makes a deactivated selection disappear from the
                // panel.
                this.RemoveLineStudy();
                this.Chart.StopManualCrossHair();
            }
        }

        /// <summary>
        /// Zeroes the stored points and any existing line, so a previous selection does not flash
        /// before StartPaint sets the new anchor.
        /// </summary>
        private void ClearPoints()
        {
            this.StartPoint.XPixel = this.StartPoint.YPixel = this.EndPoint.XPixel = this.EndPoint.YPixel = 0;

            if (vectorShape != null)
            {
                vectorShape.Line.X1 = vectorShape.Line.X2 = vectorShape.Line.Y1 = vectorShape.Line.Y2 = 0;
            }
        }
    }
}
