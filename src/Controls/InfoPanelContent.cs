/*
 * Content control for a chart's info panel that shows caption and value rows in a list box bound
 * to a reusable collection of row view models. The owning StockChartX is passed to the constructor
 * and supplies the default text brush. SetItems resizes the collection to the new item count and
 * copies captions, values and colours into the existing view models. Clicking the close glyph
 * turns the panel off on the owner and asks it to refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JalvaDor.Controls
{
    public partial class InfoPanelContent : ContentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Owning chart, set once in the constructor; it supplies the fallback brush for SetItems
        /// and is the target of the close handler.
        /// </summary>
        private StockChartX _owner;
        private InfoPanelItemsOrientation _orientation = InfoPanelItemsOrientation.Horizontal;

        public InfoPanelItemsOrientation Orientation
        {
            get { return _orientation; }
            set {
                if (_orientation != value)
                {
                    _orientation = value;
                    OnChangedProperties("Orientation");
                }
            }
        }

        /// <summary>
        /// Backs listBox for the life of the control; rows are reused across SetItems calls rather
        /// than replaced.
        /// </summary>
        private ObservableCollection<InfoPanelItemVM> _editCollection = new ObservableCollection<InfoPanelItemVM>();

        public InfoPanelContent(StockChartX chartX)
        {
            this.InitializeComponent();
            this.DataContext = this;

            listBox.ItemsSource = _editCollection;
            _owner = chartX;
        }

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// PropertyChanged Event for notifications of changes 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// PropertyChanged event rise
        /// </summary>
        /// <param name="propertyName">Changed been propertyName</param>
        public void OnChangedProperties(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Установаить отоброжаемые данные
        /// </summary>
        /// <param name="items"></param>
        public void SetItems( List<InfoPanelItem> items )
        {
            // Trims or pads the collection to the incoming count, e.g. 5 existing rows and 3 new
            // items removes the last two; removing from the end keeps the surviving view models
            // and their bound rows in place.
            while (_editCollection.Count > items.Count)
            {
                _editCollection.RemoveAt(_editCollection.Count - 1);
            }
            while (_editCollection.Count < items.Count)
            {
                _editCollection.Add(new InfoPanelItemVM());
            }
            for (int i = 0; i < items.Count; i++)
            {
                _editCollection[i].Value = items[i].ValueEx;
                // A null item colour falls back to the owner's font foreground brush.
                _editCollection[i].ForeColor = items[i].ForeColor ?? _owner.FontForeground;
                _editCollection[i].Caption = items[i].Caption;
            }
        }
        #region Mouse Handlers
        private void CloseMouseEnter(object sender, MouseEventArgs e)
        {
            ClosePath.Fill = Brushes.DarkGray;
        }

        private void CloseMouseLeave(object sender, MouseEventArgs e)
        {
            ClosePath.Fill = Brushes.Gray;
        }

        private void CloseMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handled stops the press from bubbling to the chart underneath before the panel is
            // switched off and redrawn.
            e.Handled = true;
            _owner.ShowInfoPanel = false;
            _owner.UpdateInfoPanel();
        }
        #endregion
    }
}
