using System;
using System.Linq;
using JalvaDor.Framework.Types;

namespace JalvaDor
{
    /// <summary>
    /// The crosshair and the inspector. The crosshair is on while the inspector is, or while a
    /// drawing tool places its points (the manual crosshair, when the settings show the crosshair
    /// on drawing); it then follows the pointer, and while the inspector is shown the keys that
    /// scroll the chart move the crosshair instead.
    /// </summary>
    public partial class StockChartX
    {
        private bool _manualCrossHair;
        private bool _enabledCrossHair = true;

        public bool InspectorActive { get; private set; }

        public bool InspectorActiveAndVisible
        {
            get { return InspectorActive && IsVisible; }
        }

        internal bool CrossHairActive
        {
            get { return (InspectorActive || _manualCrossHair) && EnabledCrossHair; }
        }

        /// <summary>
        /// Off while a drawing of one point is selected, so the crosshair does not hide it.
        /// </summary>
        public bool EnabledCrossHair
        {
            get { return _enabledCrossHair; }
            set
            {
                _enabledCrossHair = value;
                if (!value)
                {
                    HideCrossHair();
                }
            }
        }

        /// <summary>
        /// The format of the crosshair's date: daily charts show the date alone; other charts also
        /// show the time.
        /// </summary>
        public string CrossHairsTextTimeFormat
        {
            get { return IsDailyChart ? "MMMM d, yyyy" : "MMMM d, yyyy - hh:mm"; }
        }

        /// <summary>
        /// The panel that shows the crosshair; the current panel while none does.
        /// </summary>
        private ChartPanel CrossHairPanel
        {
            get { return _panelsContainer.Panels.FirstOrDefault(p => p.IsCrossHairVisible) ?? CurrentPanel; }
        }

        /// <summary>
        /// Turns the inspector on, its crosshair on the last bar in view of the current panel, or off.
        /// </summary>
        public void ShowInspectorPanel(bool show)
        {
            InspectorActive = show;
            if (show)
            {
                ShowInfoPanel = true;
                var timeStamp = GetTimeStampByIndex(LastVisibleRecord - 1, false) ?? DateTime.MinValue;
                CurrentPanel.ShowCrossHair(1, ChartPanel.MoveDirectionEnum.Last, null, 0, timeStamp, Orientation.All);
            }
            else if (!_manualCrossHair)
            {
                HideCrossHair();
            }

            UpdateInfoPanel();
        }

        public void HideInspectorPanel()
        {
            ShowInspectorPanel(false);
        }

        public void ShowHideInspectorPanel()
        {
            ShowInspectorPanel(!InspectorActive);
        }

        public void StartManualCrossHair()
        {
            _manualCrossHair = GeneralConfig.Instance.ShowCrosshairOnDrawing;
        }

        public void StopManualCrossHair()
        {
            _manualCrossHair = false;
            if (!InspectorActive)
            {
                HideCrossHair();
            }
        }

        /// <summary>
        /// Moves the crosshair <paramref name="records"/> records left or right.
        /// </summary>
        public void ScrollCrossHorizontal(bool left, int records)
        {
            CrossHairPanel.ShowCrossHair(records, left ? ChartPanel.MoveDirectionEnum.Left : ChartPanel.MoveDirectionEnum.Right, null, 0, DateTime.MinValue, Orientation.All);
        }

        /// <summary>
        /// Moves the crosshair a pixel up or down.
        /// </summary>
        public void ScrollCrossVertical(bool up)
        {
            CrossHairPanel.ShowCrossHair(1, up ? ChartPanel.MoveDirectionEnum.Up : ChartPanel.MoveDirectionEnum.Down, null, 0, DateTime.MinValue, Orientation.All);
        }

        private void HideCrossHair()
        {
            foreach (var panel in _panelsContainer.Panels)
            {
                panel.HideCrossHair();
            }
        }
    }
}
