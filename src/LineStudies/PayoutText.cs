/*
 * Shows a single text label as a chart line study: a WPF TextBlock on the host canvas, pinned near
 * the bottom of the paintable area and placed horizontally at the right edge of the rectangle it
 * is drawn with. SetArgs supplies the text and an integer date. The first DrawLineStudy call
 * builds the TextBlock with one-way bindings to this object's Text, font, brush, opacity and
 * canvas-position properties. Later draws make it visible and call ArrangeText, which sets
 * CanvasLeft and CanvasTop so the bindings move the block. Stroke and StrokeThickness from the
 * base study map onto Foreground and FontSize, and the edit dialog works through the property
 * objects yielded by BaseProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor.ChartElementProperties;
using JalvaDor.PaintObjects;
using JalvaDor.PaintObjects.Types;

namespace JalvaDor.LineStudies
{
    public class PayoutText : LineStudy, IMouseAble, IContextAbleLineStudy
    {
        TextBlock _textElement;
        string _text;
        /// <summary>
        /// Integer parsed from the second SetArgs argument, or 0 when that argument does not parse;
        /// setting it raises no change notification.
        /// </summary>
        int _date;
        string _fontName;
        ContextLine _contextMenu;
        Typeface _typeface;
        /// <summary>
        /// Rectangle from the most recent positioning draw; ArrangeText measures from its Right
        /// edge, also when a Text change triggers the rearrangement.
        /// </summary>
        RectEx _rect;

        public static readonly PropertyChangedEventArgs TextChangedEventArgs = new PropertyChangedEventArgs("Text");
        public static readonly PropertyChangedEventArgs FontFamilyChangedEventArgs = new PropertyChangedEventArgs("FontFamily");
        FontFamily _fontFamily = new FontFamily("Tahoma");
        public static readonly PropertyChangedEventArgs FontSizeChangedEventArgs = new PropertyChangedEventArgs("FontSize");
        double _fontSize = 12D;
        public static readonly PropertyChangedEventArgs ForegroundChangedEventArgs = new PropertyChangedEventArgs("Foreground");
        Brush _foreground;
        TextAlignment _alignment;
        Point _offset;

        public event MouseButtonEventHandler MouseDown = delegate { };
        public event MouseEventHandler MouseEnter = delegate { };
        public event MouseEventHandler MouseLeave = delegate { };
        public event MouseEventHandler MouseMove = delegate { };
        public event MouseButtonEventHandler MouseUp = delegate { };

        /// <summary>
        /// Rebuilt on every enumeration of BaseProperties, seeded with the current Text, and its
        /// setter callback writes dialog edits back into Text.
        /// </summary>
        internal ChartElementTextProperty _chettext;

        public UIElement Element { get { return _textElement; } }
        /// <summary>
        /// A horizontal segment along the top edge of the text, spanning its rendered width.
        /// </summary>
        public Segment Segment { get { return new Segment(offSetCanvasLeft, offSetCanvasTop, offSetCanvasLeft + _textElement.ActualWidth, offSetCanvasTop); } }
        public Canvas Parent { get { return HostCanvas; } }
        public bool IsSelected { get { return Selected; } }
        public int ZIndex { get { return (int)ChartElementZIndex.LineStudyText; } }
        public StockChartX Chart { get { return ParentChart; } }
        public LineStudy LineStudy { get { return this; } }
        public ContextLine ContextLine { get { return _contextMenu; } }
        /// <summary>
        /// The text property comes first, followed by color, size and opacity entries labelled
        /// TextColor and TextSize; SetArgs relies on the text entry being first.
        /// </summary>
        protected override IEnumerable<IChartElementProperty> BaseProperties
        {
            get
            {
                GetChartElementTextProperty();
                yield return _chettext;
                GetChartElementColorProperty("TextColor");
                yield return _colorProperty;
                GetChartElementStrokeThicknessProperty("TextSize");
                yield return _strokeThicknessProperty;
                GetChartElementOpacityProperty();
                yield return _opacityProperty;
            }
        }
        protected void GetChartElementTextProperty()
        {
            _chettext = new ChartElementTextProperty("Text");
            _chettext.ValuePresenter.Value = Text;
            // Edits flow back through the Text setter, so the label is rearranged and notified
            // like any other text change.
            _chettext.SetChartElementPropertyValue += (spv) => { Text = (string)spv.Value; };
        }

        double _canvasLeft;
        public static readonly PropertyChangedEventArgs CanvasLeftChangedEventsArgs = ObservableHelper.CreateArgs<StaticText>(x => x.CanvasLeft);
        public double CanvasLeft
        {
            get { return _canvasLeft; }
            set
            {
                // Only a real change raises the notification that moves the bound TextBlock.
                if (_canvasLeft != value)
                {
                    _canvasLeft = value;
                    InvokePropertyChanged(CanvasLeftChangedEventsArgs);
                }

            }
        }
        double _canvasTop;
        public static readonly PropertyChangedEventArgs CanvasTopChangedEventsArgs = ObservableHelper.CreateArgs<StaticText>(x => x.CanvasTop);
        public double CanvasTop
        {
            get { return _canvasTop; }
            set
            {
                if (_canvasTop != value)
                {
                    _canvasTop = value;
                    InvokePropertyChanged(CanvasTopChangedEventsArgs);
                }
            }
        }
        public PayoutText(string key, Brush stroke, ChartPanel chartPanel) : base(key, stroke, chartPanel)
        {
            // Justify positions the text like Right, starting at the rectangle's right edge;
            // StrokeThickness doubles as the font size and matches the 12-point default of
            // _fontSize.
            Alignment = TextAlignment.Justify;
            StudyType = StudyType.StaticText;
            StrokeThickness = 12D;
        }
        /// <summary>
        /// When the TextBlock exists, the new text is laid out and rearranged before listeners are
        /// notified, so ArrangeText measures and clamps the new string.
        /// </summary>
        public string Text { get { return _text; } set { if (_text != value) { _text = value; if (_textElement != null) { _textElement.UpdateLayout(); ArrangeText(); } InvokePropertyChanged(TextChangedEventArgs); } } }
        public int Date { get { return _date; } set { if (_date != value) { _date = value; } } }
        public FontFamily FontFamily { get { return _fontFamily; } set { if (_fontFamily != value) { _fontFamily = value; _typeface = new Typeface(_fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal); InvokePropertyChanged(FontFamilyChangedEventArgs); } } }
        public double FontSize { get { return _fontSize; } set { if (_fontSize != value) { _fontSize = value; InvokePropertyChanged(FontSizeChangedEventArgs); } } }
        /// <summary>
        /// Goes through the FontFamily setter, which rebuilds the typeface and raises the
        /// FontFamily notification.
        /// </summary>
        public string FontName { get { return _fontName; } set { if (_fontName != value) { _fontName = value; FontFamily = new FontFamily(_fontName); } } }
        public Brush Foreground { get { return _foreground; } set { if (_foreground != value) { _foreground = value; InvokePropertyChanged(ForegroundChangedEventArgs); } } }
        public TextAlignment Alignment { get { return _alignment; } set { _alignment = value; } }
        public override Point Offset { get { return _offset; } set { _offset = value; } }
        public override void SetArgs(params object[] args)
        {
            Args = args;
            // The first argument becomes the text through ToString; with no arguments the text is
            // cleared and nothing else changes.
            if (args.Length > 0)
                Text = args[0].ToString();
            else
                Text = string.Empty;
            if (args.Length == 0)
                return;
            if (args.Length > 1)
            {
                int date;
                // A second argument that is not an integer leaves date at 0, because TryParse sets
                // its out value to 0 on failure.
                int.TryParse(args[1].ToString(), out date);
                this.Date = date;
            }
            // Copying Properties enumerates it; the first entry, the text property, receives the
            // raw first argument so the dialog shows it.
            var properties = new List<IChartElementProperty>(Properties);
            if (properties.Count > 0 && args.Length > 0)
                properties[0].ValuePresenter.Value = args[0];
        }
        internal override void DrawLineStudy(RectEx rect, LineStatus lineStatus)
        {
            // A positioning draw before any TextBlock exists first runs the start path, then falls
            // through to position the freshly built element.
            if (_textElement == null && lineStatus != LineStatus.StartPaint)
                DrawLineStudy(rect, LineStatus.StartPaint);
            if (lineStatus == LineStatus.StartPaint)
            {
                // Removing the previous TextBlock keeps a restart from leaving a duplicate on the
                // canvas.
                RemoveLineStudy();
                // The chart's font face is written into _fontName directly and applied through
                // FontFamily, so a later FontName comparison sees the same name.
                FontFamily = new FontFamily(_fontName = ParentChart.FontFace);
                Foreground = Stroke;
                // The block starts collapsed and becomes visible only on the first positioning
                // draw, so it never shows at an unarranged spot.
                _textElement = new TextBlock()
                {
                    Tag = this,
                    Visibility = Visibility.Collapsed
                };
                HostCanvas.Children.Add(_textElement);
                _textElement.SetBinding(TextBlock.TextProperty, this.CreateOneWayBinding("Text"));
                _textElement.SetBinding(TextBlock.FontFamilyProperty, this.CreateOneWayBinding("FontFamily"));
                _textElement.SetBinding(TextBlock.FontSizeProperty, this.CreateOneWayBinding("FontSize"));
                _textElement.SetBinding(TextBlock.ForegroundProperty, this.CreateOneWayBinding("Foreground"));
                _textElement.SetBinding(TextBlock.OpacityProperty, this.CreateOneWayBinding("Opacity"));
                // Mouse events are forwarded to this study's own events; MouseEnter passes the
                // study as sender, while the others pass the TextBlock.
                _textElement.MouseLeftButtonDown += (sender, e) => { MouseDown(sender, e); };
                _textElement.MouseEnter += (sender, e) => { MouseEnter(this, e); };
                _textElement.MouseLeave += (sender, e) => { MouseLeave(sender, e); };
                _textElement.MouseMove += (sender, e) => { MouseMove(sender, e); };
                _textElement.MouseLeftButtonUp += (sender, e) => { MouseUp(sender, e); };
                // The context menu persists across restarts, so the creation event is raised only
                // on the first start paint.
                if (_contextMenu == null)
                {
                    _contextMenu = new ContextLine(this);
                    ParentChart.InvokeLineStudyCreated(new StockChartX.LineStudyCreatedEventArgs(this));
                }
                _lineStudyCreated = true;
                    // Position and stacking come from CanvasTop, CanvasLeft and CanvasZIndex,
                    // which ArrangeText sets.
                    _textElement.SetBinding(Canvas.TopProperty, this.CreateOneWayBinding("CanvasTop"));
                    _textElement.SetBinding(Canvas.LeftProperty, this.CreateOneWayBinding("CanvasLeft"));
                    _textElement.SetBinding(Panel.ZIndexProperty, this.CreateOneWayBinding("CanvasZIndex"));
                return;
            }

            if (_textElement == null)
                return;
            // UpdateLayout after showing gives the TextBlock real ActualWidth and ActualHeight for
            // the selection points.
            if (_textElement.Visibility == Visibility.Collapsed)
            {
                _textElement.Visibility = Visibility.Visible;
                _textElement.UpdateLayout();
            }
            _rect = rect;
            ArrangeText();
        }
        /// <summary>
        /// Width comes from ParentChart.GetTextWidth, not from the TextBlock. Left alignment ends
        /// the text at the rectangle's right edge, Center centres it there, and Right and Justify
        /// start it there; Offset.X shifts every case. A label that starts inside the paintable
        /// width but runs past it is pulled back to end at the edge: with width 500, Right 480 and
        /// text width 40, left goes from 480 to 460. A label starting beyond the edge is left where
        /// it is.
        /// </summary>
        void ArrangeText()
        {
            double left = 0D;
            var textWidth = ParentChart.GetTextWidth(_text);
            switch (Alignment)
            {
                case TextAlignment.Left: left = _rect.Right - textWidth + Offset.X; break;
                case TextAlignment.Center: left = _rect.Right - textWidth / 2D + Offset.X; break;
                case TextAlignment.Right: left = _rect.Right + Offset.X; break;
                case TextAlignment.Justify: left = _rect.Right + Offset.X; break;
            }
            if (left + textWidth > ParentGraphics.PaintableWidth && left < ParentGraphics.PaintableWidth)
                left = ParentGraphics.PaintableWidth - textWidth;

            CanvasLeft = left;
            // The top is fixed 15 units above the paintable height plus Offset.Y, independent of
            // the rectangle; with height 300 and no offset it is 285.
            CanvasTop =(double)( ParentGraphics.PaintableHeight - 15D + Offset.Y);
            CanvasZIndex = (int)ChartElementZIndex.LineStudyText;
        }
        /// <summary>
        /// Corners of the rendered text box, built from offSetCanvasLeft and offSetCanvasTop with
        /// the same alignment shifts and right-edge clamp as ArrangeText, but sized by the
        /// TextBlock's ActualWidth and ActualHeight.
        /// </summary>
        internal override List<SelectionPoint> GetSelectionPoints()
        {
            double alignOffset = 0D;
            switch (Alignment)
            {
                case TextAlignment.Left: alignOffset = -ParentChart.GetTextWidth(_text); break;
                case TextAlignment.Center: alignOffset = -ParentChart.GetTextWidth(_text) / 2D; break;
            }
            double left = offSetCanvasLeft + alignOffset + Offset.X;
            if (left + _textElement.ActualWidth > ParentGraphics.PaintableWidth && left < ParentGraphics.PaintableWidth)
                left = ParentGraphics.PaintableWidth - _textElement.ActualWidth;
            var selectionPoints = new List<SelectionPoint>()
            {
                new SelectionPoint() { Type = SelectionAnchor.TopLeft, Point = new System.Windows.Point(left, offSetCanvasTop + Offset.Y), IsHigh = false },
                new SelectionPoint() { Type = SelectionAnchor.TopRight, Point = new System.Windows.Point(left + _textElement.ActualWidth, offSetCanvasTop + Offset.Y), IsHigh = false },
                new SelectionPoint() { Type = SelectionAnchor.BottomLeft, Point = new System.Windows.Point(left, offSetCanvasTop + _textElement.ActualHeight + Offset.Y), IsHigh = false },
                new SelectionPoint() { Type = SelectionAnchor.BottomRight, Point = new System.Windows.Point(left + _textElement.ActualWidth, offSetCanvasTop + _textElement.ActualHeight + Offset.Y), IsHigh = false }
            };
            return selectionPoints;
        }

        internal override void SetCursor()
        {
            if (_textElement == null)
                return;
            // Shows Hand over a selection point; otherwise Arrow is assigned only when a different
            // cursor is currently set.
            if (MouseOnSelectionPoint)
            {
                _textElement.Cursor = Cursors.Hand;
                return;
            }
            else if (!MouseOnSelectionPoint && _textElement.Cursor != Cursors.Arrow)
                _textElement.Cursor = Cursors.Arrow;
        }

        internal override void RemoveLineStudy()
        {
            if (_textElement != null) HostCanvas.Children.Remove(_textElement);
        }

        internal override void SetStrokeThickness()
        {
            // StrokeThickness, listed as TextSize among the properties, is the font size.
            FontSize = StrokeThickness;
        }

        internal override void SetStroke()
        {
            // The stroke brush is the text colour.
            Foreground = Stroke;
        }
        internal override void SetOpacity()
        {
        }
        public override void ShowEditDialog()
        {
            // The dialog opens only for a text with content.
            if (string.IsNullOrEmpty(_text))
                return;
            // The dialog edits a copy of Properties; changes reach the study through each
            // property's setter callback, such as the one that writes Text.
            List<IChartElementProperty> properties = new List<IChartElementProperty>(Properties);
            PropertiesDialog dialog = new PropertiesDialog(this.Title, properties);
            dialog.Owner = Chart.OwnerWindow;
            dialog.Background = Chart.LineStudyPropertyDialogBackground;
            dialog.Owner = Window.GetWindow(ParentChart);
            dialog.ShowDialog();
        }
        public override void GetYMinMax(out double min, out double max)
        {
            min = max = double.MinValue;
        }
    }
}
