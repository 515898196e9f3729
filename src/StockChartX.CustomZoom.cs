using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using JalvaDor.Controls;
using JalvaDor.ModelObjects;

namespace JalvaDor
{
    /// <summary>
    /// The custom zoom (<see cref="Commands.CustomZoomCommand"/>): the user drags an area over the
    /// main panel's records (<see cref="ZoomArea"/>, whose edges can be dragged again), and its menu
    /// (<see cref="ZoomAreaPopupMenu"/>) zooms the view onto them, the zoom can be undone, or shows
    /// their statistics.
    /// </summary>
    public partial class StockChartX
    {
        private ZoomArea _zoomArea;
        private Popup _zoomAreaMenuPopup;
        private ZoomAreaPopupMenu _zoomAreaMenu;
        private bool _selectingZoomArea;
        private bool _draggingZoomArea;
        private int _zoomAreaAnchor;
        private int _zoomAreaEnd;

        /// <summary>
        /// The zoom area's menu offers to zoom onto its records.
        /// </summary>
        public bool EnableZoomAreaZoom { get; set; } = true;

        /// <summary>
        /// The zoom area's menu offers the statistics of its records (StockChartX.Statistics.cs).
        /// </summary>
        public bool EnableSectionAreaStatic { get; set; } = true;

        /// <summary>
        /// The next press on the main panel starts a zoom area.
        /// </summary>
        public void ExecuteCustomZoom()
        {
            HideZoomArea();
            _selectingZoomArea = true;
            Cursor = Cursors.Cross;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            var canvas = GetMainPanel().RootCanvas;
            if (!_selectingZoomArea || RecordCount == 0 || !canvas.IsMouseOver)
            {
                return;
            }

            _selectingZoomArea = false;
            Cursor = null;
            _zoomAreaAnchor = GetZoomAreaRecord(e);
            StartDraggingZoomArea(_zoomAreaAnchor, e);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (_draggingZoomArea)
            {
                _zoomAreaEnd = GetZoomAreaRecord(e);
                ArrangeZoomArea();
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (!_draggingZoomArea)
            {
                return;
            }

            _draggingZoomArea = false;
            ReleaseMouseCapture();
            _zoomArea.SetScrollableMode(SCROLLABLE_FORMAT.LEFT);
            if (_statisticWindow != null && _statisticWindow.IsVisible)
            {
                ShowZoomAreaStatistics();
            }

            ShowZoomAreaMenu();
            e.Handled = true;
        }

        private void StartDraggingZoomArea(int end, MouseEventArgs e)
        {
            if (_zoomArea == null)
            {
                _zoomArea = new ZoomArea();
                _zoomArea.LeftLineMouseLeftButtonDown += (sender, args) => MoveZoomAreaEdge(Math.Max(_zoomAreaAnchor, _zoomAreaEnd), args);
                _zoomArea.RightLineMouseLeftButtonDown += (sender, args) => MoveZoomAreaEdge(Math.Min(_zoomAreaAnchor, _zoomAreaEnd), args);
                _zoomArea.BothMouseLeftButtonDown += (sender, args) => ShowZoomAreaMenu();
                _zoomArea.CloseButtonClicked += (sender, args) => HideZoomArea();
                System.Windows.Controls.Panel.SetZIndex(_zoomArea, 1000);
            }

            var canvas = GetMainPanel().RootCanvas;
            if (_zoomArea.Parent != canvas)
            {
                canvas.Children.Add(_zoomArea);
            }

            _zoomAreaEnd = end;
            _zoomArea.SetScrollableMode(SCROLLABLE_FORMAT.BOTH_LEFT_RIGHT);
            _zoomArea.Visibility = Visibility.Visible;
            ArrangeZoomArea();
            _draggingZoomArea = true;
            CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// An edge pressed: the other edge stays and the pressed one follows the pointer.
        /// </summary>
        private void MoveZoomAreaEdge(int anchor, MouseButtonEventArgs e)
        {
            _zoomAreaAnchor = anchor;
            StartDraggingZoomArea(GetZoomAreaRecord(e), e);
        }

        private int GetZoomAreaRecord(MouseEventArgs e)
        {
            var panel = GetMainPanel();
            var record = panel.GetReverseXExact(e.GetPosition(panel.RootCanvas).X);
            return Math.Max(0, Math.Min(RecordCount - 1, record));
        }

        private void ArrangeZoomArea()
        {
            var first = Math.Min(_zoomAreaAnchor, _zoomAreaEnd);
            var last = Math.Max(_zoomAreaAnchor, _zoomAreaEnd);
            Canvas.SetLeft(_zoomArea, GetXPixel(first - FirstVisibleRecord) - IntervalWidth / 2.0);
            Canvas.SetTop(_zoomArea, 0);
            _zoomArea.Width = (last - first + 1) * IntervalWidth;
            _zoomArea.Height = GetMainPanel().PaintableHeight;
        }

        private void ShowZoomAreaMenu()
        {
            if (_zoomAreaMenu == null)
            {
                _zoomAreaMenu = new ZoomAreaPopupMenu(this);
                _zoomAreaMenu.SelectionChanged += (sender, e) =>
                {
                    if (e.Value == ZoomAreaAction.Zoom)
                    {
                        ZoomToArea(Math.Min(_zoomAreaAnchor, _zoomAreaEnd), Math.Max(_zoomAreaAnchor, _zoomAreaEnd));
                    }
                    else
                    {
                        _zoomAreaMenuPopup.IsOpen = false;
                        ShowZoomAreaStatistics();
                    }
                };
                _zoomAreaMenuPopup = new Popup { Child = _zoomAreaMenu, StaysOpen = false, Placement = PlacementMode.MousePoint, PlacementTarget = this };
            }

            _zoomAreaMenu.PrepareActions();
            _zoomAreaMenuPopup.IsOpen = true;
        }

        private void HideZoomArea()
        {
            if (_zoomArea != null)
            {
                _zoomArea.Visibility = Visibility.Collapsed;
                _zoomArea.SetScrollableMode(SCROLLABLE_FORMAT.NONE);
            }

            if (_zoomAreaMenuPopup != null)
            {
                _zoomAreaMenuPopup.IsOpen = false;
            }

            HideStatisticWindow();
        }

        /// <summary>
        /// Widens the slots so that records <paramref name="first"/> to <paramref name="last"/> fill
        /// the view (as far as the widest slot allows), keeping the view it leaves to undo.
        /// </summary>
        private void ZoomToArea(int first, int last)
        {
            HideZoomArea();
            _zoomStack.Push(new ZoomStack(IntervalWidth, LastVisibleRecord));
            IntervalWidth = (int)(PaintableWidth / (last - first + 1));
            ScrollTo((first + last + 1) / 2 + VisibleRecordCount / 2);
        }
    }
}
