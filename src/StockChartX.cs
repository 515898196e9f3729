using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace JalvaDor
{
    /// <summary>
    /// The chart control. A host window places it, gives it a symbol (<see cref="ChangeMainSymbol"/>)
    /// and answers its requests (StockChartX.Host.cs); the symbol's bars fill the series of the main
    /// panel (StockChartX.Data.cs).
    /// </summary>
    public partial class StockChartX : UserControl, INotifyPropertyChanged, IDisposableComponent
    {
        private readonly PanelsContainer _panelsContainer;
        private readonly DispatcherTimer _timer;
        private ChartStatus _status;
        private int _freezeCount;
        private bool _updatePending;

        public StockChartX()
        {
            // The styles of the library's own controls (the assembly carries no ThemeInfo: WPF-free
            // callers, the tests among them, could not read its resources with one).
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/JalvaDor.StockChartX;component/Themes/Generic.xaml", UriKind.Relative) });
            _panelsContainer = new PanelsContainer(this);
            _panelsContainer.AddPanel();
            Content = CreateLayout();
            FormulaConfig = new FormulaConfig();
            FormulaConfig.SetChart(this);
            _periodInfo = new ChartPeriodInfo(PeriodType.Daily);
            AETimeOffset = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
            TradePeriodsConfig = new TradePeriodCollection(this);
            TradePeriodsConfig.CollectionChanged += (sender, e) =>
            {
                ResetTradePeriods();
                SetTradePeriodIDs();
            };

            // The subscribed symbols observe the passing of time (ITimerObserver) once a minute.
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            _timer.Tick += (sender, e) =>
            {
                foreach (var symbol in _subscribedSymbols.ToList())
                {
                    symbol.TimeElapsed();
                }
            };
            _timer.Start();
            Loaded += (sender, e) => ApplyDefaultTemplate();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ChartStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public bool Disposed { get; private set; }

        private IEnumerable<Series> AllSeries
        {
            get { return _panelsContainer.Panels.SelectMany(p => p.SeriesCollection); }
        }

        /// <summary>
        /// Holds repaints back until the matching <see cref="Unfreeze"/>.
        /// </summary>
        public void Freeze()
        {
            _freezeCount++;
        }

        public void Unfreeze()
        {
            if (_freezeCount > 0 && --_freezeCount == 0 && _updatePending)
            {
                Update(true);
            }
        }

        /// <summary>
        /// Repaints the panels (re-measuring them first when their scales must follow new values),
        /// the calendar and the scroll bar; while the chart is frozen, once at the last Unfreeze.
        /// </summary>
        public void Update(bool recalculateScales)
        {
            if (_freezeCount > 0)
            {
                _updatePending = true;
                return;
            }

            _updatePending = false;
            foreach (var panel in _panelsContainer.Panels)
            {
                if (recalculateScales)
                {
                    panel.SetMaxMin(false);
                }

                panel.InvalidateVisual();
            }

            PaintCalendar();
            UpdateScroller();
        }

        /// <summary>
        /// Rebuilds what the series derive from their values (time stamps, values with a value), as
        /// after values were set while their updates were suspended.
        /// </summary>
        public void ResetSeriesCache()
        {
            foreach (var series in AllSeries)
            {
                series.DataCollection.ResumeUpdate();
            }
        }

        public void ResumeUpdate()
        {
            ResetSeriesCache();
            Update(true);
        }

        public void Dispose()
        {
            if (Disposed)
            {
                return;
            }

            Status = ChartStatus.Disposing;
            _timer.Stop();
            foreach (var symbol in _subscribedSymbols.ToList())
            {
                symbol.Unsubscribe(true);
            }

            MainSymbol.Destroy();
            FormulaConfig.Dispose();
            Disposed = true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
