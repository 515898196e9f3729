/*
 * Draws a crosshair over a chart panel's root canvas: a horizontal and a vertical line, each with
 * a text label, all at the crosshair z-index and ignoring hit tests. The constructor builds the
 * four elements, applies a default stroke, thickness and visibility, and subscribes to the
 * canvas's SizeChanged so the lines keep spanning its width and height. Callers move the crosshair
 * with SetPoint, which writes pixel coordinates into the lazily created Position and pulls X back
 * to the last visible record. They then call ArrangeVertical and ArrangeHorizontal, which shift
 * the lines through their translate transforms and fill and place the labels. Dispose unsubscribes
 * and drops every reference.
 */
using JalvaDor;
using JalvaDor.PaintObjects;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace JalvaDor.LineStudies
{
    public class CrossHair : IDisposableComponent
    {
        private Line _lineHorizontal;
        /// <summary>
        /// The line's RenderTransform; moving the crosshair changes only its Y, while the line's
        /// own geometry stays at Y = 0.
        /// </summary>
        private TranslateTransform _translateHorizontal;
        private TextBlock _textHorizontal;
        private ChartPoint _position;
        private bool _disposed;
        private ChartPanel _chartPanel;
        private Line _lineVertical;
        private TranslateTransform _translateVertical;
        private TextBlock _textVertical;
        /// <summary>
        /// These flags record whether each half is enabled; the Visibility setter only touches
        /// enabled halves.
        /// </summary>
        private bool _horizontalVisible;
        private bool _verticalVisible;
        /// <summary>
        /// Read once from the chart's CrossHairsTextTimeFormat when the vertical label is created.
        /// </summary>
        private string _displayFormat;

        private StockChartX Chart
        {
            get { return _chartPanel.Chart; }
        }

        public ExtendableCanvas Parent
        {
            get { return _chartPanel._rootCanvas; }
        }

        public ChartPoint Position
        {
            get
            {
                // Created on first access and bound to the owning panel.
                if (_position == null)
                    _position = new ChartPoint(_chartPanel);

                return _position;
            }
        }

        public Brush Stroke
        {
            get { return _lineHorizontal.Stroke; }
            set
            {
                // The same brush is shared by all four elements. The labels take the panel
                // background, copied at the moment Stroke is set, so the text covers the line
                // behind it.
                InternalUtils.TryFreeze(value);

                _lineHorizontal.Stroke = value;
                _lineVertical.Stroke = value;
                _textHorizontal.Foreground = _textVertical.Foreground = value;
                _textHorizontal.Background = _chartPanel.Background;
                _textVertical.Background = _chartPanel.Background;
            }
        }

        public double StrokeThickness
        {
            get { return _lineHorizontal.StrokeThickness; }
            set
            {
                _lineHorizontal.StrokeThickness = value;
                _lineVertical.StrokeThickness = value;
            }
        }

        public bool IsVisible
        {
            // True if either line is shown, while the Visibility getter reports only the
            // horizontal line.
            get { return _lineHorizontal.Visibility == Visibility.Visible || _lineVertical.Visibility == Visibility.Visible; }
        }

        public Visibility Visibility
        {
            get { return _lineHorizontal.Visibility; }
            set
            {
                // A disabled half stays hidden: with HorizontalVisible false, setting Visible
                // shows only the vertical line and label.
                if (_horizontalVisible)
                {
                    _lineHorizontal.Visibility = value;
                    _textHorizontal.Visibility = value;
                }

                if (_verticalVisible)
                {
                    _lineVertical.Visibility = value;
                    _textVertical.Visibility = value;
                }
            }
        }

        public bool HorizontalVisible
        {
            get { return _horizontalVisible; }
            set
            {
                _horizontalVisible = value;
                // Hidden rather than Collapsed, so the label still takes part in layout and keeps
                // a measured size.
                _lineHorizontal.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                _textHorizontal.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool IsAnyEnabled
        {
            get { return HorizontalVisible || VerticalVisible; }
        }

        public bool VerticalVisible
        {
            get { return _verticalVisible; }
            set
            {
                _verticalVisible = value;
                _lineVertical.Visibility = value ? Visibility.Visible : Visibility.Hidden;
                _textVertical.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool Disposed
        {
            get { return _disposed; }
        }

        public CrossHair(ChartPanel panel)
        {
            // The panel must be set first because Parent and Chart read through it, and all four
            // elements must exist before AttachCommonSettings, whose Stroke setter writes to each
            // of them.
            SetChartPanel(panel);
            CreateLineHorizontal();
            CreateTextHorizontal();
            CreateLineVertical();
            CreateTextVertical();

            AttachCommonSettings();
        }

        public void SetPoint(Point point)
        {
            Position.XPixel = point.X;
            Position.YPixel = point.Y;

            ForceXVisiblePoint();
        }

        public void ForceXVisiblePoint()
        {
            int index;
            DateTime dateTime;
            double value;

            // GetDateTimeValidByIndex takes the index by ref and may adjust it, and the pixel is
            // computed for the resulting index. If the cursor lies right of that bar, X is pulled
            // back to it with its date. For example, with the cursor at 800 and the bar at 760, X
            // becomes 760.
            index = Chart.LastVisibleRecord - 1;
            dateTime = Chart.GetDateTimeValidByIndex(ref index);
            value = _chartPanel.GetXPixelExact(index, true);

            if (Position.XPixel > value)
            {
                Position.ForceUpdateXAxis(value, dateTime);
            }
        }

        public void ArrangeVertical(string crossHairPositionDateTimeFormatted = null)
        {
            double viewPortStart, textWidth;
            // The chart's origin in canvas coordinates; the label sits 50 pixels below its top.
            Point containerPosition = Chart.TranslatePoint(new Point(0, 0), Parent);

            Canvas.SetTop(_textVertical, containerPosition.Y + 50);

            viewPortStart = Position.XPixel;

            // Text supplied by the caller wins over the position's own date formatted with
            // _displayFormat.
            _textVertical.Text = crossHairPositionDateTimeFormatted ?? Position.XDateTime.ToString(_displayFormat);

            textWidth = _textVertical.ActualWidth + _textVertical.Margin.Left + _textVertical.Margin.Right;

            // ActualWidth is 0 before the label's first layout pass, so the width is then measured
            // with FormattedText in the label's font.
            if (_textVertical.ActualWidth == 0)
            {
                textWidth = GetWidthOf(_textVertical) + _textVertical.Margin.Left + _textVertical.Margin.Right;
            }

            // The label flips to the left of the line near the right edge. With X = 500, a width
            // of 80 and a canvas 560 wide, 582 is not below 560, so Left becomes 500 - 80 - 2 =
            // 418.
            if (viewPortStart + textWidth + 2 < Parent.ActualWidth)
            {
                Canvas.SetLeft(_textVertical, viewPortStart + 2);
            }
            else
            {
                Canvas.SetLeft(_textVertical, viewPortStart - textWidth - 2);
            }

            _translateVertical.X = viewPortStart;
        }

        public void ArrangeHorizontal()
        {
            double textHeight;

            // ActualHeight here comes from the last layout pass, not from the text just assigned.
            _textHorizontal.Text = _chartPanel.GetFormattedValue(Position.YPrice);
            textHeight = _textHorizontal.ActualHeight + _textHorizontal.Margin.Top + _textHorizontal.Margin.Bottom;

            // The left offset reuses the vertical label's right margin, keeping this label near
            // the canvas's left edge.
            Canvas.SetLeft(_textHorizontal, _textVertical.Margin.Right);

            // With a height of 20, a canvas 400 high and YPixel 390, 390 is not below 380, so Top
            // becomes 390 - 20 - 2 = 368, above the line.
            if (Position.YPixel < Parent.ActualHeight - textHeight)
            {
                Canvas.SetTop(_textHorizontal, Position.YPixel);
            }
            else
            {
                Canvas.SetTop(_textHorizontal, Position.YPixel - textHeight - 2);
            }

            _translateHorizontal.Y = Position.YPixel;
        }

        public void Dispose()
        {
            // Repeated calls do nothing.
            if (_disposed)
                return;

            // Parent reads through _chartPanel, so the panel is checked first.
            if (_chartPanel != null && Parent != null)
                Parent.SizeChanged -= OnParentSizeChanged;

            _lineHorizontal = null;
            _lineVertical = null;
            _translateVertical = null;
            _translateHorizontal = null;
            _textHorizontal = null;
            _textVertical = null;
            _chartPanel = null;
            _position = null;

            _disposed = true;
        }

        public void Hide()
        {
            // Clearing both flags afterwards hides all four elements; showing them again requires
            // setting HorizontalVisible or VerticalVisible back to true.
            Visibility = Visibility.Hidden;
            VerticalVisible = false;
            HorizontalVisible = false;
        }

        internal void RefreshFontStyle()
        {
            // Reapplies the chart's axis font to both labels, for use after that font changes.
            SetFontSytle(_textVertical);
            SetFontSytle(_textHorizontal);
        }

        private double GetWidthOf(TextBlock textBlock)
        {
            // The brush is only a required argument; the measured width does not depend on it.
            var formattedText = new FormattedText(textBlock.Text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                textBlock.FontSize,
                Brushes.Black);
            return formattedText != null ? formattedText.Width : 0;
        }

        private void SetChartPanel(ChartPanel chartPanel)
        {
            _chartPanel = chartPanel;
        }

        private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Called while the canvas is attached; the null checks cover calls after the line
            // references have been cleared.
            if (Parent != null)
            {
                if (_lineHorizontal != null && _lineVertical != null)
                {
                    _lineHorizontal.X2 = Parent.ActualWidth;
                    _lineVertical.Y2 = Parent.ActualHeight;
                }
            }
        }

        private void AttachCommonSettings()
        {
            // Defaults applied once all elements exist; the two flag setters below are what make
            // the lines and labels visible.
            Stroke = Brushes.DarkGray;
            StrokeThickness = 1;
            Visibility = Visibility.Visible;
            HorizontalVisible = true;
            VerticalVisible = true;

            // Subscribed last, once the lines it resizes exist.
            Parent.SizeChanged += OnParentSizeChanged;
        }

        private void CreateLineHorizontal()
        {
            _lineHorizontal = new Line();
            _lineHorizontal.IsHitTestVisible = false;
            // The line runs from 0 to the canvas width at Y = 0. Before layout that width may be 0
            // until OnParentSizeChanged stretches it.
            _lineHorizontal.Y1 = _lineHorizontal.Y2 = 0;
            _lineHorizontal.X2 = Parent.ActualWidth;
            _lineHorizontal.RenderTransform = _translateHorizontal = new TranslateTransform();
            _lineHorizontal.GeometryTransform.Freeze();
            Parent.Children.Add(_lineHorizontal);
            Panel.SetZIndex(_lineHorizontal, ZIndexConstants.CrossHairs);
        }

        private void CreateTextHorizontal()
        {
            _textHorizontal = new TextBlock();
            SetFontSytle(_textHorizontal);
            _textHorizontal.IsHitTestVisible = false;
            // Labels start hidden; the HorizontalVisible and VerticalVisible setters show them.
            _textHorizontal.Visibility = Visibility.Hidden;
            _textHorizontal.Margin = new Thickness(2, 1, 2, 1);
            Parent.Children.Add(_textHorizontal);
            Panel.SetZIndex(_textHorizontal, ZIndexConstants.CrossHairs);
        }

        private void CreateLineVertical()
        {
            _lineVertical = new Line();
            _lineVertical.IsHitTestVisible = false;
            // The vertical line runs from Y = 0 to the canvas height at X = 0 and is moved only by
            // _translateVertical.
            _lineVertical.X1 = _lineVertical.X2 = 0;
            _lineVertical.Y2 = Parent.ActualHeight;
            _lineVertical.GeometryTransform.Freeze();
            _lineVertical.RenderTransform = _translateVertical = new TranslateTransform();
            Parent.Children.Add(_lineVertical);
            Panel.SetZIndex(_lineVertical, ZIndexConstants.CrossHairs);
        }

        private void CreateTextVertical()
        {
            _textVertical = new TextBlock();
            SetFontSytle(_textVertical);
            _textVertical.IsHitTestVisible = false;
            _textVertical.Visibility = Visibility.Hidden;
            _textVertical.Margin = new Thickness(3, 2, 3, 3);
            Parent.Children.Add(_textVertical);
            Panel.SetZIndex(_textVertical, ZIndexConstants.CrossHairs);
            _displayFormat = Chart.CrossHairsTextTimeFormat;
        }

        private void SetFontSytle(TextBlock textBlock)
        {
            // Only the font family and size are copied from the chart's axis settings; weight and
            // style keep their defaults.
            textBlock.FontFamily = Chart.AxisFontFamily;
            textBlock.FontSize = Chart.AxisFontSize;
        }
    }
}
