using System;
using System.Collections.Generic;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// What the studies read beyond the main symbol's prices: the main instrument's class (which
    /// volume a study takes), and values of another symbol that arrive on their own, after the
    /// chart's calculation (<see cref="Calculate(bool)"/>, the study's values held back while many
    /// are set).
    /// </summary>
    public abstract partial class Indicator
    {
        private const string InstrumentClassKey = "instrumentclass";

        /// <summary>
        /// The values of the study's parameters and the parameters its type registered, under the
        /// names the studies compare them by.
        /// </summary>
        protected List<object> _params
        {
            get { return _parameterValues; }
        }

        protected List<IndicatorParameter> _parameters
        {
            get { return _indicatorParams; }
        }

        /// <summary>
        /// The class of the chart's main instrument as the host gives it (SymbolInfoRequested,
        /// key "instrumentclass"); an equity when it gives none.
        /// </summary>
        protected InstrumentClass GetMainInstrumentClass()
        {
            InstrumentClass instrumentClass;
            var text = ChartX.GetSymbolInfo(ChartX.MainSymbol.Code, InstrumentClassKey);
            return Enum.TryParse(text, true, out instrumentClass) ? instrumentClass : InstrumentClass.Equity;
        }

        /// <summary>
        /// The volume the study's parameters give for the main instrument's class, as the Volume
        /// study takes it; for a class with none, Unknown and the study in error.
        /// </summary>
        protected SeriesTypeOHLC GetVolumeSourceForMainInstrumentClass()
        {
            switch (GetMainInstrumentClass())
            {
                case InstrumentClass.Equity:
                    ClearError();
                    return Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSerieVolumeForEquity));
                case InstrumentClass.Commodity:
                    ClearError();
                    return Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSerieVolumeForCommodity));
                default:
                    ProcessError(CultureResource.INDICATOR_INVALID_SOURCE_VOLUME_SERIES, IndicatorErrorType.ShowErrorMessage);
                    return SeriesTypeOHLC.Unknown;
            }
        }

        /// <summary>
        /// Calculates the study; when <paramref name="update"/>, as after values that arrived on
        /// their own, its panel's labels follow and the chart is repainted.
        /// </summary>
        internal bool Calculate(bool update)
        {
            var result = TrueAction();
            if (update && ChartX != null && Panel != null)
            {
                ChartX.UpdatePanelLabels(Panel);
                ChartX.Update(true);
            }

            return result;
        }

        /// <summary>
        /// Holds back what the study's values derive (time stamps, values with a value) while many
        /// are set, until <see cref="Unfreeze"/>.
        /// </summary>
        protected void Freeze()
        {
            DataCollection.SuspendUpdate();
        }

        protected void Unfreeze()
        {
            DataCollection.ResumeUpdate();
        }

        /// <summary>
        /// Rebuilds what the study's values derive.
        /// </summary>
        protected void ResetCache()
        {
            DataCollection.ResumeUpdate();
        }
    }
}
