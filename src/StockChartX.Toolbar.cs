namespace JalvaDor
{
    public partial class StockChartX
    {
        /// <summary>
        /// Tells the host that <see cref="CanKeepToolbarVisible"/> changed, and rebuilds the panels'
        /// labels, which show the period while the host's toolbar is not kept in view.
        /// </summary>
        public void RefreshToolbarVisibility()
        {
            OnPropertyChanged(nameof(CanKeepToolbarVisible));
            foreach (var panel in _panelsContainer.Panels)
            {
                UpdatePanelLabels(panel);
            }
        }
    }
}
