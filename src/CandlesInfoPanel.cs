/*
 * A Canvas overlay on a StockChartX that shows caption/value rows for a candle. Callers fill it
 * with AddItem, AddItems or ClearItems, then call Update, which creates one
 * CandlesInfoPanelContent child on first use, copies the chart's label background, sizes the panel
 * and passes the items on. The panel hides itself when the chart raises MouseLeave. X and Y hold a
 * chart coordinate that GetReverseX converts through the chart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Controls;
using System.Runtime.CompilerServices;

namespace JalvaDor
{
    public class CandlesInfoPanel : Canvas
    {
        public StockChartX _chartX;
        private readonly List<CandlesInfoPanelItem> _items;
        /// <summary>
        /// Created lazily by Update and added once to Children; later updates reuse it.
        /// </summary>
        internal CandlesInfoPanelContent _content;

        internal double X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        internal double Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// This constructor leaves _chartX unset and subscribes to no chart event, so _chartX must
        /// be assigned before Update or GetReverseX run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CandlesInfoPanel()
        {
            _items = new List<CandlesInfoPanelItem>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetReverseX()
        {
            return _chartX.GetReverseX(X);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CandlesInfoPanel(StockChartX chartX)
        {
            _items = new List<CandlesInfoPanelItem>();
            _chartX = chartX;
            _chartX.MouseLeave += ChartX_MouseLeave;
        }

        internal PanelsContainer PanelsContainer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddItems(IEnumerable<CandlesInfoPanelItem> items)
        {
            // Each item gets a back-reference to this panel before it is stored; items already in
            // the list are kept, so repeated calls append.
            foreach (var candlesInfoPanelItem in items)
            {
                candlesInfoPanelItem.Panel = this;
                _items.Add(candlesInfoPanelItem);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddItem(CandlesInfoPanelItem item)
        {
            item.Panel = this;
            _items.Add(item);
        }

        internal bool Visible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Visibility == Visibility.Visible; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        internal Point Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Point(GetLeft(this), GetTop(this)); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetLeft(this, value.X);
                SetTop(this, value.Y);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Update(bool isShowName, VarietyInfo variety)
        {
            if (_content == null)
            {
                _content = new CandlesInfoPanelContent(_chartX);
                Children.Add(_content);
            }
            _content.Background = _chartX.InfoPanelLabelsBackground;
            // ActualWidth and ActualHeight come from the last layout pass and are read before the
            // content is refreshed below; right after the content is first created both are 0.
            Width = _content.ActualWidth;
            Height = _content.ActualHeight;
            // 跳过全部都是空的canvas
            if (_items.All(p => p.Caption == "时间" || string.IsNullOrEmpty(p.Value)))
                Visibility = Visibility.Hidden;
            else Visibility = Visibility.Visible;
            // Just above, the panel turns Hidden (keeping its layout space, unlike Visible =
            // false, which collapses it) when every item has the caption "时间" or a null or empty
            // value, which includes an empty list; the content is refreshed either way.
            _content.Update(_items, isShowName, variety);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearItems()
        {
            // Removed items keep their Panel reference.
            _items.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChartX_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Collapses the panel; the next Update makes it visible again if some item has a
            // value.
            Visible = false;
        }
    }
}
