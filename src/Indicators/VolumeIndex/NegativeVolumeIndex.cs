/*
 * Draws the negative volume index for a chart panel. On each calculation pass the base class
 * resolves the price and volume series. CalculateAndDraw then feeds both into the
 * NegativeVolumeIndexAlgorithm held in the base class field and appends each computed value to
 * this indicator's series.
 */
using System;
using System.Security;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Commands;
using JalvaDor.Framework.Extensions;
using StockChartX_IndicatorsParameters = JalvaDor.StockChartX_IndicatorsParameters;

namespace JalvaDor.Indicators.VolumeIndex
{
    [ShortCut(System.Windows.Input.Key.E, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Alt, "Ctrl+Alt+E")]
    public class NegativeVolumeIndex : VolumeIndexIndicatorBase
    {
        #region Constructors

        public NegativeVolumeIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_NEGATIVE_VOLUME_INDEX)
        {
            _calculatingAlgorithm = new NegativeVolumeIndexAlgorithm();
        }

        #endregion Constructors

        #region Methods

        public override void Reset()
        {
            base.Reset();
            _calculatingAlgorithm.Reset();
        }

        protected override void CalculateAndDraw()
        {
            _calculatingAlgorithm.SetSource(MainSeries, VolumeSeries);
            // A zero MainIndex means nothing has been appended yet, so the whole series is
            // computed. Later passes only update the algorithm with newer data.
            if (MainIndex == 0)
                _calculatingAlgorithm.Calculate(short.MaxValue);
            else
                _calculatingAlgorithm.Update();

            while (MainIndex < MainSeries.RecordCount)
            {
                AppendValue(MainSeries.GetTimeStamp(MainIndex), _calculatingAlgorithm[MainIndex], false);
                MoveNext();
            }

            // This steps back one record so the next pass starts again at the last record. For
            // example, with 100 records the loop stops at 100 and MainIndex becomes 99.
            if (MainIndex > 0)
                MainIndex--;
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            var indicatorParameters = GetCommonParameters(CultureResource.NEGATIVE_VOLUME_INDEX_LABEL, CultureResource.MENU_STUDIES_NEGATIVE_VOLUME_INDEX);
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_NEGATIVE_VOLUME_INDEX, indicatorParameters);
        }

        [SecuritySafeCritical]
        static NegativeVolumeIndex()
        {
            LineStudyUnlockAllCommand.StaticBlock();
        }

        #endregion Methods
    }
}
