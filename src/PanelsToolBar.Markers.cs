namespace JalvaDor
{
    using System.Windows;
    using System.Windows.Controls;
    using JalvaDor.Markers;

    /// <summary>
    /// The main panel's event and delayed-quotes markers in the toolbar.
    /// </summary>
    public partial class PanelsToolBar
    {
        /// <summary>
        /// MarkerImage added to the toolbar. 
        /// </summary>
        /// <param name="image">Added at toolbar controls </param>
        public void AddToolbarEventMarker(Image image)
        {
            if (_panel == null)
                return;

            if (_panel.IsMain == false)
                return;

            // Event markers are shown only on the main panel and only when the chart has at least
            // one marker.
            if (_panel.Chart.MarkerList == null || _panel.Chart.MarkerList.Count <= 0)
                return;

            if (image == null)
                return;

            StackPanel stackPanel = null;

            if (_panel.ToolBarLabels.Children.Count > 0)
            {
                // Assumes any stack panel for icons is child 0 of the strip. If child 0 is
                // something else, a new stack panel is created and added instead.
                stackPanel = _panel.ToolBarLabels.Children[(int)IndexColumn.ColumnToolbarLeft] as StackPanel;
            }

            if (stackPanel == null)
            {
                //If does not exist any StackPanel then the StackPanel is created, to place the other controls on it
                stackPanel = new StackPanel();

                stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

                _panel.ToolBarLabels.Children.Add(stackPanel);
                Grid.SetColumn(stackPanel, (int)IndexColumn.ColumnToolbarLeft);

                _panel.ToolBarLabels.ColumnDefinitions[(int)IndexColumn.ColumnToolbarLeft].Width = GridLength.Auto;
            }

            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            stackPanel.Children.Add(image);
        }//AddToolbarEventMarker.

        /// <summary>
        /// Image indicating delayed quotes added to the toolbar.
        /// </summary>
        public void AddToolbarDelayMarker()
        {
            StackPanel stackPanel = null;

            if (_panel == null)
                return;

            if (_panel.IsMain)
            {
                if (_panel.ToolBarLabels.Children.Count > 0)
                {
                    stackPanel = _panel.ToolBarLabels.Children[(int)IndexColumn.ColumnToolbarLeft] as StackPanel;
                }

                if (stackPanel == null)
                {
                    //If does not exist any StackPanel then the StackPanel is created, to place the other controls on it
                    stackPanel = new StackPanel();

                    stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

                    _panel.ToolBarLabels.Children.Add(stackPanel);
                    Grid.SetColumn(stackPanel, (int)IndexColumn.ColumnToolbarLeft);
                    _panel.ToolBarLabels.ColumnDefinitions[(int)IndexColumn.ColumnToolbarLeft].Width = GridLength.Auto;
                }

                var image = GetDelayTimeImage();

                if (image != null)
                    stackPanel.Children.Add(image);
            }
        }//AddToolbarDelayMarker.

        /// <summary>
        /// Creates a time image that indicates that news quote reception is delayed
        /// </summary>
        /// <returns>Object Image</returns>
        private Image GetDelayTimeImage()
        {
            var marker = new Marker();
            marker.Type = MarkerTypeEnum.DelayTime;
            var imageTime = marker.GetMarkerToolbar(marker);

            if (imageTime is Image)
            {
                imageTime.Name = "Marker_DelayTime_Text";

                imageTime.IsHitTestVisible = true;

                if (_panel != null)
                {
                    // The delay icon gets a 4-pixel left margin only when no event markers precede
                    // it.
                    if (_panel.Chart.MarkerList == null || _panel.Chart.MarkerList.Count <= 0)
                    {
                        imageTime.Margin = new Thickness() { Left = 4 };
                    }
                }

                imageTime.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                imageTime.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }

            // Returns null when the marker does not produce an Image (no skin image for it).
            return imageTime;
        }
    }
}
