using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// A moving average over the study's own values, drawn as its twin
    /// (<see cref="MovingAverageIndicador"/>), as its parameters of an additional moving average
    /// (MovingAverageParameterFactory.CreateAddictionalMovingAverage) set it: read them
    /// (<see cref="GetMovingAverageIndicatorParameters"/>), put the line on
    /// (<see cref="InsertMovingAverageIndicator"/>), calculate it over the study's values and append
    /// it by record.
    /// </summary>
    public abstract partial class Indicator
    {
        private MovingAverageType _movingAverageType;
        private int _movingAveragePeriods;
        private double _movingAverageShift;
        private LineConfig _movingAverageLine;
        private string _movingAverageLabel;
        private MovingAverageBase _movingAverage;

        /// <summary>
        /// The line of the moving average over the study; null while it has none.
        /// </summary>
        public TwinIndicator MovingAverageIndicador { get; private set; }

        public bool MovingAverageIndicatorIsVisible
        {
            get { return MovingAverageIndicador != null; }
        }

        /// <summary>
        /// Whether the moving average may take the study's last values only.
        /// </summary>
        protected bool CanUpdateMovingAverage
        {
            get { return _movingAverage != null && _movingAverage.IsCalculated; }
        }

        /// <summary>
        /// Reads the kind, periods, shift and line of the moving average over the study; its line
        /// is shown as <paramref name="label"/> and the average's name.
        /// </summary>
        protected void GetMovingAverageIndicatorParameters(string label)
        {
            _movingAverageType = Parse.ToEnum<MovingAverageType>(GetParameterValue(ParameterType.AdditionalMovingAverage));
            _movingAveragePeriods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriodsMM));
            _movingAverageShift = Parse.ToDouble(GetParameterValue(ParameterType.ptShiftMM));
            _movingAverageLine = GetParameterValue(ParameterType.MovingAverageLine) as LineConfig;
            _movingAverageLabel = label;
        }

        /// <summary>
        /// As <see cref="GetMovingAverageIndicatorParameters(string)"/>, the line shown as the name
        /// of <paramref name="parameterType"/>.
        /// </summary>
        protected void GetMovingAverageIndicatorParameters(ParameterType parameterType)
        {
            GetMovingAverageIndicatorParameters(GetParamName(parameterType));
        }

        /// <summary>
        /// As <see cref="GetMovingAverageIndicatorParameters(string)"/>, the line shown as the
        /// caption of id <paramref name="label"/> (a hidden text, kept as its id).
        /// </summary>
        protected void GetMovingAverageIndicatorParameters(int label)
        {
            GetMovingAverageIndicatorParameters(label.ToString());
        }

        /// <summary>
        /// As <see cref="GetMovingAverageIndicatorParameters(string)"/> with no label; the line is
        /// <paramref name="line"/> where the study's parameters give none.
        /// </summary>
        protected void GetMovingAverageIndicatorParameters(LineConfig line)
        {
            GetMovingAverageIndicatorParameters(string.Empty);
            _movingAverageLine = _movingAverageLine ?? line;
        }

        /// <summary>
        /// Puts the moving average over the study on, as its twin at <paramref name="order"/> among
        /// the labels, unless its kind is none.
        /// </summary>
        protected void InsertMovingAverageIndicator(int order = 0)
        {
            if (_movingAverageType == MovingAverageType.None)
            {
                return;
            }

            if (_movingAverage == null || _movingAverage.Type != _movingAverageType)
            {
                _movingAverage = MovingAverageFactory.Create(_movingAverageType);
            }

            _movingAverage.Periods = _movingAveragePeriods;
            _movingAverage.Shift = _movingAverageShift;
            MovingAverageIndicador = CreateTwinIndicator((_movingAverageLabel + " " + _movingAverage.Label).Trim(), _movingAverageLine);
            MovingAverageIndicador.InternalOrder = order;
        }

        protected void RemoveMovingAverageIndicator()
        {
            RemoveTwinIndicador(MovingAverageIndicador);
            MovingAverageIndicador = null;
        }

        /// <summary>
        /// Drops the moving average's values, so it is calculated over again.
        /// </summary>
        protected void ResetMovingAverageIndicator()
        {
            if (_movingAverage != null)
            {
                _movingAverage.Reset();
            }

            if (MovingAverageIndicador != null)
            {
                MovingAverageIndicador.Reset();
            }
        }

        /// <summary>
        /// Calculates the moving average over <paramref name="values"/>, the study's values with a
        /// value; over the last ones only when <paramref name="update"/> and it has been calculated.
        /// </summary>
        protected void CalculateMovingAverageIndicator(string name, IList<double> values, bool update)
        {
            if (_movingAverage == null || MovingAverageIndicador == null)
            {
                return;
            }

            _movingAverage.SetSource(values);
            if (update)
            {
                _movingAverage.Update();
            }
            else
            {
                _movingAverage.Calculate();
            }
        }

        /// <summary>
        /// Appends the moving average at record <paramref name="index"/> of
        /// <paramref name="source"/>, the values it was calculated over, once the record completes
        /// its periods.
        /// </summary>
        protected void AppendMovingAverageValue(ISeriesDataAccess source, int index)
        {
            if (_movingAverage == null || MovingAverageIndicador == null)
            {
                return;
            }

            var averageIndex = index - (_movingAverage.Periods - 1);
            if (averageIndex >= 0 && averageIndex < _movingAverage.Count)
            {
                MovingAverageIndicador.AppendValue(source.GetTimeStamp(index), CalculatingAlgorithmsUtils.Shift(_movingAverage[averageIndex], _movingAverage.Shift));
            }
        }

        /// <summary>
        /// Sets the moving average at record <paramref name="index"/> of <paramref name="source"/>:
        /// by record as <see cref="AppendMovingAverageValue"/>, or, with <paramref name="update"/>,
        /// the average's last value, which a live value has just updated, at that last record.
        /// </summary>
        protected void UpdateMovingAverageValue(ISeriesDataAccess source, int index, bool update)
        {
            if (!update)
            {
                AppendMovingAverageValue(source, index);
            }
            else if (_movingAverage != null && MovingAverageIndicador != null && _movingAverage.Count > 0)
            {
                MovingAverageIndicador.AppendValue(source.GetTimeStamp(index), CalculatingAlgorithmsUtils.Shift(_movingAverage[_movingAverage.Count - 1], _movingAverage.Shift));
            }
        }

        /// <summary>
        /// Calculates the moving average over all the study's values and appends it.
        /// </summary>
        protected void UpdateAdditionalMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
            {
                return;
            }

            var values = new NotNullSeriesDataAccess(this);
            CalculateMovingAverageIndicator(Name, values.NotNullValues, false);
            for (var i = 0; i < values.RecordCount; i++)
            {
                AppendMovingAverageValue(values, i);
            }
        }
    }
}
