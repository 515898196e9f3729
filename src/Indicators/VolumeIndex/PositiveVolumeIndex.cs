/*
 * Draws the positive volume index. It follows the same pattern as the negative index but keeps its
 * own PositiveVolumeIndexAlgorithm instead of the base class field. Each pass points the algorithm
 * at the main and volume series the base class resolved. It then computes everything or only the
 * newest data, and appends one value per record from MainIndex onward. Reset and Clear pass
 * through to the algorithm so its state stays in step with the indicator's series.
 */
using System;
using System.Security;
using System.Windows;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Commands;
using JalvaDor.Framework.Extensions;
using StockChartX_IndicatorsParameters = JalvaDor.StockChartX_IndicatorsParameters;

namespace JalvaDor.Indicators.VolumeIndex
{
    [ShortCut(System.Windows.Input.Key.G, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Alt, "Ctrl+Alt+G")]
    public class PositiveVolumeIndex : VolumeIndexIndicatorBase
    {
        #region Fields

        PositiveVolumeIndexAlgorithm _positiveVolumeIndexAlgorithm;

        #endregion Fields

        #region Constructors

        public PositiveVolumeIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_POSITIVE_VOLUME_INDEX)
        {
            _positiveVolumeIndexAlgorithm = new PositiveVolumeIndexAlgorithm();
        }

        #endregion Constructors

        #region Methods

        public override void Reset()
        {
            base.Reset();
            _positiveVolumeIndexAlgorithm.Reset();
        }

        protected override void CalculateAndDraw()
        {
            _positiveVolumeIndexAlgorithm.SetSource(MainSeries, VolumeSeries);
            // A MainIndex of zero triggers a full calculation. Any other value means earlier
            // records are already appended, so only an incremental update runs.
            if (MainIndex == 0)
                _positiveVolumeIndexAlgorithm.Calculate(short.MaxValue);
            else
                _positiveVolumeIndexAlgorithm.Update();

            while (MainIndex < MainSeries.RecordCount)
            {
                AppendValue(MainSeries.GetTimeStamp(MainIndex), _positiveVolumeIndexAlgorithm[MainIndex], false);
                MoveNext();
            }

            // Leaving MainIndex on the last record makes the next pass redo that record instead of
            // starting after it.
            if (MainIndex > 0)
                MainIndex--;
        }

        /// <summary>
        /// The algorithm is cleared together with the indicator so neither keeps results from an
        /// earlier source series.
        /// </summary>
        internal override void Clear()
        {
            base.Clear();
            _positiveVolumeIndexAlgorithm.Clear();
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            var indicatorParameters = GetCommonParameters(CultureResource.POSITIVE_VOLUME_INDEX_LABEL, CultureResource.MENU_STUDIES_POSITIVE_VOLUME_INDEX);
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_POSITIVE_VOLUME_INDEX, indicatorParameters);
        }

        [SecuritySafeCritical]
        static PositiveVolumeIndex()
        {
            LineStudyUnlockAllCommand.StaticBlock();
        }

        #endregion Methods
    }
}
