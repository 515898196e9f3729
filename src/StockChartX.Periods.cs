using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// The chart's period, the records bars fall into, weekends and trade periods.
    /// </summary>
    public partial class StockChartX
    {
        private readonly Dictionary<string, TradePeriodInfo> _tradePeriods = new Dictionary<string, TradePeriodInfo>();
        private ChartPeriodInfo _periodInfo;

        public ChartPeriodInfo PeriodInfo
        {
            get { return _periodInfo; }
        }

        /// <summary>
        /// The length of the chart's bars; changing it asks for the main symbol's bars again. A
        /// custom intraday period asks the user for its minutes first.
        /// </summary>
        public PeriodType PeriodType
        {
            get { return _periodInfo.Periodicity; }
            set
            {
                if (value == PeriodType.IntradayCustom)
                {
                    ShowInteropDialog(new CustomIntradayPeriodsDialogControl(this));
                }
                else if (value != PeriodType)
                {
                    ChangePeriod(new ChartPeriodInfo(value));
                }
            }
        }

        /// <summary>
        /// The bars' length in minutes on an intraday chart.
        /// </summary>
        public int Interval
        {
            get { return _periodInfo.Interval; }
        }

        public bool IsIntraday
        {
            get { return PeriodType.IsIntraday(); }
        }

        public bool IsDailyChart
        {
            get { return PeriodType.IsDaily(); }
        }

        public bool ShowTradesOnWeekends
        {
            get { return MainSymbol.HasTradesOnWeekends; }
        }

        /// <summary>
        /// Whether a tick outside the known trade periods joins the last one that ended before it.
        /// </summary>
        public bool CanConsolidadeTradePeriod { get; set; }

        /// <summary>
        /// The trade periods of the main symbol's trade period table, as the host gives them; the
        /// checked ones are shown.
        /// </summary>
        public TradePeriodCollection TradePeriodsConfig { get; private set; }

        public List<string> AllTradePeriodIDs
        {
            get { return TradePeriodsConfig.Select(p => p.Id).ToList(); }
        }

        public string TradePeriodsIDs
        {
            get { return string.Join(",", TradePeriodsConfig.Where(p => p.IsChecked).Select(p => p.Id)); }
        }

        /// <summary>
        /// Makes the chart intraday with bars of <paramref name="interval"/> minutes, one of the
        /// user's custom intervals from then on.
        /// </summary>
        public void ChangeIntradayInterval(int interval)
        {
            RememberCustomIntradayInterval(interval);
            ChangePeriod(new ChartPeriodInfo(PeriodType.IntradayCustom, interval));
        }

        public bool CanShowTradesOnWeekends(DateTime date)
        {
            return ShowTradesOnWeekends || !date.IsWeekend();
        }

        /// <summary>
        /// A day the main symbol does not trade: a weekend day unless it trades on weekends.
        /// </summary>
        public bool IsHoliday(DateTime date)
        {
            return !CanShowTradesOnWeekends(date);
        }

        /// <summary>
        /// The start of the intraday bar the tick falls in.
        /// </summary>
        public DateTime GetIntradayBarDate(ITick tick)
        {
            return GetIntradayBarStart(tick.Date);
        }

        public void ResetTradePeriods()
        {
            _tradePeriods.Clear();
            foreach (var item in TradePeriodsConfig)
            {
                _tradePeriods[item.Id] = new TradePeriodInfo
                {
                    Id = item.Id,
                    StartPeriod = item.StartPeriod,
                    EndPeriod = item.EndPeriod,
                    IsDefault = item.IsDefault
                };
            }
        }

        /// <summary>
        /// Shows only the records of the checked trade periods (all of them while
        /// <see cref="IgnoreTradePeriods"/>).
        /// </summary>
        public void SetTradePeriodIDs()
        {
            var ids = IgnoreTradePeriods ? string.Empty : TradePeriodsIDs;
            foreach (var series in AllSeries)
            {
                series.SetTradePeriodIDs(ids);
            }
        }

        /// <summary>
        /// The trade period of the main symbol's record that <paramref name="date"/> falls in.
        /// </summary>
        public bool TryGetPeriodID(DateTime date, out string periodID)
        {
            var mainSeries = MainSeries;
            periodID = mainSeries == null ? null : mainSeries.GetPeriodID(GetIntradayBarStart(date));
            return !string.IsNullOrEmpty(periodID);
        }

        public bool TryGetTradePeriodByID(string id, out TradePeriodInfo period)
        {
            period = null;
            return id != null && _tradePeriods.TryGetValue(id, out period);
        }

        public bool IsDateInTradePeriod(DateTime date, TradePeriodInfo period)
        {
            return date.TimeOfDay >= period.StartPeriod.TimeOfDay && date.TimeOfDay < period.EndPeriod.TimeOfDay;
        }

        /// <summary>
        /// The latest trade period that has ended by the time of day of <paramref name="date"/>, or null.
        /// </summary>
        public object GetPreviousTradePeriod(DateTime date)
        {
            return TradePeriodsConfig.Where(p => p.EndPeriod.TimeOfDay <= date.TimeOfDay)
                .OrderBy(p => p.EndPeriod.TimeOfDay)
                .LastOrDefault();
        }

        /// <summary>
        /// The record a bar of <paramref name="date"/> falls in: the start of its intraday bar, or
        /// noon of its day, of its week's first day or of its month's first day, as the series
        /// managers key their bars.
        /// </summary>
        internal DateTime GetRecordDate(DateTime date)
        {
            switch (PeriodType)
            {
                case PeriodType.Daily:
                    return date.Date.AddHours(12);
                case PeriodType.Weekly:
                    return date.Date.StartOfWeek().AddHours(12);
                case PeriodType.Monthly:
                    return date.Date.FirstDay().AddHours(12);
                default:
                    return GetIntradayBarStart(date);
            }
        }

        private DateTime GetIntradayBarStart(DateTime date)
        {
            var interval = Math.Max(Interval, 1);
            var minutes = (int)date.TimeOfDay.TotalMinutes;
            return date.Date.AddMinutes(minutes - minutes % interval);
        }

        private void ChangePeriod(ChartPeriodInfo periodInfo)
        {
            _periodInfo = periodInfo;
            OnPropertyChanged(nameof(PeriodType));
            UpdateToolbarSymbolDescription();
            SetXScaleChanged(ScaleChangeType.Periodicity);
            ReloadMainSymbol();
        }
    }
}
