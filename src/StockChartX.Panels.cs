using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// The chart's panels, the one the user works in, and the fonts of their scales and titles.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// Null means no panel was picked; the getter then falls back to the main panel.
        /// </summary>
        private ChartPanel _currentPanel;

        public event EventHandler CurrentPanelChanged;

        /// <summary>
        /// The panel the user last pressed a mouse button on; the main panel until then.
        /// </summary>
        public ChartPanel CurrentPanel
        {
            get { return _currentPanel ?? GetMainPanel(); }
            set
            {
                // Compares with the field, not the getter. Setting the main panel while the field
                // is null still raises CurrentPanelChanged, and null goes back to the fallback.
                if (value == _currentPanel)
                {
                    return;
                }

                _currentPanel = value;
                var handler = CurrentPanelChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public int PanelsCount
        {
            get { return _panelsContainer.Panels.Count; }
        }

        public ChartPanel MaximizedPanel
        {
            // With several maximized panels this returns the first in panel order.
            get { return _panelsContainer.Panels.FirstOrDefault(p => p.State == ChartPanel.StateType.Maximized); }
        }

        public bool HasMaximizedPanel
        {
            get { return MaximizedPanel != null; }
        }

        public bool IsFrozen
        {
            // Any positive count of freezes counts as frozen.
            get { return _freezeCount > 0; }
        }

        public double AxisFontSize
        {
            // Zero or negative configured sizes fall back to the default.
            get { return GeneralConfig.Instance.ScaleFontSize > 0 ? GeneralConfig.Instance.ScaleFontSize : GeneralConfig.Default.ScalesFontSize; }
        }

        public FontFamily AxisFontFamily
        {
            // A null configured font falls back to the default family.
            get { return new FontFamily(GeneralConfig.Instance.ScaleFont ?? GeneralConfig.Default.ScaleFont); }
        }

        public FontWeight AxisFontWeight
        {
            get { return FontWeight; }
        }

        public string TitleFont
        {
            get { return GeneralConfig.Instance.TitleFont ?? GeneralConfig.Default.TitleFont; }
        }

        public double TitleFontSize
        {
            // Zero or negative configured sizes fall back to the default.
            get { return GeneralConfig.Instance.TitlesFontSize > 0 ? GeneralConfig.Instance.TitlesFontSize : GeneralConfig.Default.TitlesFontSize; }
        }

        public ChartPanel GetMainPanel()
        {
            return _panelsContainer._mainViewChart;
        }

        public ChartPanel GetPanelByIndex(int index)
        {
            // Throws for an index outside 0..PanelsCount − 1.
            return _panelsContainer.Panels[index];
        }

        public List<ChartPanel> GetAllChartPanels()
        {
            // Returns a new list, so changing it leaves the panels as they are.
            return _panelsContainer.Panels.ToList();
        }
    }
}
