using System.Linq;
using System.Windows;

namespace JalvaDor
{
    /// <summary>
    /// The rows of the studies' panels: taking one off, and which rows show (a maximized panel
    /// alone, or the main panel alone while the studies' panels are hidden).
    /// </summary>
    public partial class PanelsContainer
    {
        /// <summary>
        /// Takes a study's panel off; the panels under it move up a row.
        /// </summary>
        public void RemovePanel(ChartPanel panel)
        {
            if (panel == _mainViewChart || !_panels.Remove(panel))
            {
                return;
            }

            Children.Remove(panel);
            RowDefinitions.RemoveAt(RowDefinitions.Count - 1);
            for (var i = 0; i < _panels.Count; i++)
            {
                _panels[i].Index = i;
                SetRow(_panels[i], i);
            }
        }

        /// <summary>
        /// Shows a maximized panel alone; otherwise every panel, or the main panel only while
        /// <paramref name="indicatorPanelsHidden"/>.
        /// </summary>
        public void LayoutPanels(bool indicatorPanelsHidden)
        {
            var maximized = _panels.FirstOrDefault(p => p.State == ChartPanel.StateType.Maximized);
            for (var i = 0; i < _panels.Count; i++)
            {
                var panel = _panels[i];
                var visible = maximized != null ? panel == maximized : !indicatorPanelsHidden || panel.IsMain;
                RowDefinitions[i].Height = visible ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
                panel.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
