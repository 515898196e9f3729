/*
 * Wraps a symbol as a non-main series whose only data request is made when it is first subscribed:
 * 30 daily historical bars from a begin date derived from the chart's current date. Live updates
 * passed to it are ignored.
 */
namespace JalvaDor
{
    using JalvaDor.Controls;
    using JalvaDor.Indicators;
    using JalvaDor.Scale;
    using System;
    using System.Linq;
    using System.Windows;

    public class SymbolInfoFormula : SymbolInfoBase
    {
        // Fields
        private readonly string id;

        // Methods
        public SymbolInfoFormula(string symbol, StockChartX chart) : base(symbol, chart)
        {
            // The as cast leaves the identifier null if the helper returns a non-string; ID and
            // ToString expose it as is.
            this.id = ((object) Commands.LineStudyLockUnlockAllCommand.Ⴍ(0x4b94e841, typeof(SymbolInfoEmpty), 7)) as string;
        }

        /// <summary>
        /// Empty body, so every bar and tick pushed here is dropped.
        /// </summary>
        public override void ApplyUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType eventType)
        {
        }

        public override void Subscribe()
        {
            // The state is captured before base.Subscribe, so the request below goes out only on
            // an unsubscribed-to-subscribed change; repeat calls return early.
            bool subscribed = this.Subscribed;
            base.Subscribe();
            if (subscribed || !this.Subscribed)
            {
                return;
            }
            RequestContext context = new RequestContext(this);
            DateTime currentDateTime = this.Chart.AECurrentDateTime;
            context.BeginDate = new DateTime?(Markers.MarkerBase.Ⴅ(ref currentDateTime, 110, 0x4a));
            context.NominalValues = this.Chart.ShowNominalValues;
            context.PeriodInfo = ChartPeriodInfo.Daily;
            context.RequestReason = SeriesRequestReason.HistoricalData;
            context.Limit = new int?(30);
            // The context is stored on the base before the chart is asked for the series.
            base.SetInitialContext(context);
            this.Chart.RequestSeries(context);
        }

        public override string ToString()
        {
            return string.Concat(new object[] { "[", base.Code, " for ", this.ID, "]" });
        }

        // Properties
        public override string ID
        {
            get
            {
                return this.id;
            }
        }

        public override bool IsMain
        {
            get
            {
                return false;
            }
        }

        public override bool IsRealTimeUpdate
        {
            get
            {
                return true;
            }
        }

        public override bool RequestHistoryAfterSubscription
        {
            get
            {
                // Subscribe itself already issues the historical request.
                return false;
            }
        }
    }
}
