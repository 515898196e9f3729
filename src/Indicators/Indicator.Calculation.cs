using System;
using System.Linq;
using System.Windows.Media;
using JalvaDor.ModelObjects;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// The study's calculation: <see cref="TrueAction"/> walks its source series from
    /// <see cref="MainIndex"/>, appends its values by record and ends with <see cref="PostCalculate"/>;
    /// after one calculation the next may update the last records only (<see cref="CanUpdate"/>).
    /// </summary>
    public abstract partial class Indicator
    {
        protected bool _calculateResult;
        private Series _mainSeries;

        /// <summary>
        /// The series the study is calculated from; the chart's main series until set.
        /// </summary>
        protected Series MainSeries
        {
            get { return _mainSeries ?? ChartX.MainSeries; }
            set { _mainSeries = value; }
        }

        /// <summary>
        /// The record of <see cref="MainSeries"/> the calculation is at.
        /// </summary>
        protected int MainIndex { get; set; }

        /// <summary>
        /// Whether the next calculation may update the last records only: the study has been
        /// calculated and nothing has been reset since.
        /// </summary>
        public virtual bool CanUpdate
        {
            get { return Calculated && RecordCount > 0; }
        }

        /// <summary>
        /// The value the study's panel draws its base line at.
        /// </summary>
        public double BaseLine { get; set; }

        /// <summary>
        /// Whether the study's last value is marked on its panel's price scale, in its line's colour
        /// when <see cref="CanShowColorIndicatorOnLastValueMarker"/>.
        /// </summary>
        public bool ShowValueMarker { get; set; }

        public bool CanShowColorIndicatorOnLastValueMarker { get; set; }

        /// <summary>
        /// Calculates the study's values from its sources; false when it could not.
        /// </summary>
        protected abstract bool TrueAction();

        internal bool Calculate()
        {
            return TrueAction();
        }

        protected void MoveNext()
        {
            MainIndex++;
        }

        /// <summary>
        /// The main symbol's series of <paramref name="seriesType"/>; the typical price and the
        /// weighted close are worked out from its high, low and close, and its bars' other fields
        /// (quantity, trades, contracts, open interest) are taken into a series no panel shows.
        /// Null where the chart has no such series.
        /// </summary>
        protected Series GetSourceSeries(SeriesTypeOHLC seriesType)
        {
            var chart = ChartX;
            var series = chart.GetSeries(chart.MainSymbol, seriesType);
            if (series != null || seriesType == SeriesTypeOHLC.Unknown || chart.MainSymbol.IsEmpty)
            {
                return series;
            }

            if (seriesType != SeriesTypeOHLC.TypicalPrice && seriesType != SeriesTypeOHLC.WeightedClose)
            {
                return chart.AddSourceSeries(chart.MainSymbol, seriesType);
            }

            var high = chart.GetSeries(chart.MainSymbol, SeriesTypeOHLC.High);
            var low = chart.GetSeries(chart.MainSymbol, SeriesTypeOHLC.Low);
            var close = chart.GetSeries(chart.MainSymbol, SeriesTypeOHLC.Close);
            if (high == null || low == null || close == null)
            {
                return null;
            }

            series = new Series(chart.MainSymbol.Code + "." + seriesType, SeriesTypeEnum.stLineChart, seriesType);
            foreach (var date in close.TimeStamps)
            {
                var value = seriesType == SeriesTypeOHLC.TypicalPrice
                    ? (high[date] + low[date] + close[date]) / 3
                    : (high[date] + low[date] + 2 * close[date]) / 4;
                series.AppendValue(date, value, close.GetPeriodID(date));
            }

            return series;
        }

        /// <summary>
        /// Sets the study's value at <paramref name="date"/>, in the trade period of the chart's
        /// record there, and in its column of the table of values when
        /// <paramref name="updateTableValues"/> and the study shows there.
        /// </summary>
        public void AppendValue(DateTime? date, double value, bool updateTableValues = false)
        {
            if (!date.HasValue)
            {
                return;
            }

            var main = ChartX.MainSeries;
            AppendValue(date.Value, value, main != null && main.GetTimeStampIndex(date.Value) >= 0 ? main.GetPeriodID(date.Value) : string.Empty);
            if (updateTableValues && GetVisibilityState(SeriesVisibility.TableValues))
            {
                ChartX.AddTableValuesIndicator(date.Value, value, LabelForTable, FullName, DecimalPrecision, false, false, null);
            }
        }

        /// <summary>
        /// Ends a calculation: the study and its twins are calculated up to the last record, and
        /// the last values are marked on the price scale. True unless the study is in error.
        /// </summary>
        protected bool PostCalculate()
        {
            Calculated = true;
            foreach (var twin in LinkedSeries.OfType<Indicator>())
            {
                twin.Calculated = true;
            }

            ApplyLastClose();
            return !HasError;
        }

        /// <summary>
        /// Shows the study's values with <paramref name="decimals"/> decimals.
        /// </summary>
        protected void ResetDecimalPrecision(int decimals)
        {
            DecimalPrecision = decimals;
        }

        /// <summary>
        /// Marks the study's last value on its panel's price scale (<see cref="OnSetLastClose"/>)
        /// while it shows a value marker; takes the mark off otherwise.
        /// </summary>
        public void ApplyLastClose()
        {
            if (Panel == null)
            {
                return;
            }

            var last = RecordCount == 0 ? double.NaN : this[RecordCount - 1];
            if (!ShowValueMarker || double.IsNaN(last) || !GetVisibilityState(SeriesVisibility.Canvas))
            {
                Panel.RemoveLastClose(FullName);
                return;
            }

            OnSetLastClose(last, CanShowColorIndicatorOnLastValueMarker ? StrokeColor as SolidColorBrush : null);
        }

        protected virtual void OnSetLastClose(double lastValue, SolidColorBrush brush)
        {
            Panel.SetLastClose(FullName, LastClose.BuildForIndicator(lastValue, brush));
        }
    }
}
