/*
 * A canvas composite that draws a LineVector and a GridVector and keeps the grid beside the line's
 * second end. Price, date and display-format settings are stored here and then pushed to whichever
 * of the two children exist. The constructor adds the line before the grid, because the grid's
 * first position is taken from Line.X2. The x-axis handler is subscribed last, because it reads
 * Grid.
 */
using System;
using JalvaDor.PriceStyles;
using JalvaDor.Framework;
using JalvaDor.Indicators;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor.PaintObjects
{
    /// <summary>
    /// Composite shape which is used to display different themes like Fibonacci, Pitchfork etc.
    /// </summary>
    public class VectorShape : ExtendableCanvas
    {
        #region Public Properties

    
        /// <summary>
        /// Plain auto-property, so assigning a new grid later does not copy the current format
        /// values or the overlay top offset onto it.
        /// </summary>
        public GridVector Grid
        {
            get;
            set;
        }

        /// <summary>
        /// The XAxisChanged subscription is made only on the instance the constructor creates.
        /// </summary>
        public LineVector Line
        {
            get { return _line; }
            set { _line = value; }
        }

        /// <summary>
        /// The shape's layer on its panel.
        /// </summary>
        public int ZIndex
        {
            // No backing field; reads and writes the attached Panel.ZIndex of this shape.
            get { return Panel.GetZIndex(this); }
            set { Panel.SetZIndex(this, value); }
        }

        public double PanelHeight
        {
            get
            {
                // Resolved on every read from the nearest ChartPanel ancestor; returns 0 while the
                // shape is not inside one.
                ChartPanel panel = this.GetAncestor<ChartPanel>();
                if (panel != null)
                {
                    return panel.GetValidHeight();
                }
                return 0;
            }
        }

        public double PanelWidth
        {
            get
            {
                ChartPanel panel = this.GetAncestor<ChartPanel>();
                if (panel != null)
                {
                    return panel.GetValidWidth();
                }
                return 0;
            }
        }

        /// <summary>
        /// Assigns <see cref="SeriesDisplayFormatType"/> to the instance
        /// </summary>
        public SeriesDisplayFormatType DisplayFormatType
        {
            get
            {
                return _displayFormatType;
            }
            set
            {
                // The value is stored before forwarding, and null children are skipped, so only
                // the children present at this moment receive it.
                _displayFormatType = value;
                if (Line != null)
                {
                    Line.DisplayFormatType = value;
                }
                if (Grid != null)
                {
                    Grid.DisplayFormatType = value;
                }
            }
        }
        /// <summary>
        /// Assigns PriceFormat
        /// </summary>

        public string FormatPrice
        {
            get
            {
                return _formatPrice;
            }
            set
            {
                _formatPrice = value;
                if (Line != null)
                {
                    Line.FormatPrice = value;
                }
                if (Grid != null)
                {
                    Grid.FormatPrice = value;
                }
            }
        }

        private string _formatDate;
        /// <summary>
        /// Assigns DateFormat
        /// </summary>
        public string FormatDate
        {
            get
            {
                return _formatDate;
            }
            set
            {
                // Forwarding order does not matter here; each child gets the same value
                // independently.
                _formatDate = value;
                if (Grid != null)
                {
                    Grid.FormatDate = value;
                }
                if (Line != null)
                {
                    Line.FormatDate = value;
                }
            }
        }

        private double _overlayLabelHeight;
        public double OverlayLabelHeight
        {
            get
            {
                return _overlayLabelHeight;
            }
            set
            {
                _overlayLabelHeight = value;
                GridVector grid = this.Grid;
                if (grid != null)
                {
                    // Replaces the constructor's top offset of 15 with the label height.
                    Canvas.SetTop(grid, _overlayLabelHeight);
                }
            }
        }

        #endregion Public Properties

        #region Private Variables

        private LineVector _line;
        private SeriesDisplayFormatType _displayFormatType;
        private string _formatPrice;

        #endregion Private Variables


        #region Constructor

        public VectorShape(bool showMaxMin=true)
        {
            // Starts as empty strings so the getters do not return null before anything is
            // assigned.
            _formatPrice = string.Empty;
            _formatDate = string.Empty;
            IndicatorUtils.MapToVerticalTimeFrame(this);
            Line = new LineVector();
            Line.SnapsToDevicePixels = true;
            Line.X1 = 0;
            Line.Y1 = 0;
            Line.X2 = 100;
            Line.Y2 = 100;
            Line.Stroke = Helper.GetBrushFromColor("Orange");
            Line.StrokeThickness = 1;
            Line.Fill = Helper.GetBrushFromColor("Orange");
            Canvas.SetTop(Line, 0);
            Canvas.SetLeft(Line, 0);
            // Line at layer 10 and grid at 20, so the grid draws over the line where they overlap.
            Panel.SetZIndex(Line, 10);
            Children.Add(Line);
            Grid = new GridVector(showMaxMin);
            Grid.SnapsToDevicePixels = true;
            Canvas.SetTop(Grid, 15);
            // With X2 = 100 this puts the grid's left edge at 105, just right of the line end.
            Canvas.SetLeft(Grid, Line.X2 + 5);
            Panel.SetZIndex(Grid, 20);
            this.Children.Add(Grid); //Add to the children.
            Line.XAxisChanged += new EventHandler<EventArgs>(LineXAxisChanged); //Subscribe to line's x axis changed event.
        }

        #endregion Constructor

        #region Event Handlers

        void LineXAxisChanged(object sender, EventArgs e)
        {
            // Places the grid on the side of X2 away from the line. For a leftward line (X1 > X2)
            // it goes right of X2 unless it would pass the panel width. For example, X2 = 300,
            // width 120, panel 400 gives 420 > 400, so left = 178.
            if (Line.X1 > Line.X2)
            {
                if ((Line.X2 + Grid.ActualWidth) > this.PanelWidth)
                {
                    Canvas.SetLeft(Grid, Line.X2 - Grid.ActualWidth - 2);//Bring on screen.
                }
                else
                {
                    Canvas.SetLeft(Grid, Line.X2 + 2);
                }
            }
            else if (Line.X2 < Grid.ActualWidth)
            {
                // Rightward line ending near the left edge: X2 = 50 with width 80 would give a
                // negative left, so the grid is put at 52 instead.
                Canvas.SetLeft(Grid, Line.X2 + 2);
            }
            else
            {
                // Rightward line with room on the left: X2 = 300 and width 80 gives left = 218, so
                // the grid sits just before the line end.
                Canvas.SetLeft(Grid, Line.X2 - Grid.ActualWidth - 2);
            }
        }

        #endregion Event Handlers
    }
}
