using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JalvaDor.Framework.Types;
using JalvaDor.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// The panel's crosshair: one panel shows it at a time. While the chart's crosshair is on it
    /// follows the pointer over the canvas; the keys move it over the records (scrolling the chart
    /// to keep it in view) and up and down; it keeps its date and price when the chart repaints.
    /// </summary>
    public partial class ChartPanel
    {
        private CrossHair _crossHair;

        internal bool IsCrossHairVisible
        {
            get { return _crossHair != null && _crossHair.IsVisible; }
        }

        private CrossHair CrossHair
        {
            get { return _crossHair ?? (_crossHair = new CrossHair(this)); }
        }

        internal ChartPoint CrossHairPosition
        {
            get { return CrossHair.Position; }
        }

        /// <summary>
        /// Shows the crosshair's <paramref name="orientation"/> lines at <paramref name="point"/>
        /// when one is given; otherwise moves it <paramref name="steps"/> records left or right,
        /// <paramref name="steps"/> pixels up or down, or (Last) to <paramref name="timeStamp"/> at
        /// <paramref name="price"/>, or when that is 0 at the panel's value there.
        /// </summary>
        public void ShowCrossHair(int steps, MoveDirectionEnum direction, Point? point, double price, DateTime timeStamp, Orientation orientation)
        {
            Chart.GetAllChartPanels().ForEach(p => { if (p != this) p.HideCrossHair(); });
            var position = CrossHair.Position;
            if (point.HasValue)
            {
                CrossHair.SetPoint(point.Value);
            }
            else if (direction == MoveDirectionEnum.Left || direction == MoveDirectionEnum.Right)
            {
                MoveCrossHairTo(position.Index + (direction == MoveDirectionEnum.Left ? -steps : steps));
            }
            else if (direction == MoveDirectionEnum.Up || direction == MoveDirectionEnum.Down)
            {
                position.YPixel = Math.Max(0, Math.Min(PaintableHeight, position.YPixel + (direction == MoveDirectionEnum.Up ? -steps : steps)));
            }
            else
            {
                var series = IsMain ? Chart.MainSeries : AllSeries.FirstOrDefault();
                position.XDateTime = timeStamp;
                position.YPrice = price != 0 || series == null ? price : series.GetValueByTimeStamp(timeStamp);
            }

            CrossHair.HorizontalVisible = (orientation & Orientation.Horizontal) != 0;
            CrossHair.VerticalVisible = (orientation & Orientation.Vertical) != 0;
            ArrangeCrossHair();
            Chart.UpdateInfoPanel();
        }

        public void HideCrossHair()
        {
            if (_crossHair != null)
            {
                _crossHair.Hide();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Chart != null && Chart.CrossHairActive && _rootCanvas.IsMouseOver)
            {
                ShowCrossHair(0, MoveDirectionEnum.Last, e.GetPosition(_rootCanvas), 0, DateTime.MinValue, Orientation.All);
            }
        }

        private void MoveCrossHairTo(int record)
        {
            if (Chart.RecordCount == 0)
            {
                return;
            }

            record = Math.Max(0, Math.Min(Chart.RecordCount - 1, record));
            if (record < Chart.FirstVisibleRecord)
            {
                Chart.ScrollLeft(Chart.FirstVisibleRecord - record, NavigationMode.Step);
            }
            else if (record >= Chart.LastVisibleRecord)
            {
                Chart.ScrollRight(record - Chart.LastVisibleRecord + 1, NavigationMode.Step);
            }

            CrossHair.Position.XDateTime = Chart.TimeStamps[record];
        }

        private void UpdateCrossHair()
        {
            if (IsCrossHairVisible)
            {
                _crossHair.Position.UpdatePixel();
                ArrangeCrossHair();
                Chart.UpdateInfoPanel();
            }
        }

        private void ArrangeCrossHair()
        {
            CrossHair.ArrangeVertical();
            CrossHair.ArrangeHorizontal();
        }
    }
}
