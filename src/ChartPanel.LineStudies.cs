using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JalvaDor.Commands;
using JalvaDor.Indicators;
using JalvaDor.LineStudies;
using JalvaDor.PaintObjects;

namespace JalvaDor
{
    /// <summary>
    /// The panel's drawings and the pointer on them: with a tool picked, a press starts drawing it,
    /// the drag shapes it and the release ends it; otherwise a press selects the drawing under the
    /// pointer (a double click opens its editor), a drag moves it or, from one of its dots,
    /// resizes it, and the right button opens its menu (on the bare canvas, the paste menu while a
    /// drawing is copied). The drawings follow the chart each time the panel paints.
    /// </summary>
    public partial class ChartPanel
    {
        /// <summary>
        /// How far the shapes reach: the screens' width and height.
        /// </summary>
        public static readonly double MaximumWidthInPixels = SystemParameters.VirtualScreenWidth;
        public static readonly double MaximumHeightInPixels = SystemParameters.VirtualScreenHeight;

        private readonly ObservableCollection<LineStudy> _lineStudiesCollection = new ObservableCollection<LineStudy>();
        private SymbolWatermark _symbolWatermark;
        private LineStudy _lineStudyPainting;
        private Corner? _resizeCorner;
        private Point _lastMousePosition;
        private bool _lineStudiesUpdatePending;

        public ObservableCollection<LineStudy> LineStudiesCollection
        {
            get { return _lineStudiesCollection; }
        }

        /// <summary>
        /// The drawing being moved or resized by the pointer.
        /// </summary>
        public LineStudy LineStudyToMove { get; private set; }

        /// <summary>
        /// The first indicator of the panel, which the drawings of a panel other than the main one
        /// snap to.
        /// </summary>
        public Indicator GetMainIndicator()
        {
            return IndicatorsCollection.FirstOrDefault();
        }

        public double GetValidHeight()
        {
            return Utils.GetValidHeight(this);
        }

        public double GetValidWidth()
        {
            return Utils.GetValidWidth(this);
        }

        public string GetFormattedValue(DateTime value)
        {
            return value.ToString(Chart.DefaultDateTimeFormat);
        }

        /// <summary>
        /// Puts the drawings (and the one being drawn) where their points are now, right after this
        /// render (a drawing that cannot keep its bar reference tells the user in a message box,
        /// which a render cannot show), and the main panel's symbol watermark when the chart shows
        /// it.
        /// </summary>
        private void PaintLineStudies()
        {
            if (!_lineStudiesUpdatePending)
            {
                _lineStudiesUpdatePending = true;
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(UpdateLineStudies));
            }

            _symbolWatermark = _symbolWatermark ?? new SymbolWatermark();
            if (IsMain && Chart.SymbolWatermark)
            {
                _symbolWatermark.Paint(this);
            }
            else
            {
                _symbolWatermark.Clear(this);
            }
        }

        private void UpdateLineStudies()
        {
            _lineStudiesUpdatePending = false;
            foreach (var lineStudy in _lineStudiesCollection.ToList())
            {
                lineStudy.UpdatePosition();
            }

            if (_lineStudyPainting != null)
            {
                _lineStudyPainting.UpdatePosition();
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (Chart == null || !_rootCanvas.IsMouseOver || Chart.Status != ChartStatus.Ready)
            {
                return;
            }

            var point = e.GetPosition(_rootCanvas);
            var toAdd = Chart.LineStudyToAdd;
            if (toAdd != null)
            {
                if (toAdd.Panel != this)
                {
                    toAdd.SetChartPanel(this);
                }

                _lineStudyPainting = toAdd;
                toAdd.StartPaint(point);
                CaptureMouse();
                e.Handled = true;
                return;
            }

            var dot = _rootCanvas.VisualHit == null ? null : _rootCanvas.VisualHit.Tag as LineStudy.SelectionDotInfo;
            var lineStudy = dot != null ? Chart.LineStudySelected : FindLineStudy(_rootCanvas.VisualHit);
            Chart.LineStudySelected = lineStudy;
            if (lineStudy == null)
            {
                return;
            }

            e.Handled = true;
            if (e.ClickCount == 2)
            {
                lineStudy.ShowDialog(true);
                return;
            }

            if (lineStudy.IsLocked)
            {
                return;
            }

            LineStudyToMove = lineStudy;
            _resizeCorner = dot != null && dot.Corner != Corner.MoveAll ? dot.Corner : (Corner?)null;
            _lastMousePosition = point;
            CaptureMouse();
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            var point = e.GetPosition(_rootCanvas);
            if (_lineStudyPainting != null && _lineStudyPainting != Chart.LineStudyToAdd)
            {
                // Dropped while being drawn (Esc).
                _lineStudyPainting = null;
                ReleaseMouseCapture();
            }
            else if (_lineStudyPainting != null)
            {
                _lineStudyPainting.Painting(point);
            }
            else if (LineStudyToMove != null)
            {
                if (_resizeCorner.HasValue)
                {
                    LineStudyToMove.Resize(_resizeCorner.Value, point);
                }
                else
                {
                    LineStudyToMove.Move(point - _lastMousePosition);
                }

                _lastMousePosition = point;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            var painting = _lineStudyPainting;
            var moving = LineStudyToMove;
            _lineStudyPainting = null;
            LineStudyToMove = null;
            _resizeCorner = null;
            if (painting == null && moving == null)
            {
                return;
            }

            ReleaseMouseCapture();
            if (painting != null)
            {
                if (painting == Chart.LineStudyToAdd)
                {
                    painting.EndPaint();
                }
            }
            else
            {
                moving.EndMove();
                Chart.SetLastModificationTime();
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            if (Chart == null || !_rootCanvas.IsMouseOver)
            {
                return;
            }

            // A measuring tool stays the tool picked while it is on; its shape carries it as its tag.
            var element = e.OriginalSource as FrameworkElement;
            if (Chart.LineStudyToAdd != null && element != null && element.Tag == Chart.LineStudyToAdd)
            {
                Chart.LineStudyToAdd.ShowContextMenu();
                e.Handled = true;
                return;
            }

            if (Chart.LineStudyToAdd != null)
            {
                return;
            }

            var lineStudy = FindLineStudy(e.OriginalSource as DependencyObject);
            if (lineStudy != null)
            {
                Chart.LineStudySelected = lineStudy;
                lineStudy.ShowContextMenu();
                e.Handled = true;
            }
            else if (Chart.LineStudyClipBoard.Data != null)
            {
                var paste = new MenuItem { Header = PasteLineStudyCommand.Instance.Text };
                paste.Click += (sender, args) => PasteLineStudyCommand.Instance.Execute(new PasteLineStudyCommandParameter(Chart, () => Index));
                var menu = new ContextMenu { PlacementTarget = _rootCanvas };
                menu.Items.Add(paste);
                menu.IsOpen = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The drawing whose shape is, or holds, <paramref name="element"/>.
        /// </summary>
        private LineStudy FindLineStudy(DependencyObject element)
        {
            var visual = element as System.Windows.Media.Visual;
            if (visual == null)
            {
                return null;
            }

            return _lineStudiesCollection.LastOrDefault(s => s.Element != null && (s.Element == visual || s.Element.IsAncestorOf(visual)));
        }
    }
}
