using System;
using System.Linq;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// The highest and the lowest of the study's values over its last periods, drawn as two twins
    /// while its parameters (IndicatorParameterFactory.CreateMaxMinLines) show them.
    /// </summary>
    public abstract partial class Indicator
    {
        private TwinIndicator _maxLine;
        private TwinIndicator _minLine;
        private int _maxMinPeriods;

        /// <summary>
        /// Whether the study offers max/min lines.
        /// </summary>
        public bool HasMaxMinLines { get; set; }

        /// <summary>
        /// Reads the max/min lines' parameters: puts the two lines on or takes them off.
        /// </summary>
        protected void ConfigurateMaxMinLines()
        {
            var visible = Parse.ToEnum<YesNoOption>(GetParameterValue(ParameterType.MaxMinLinesVisible)) == YesNoOption.Yes;
            _maxMinPeriods = Parse.ToInt32(GetParameterValue(ParameterType.MaxMinPeriods));
            var line = GetParameterValue(ParameterType.MaxMinLine) as LineConfig;
            if (!visible)
            {
                RemoveTwinIndicador(_maxLine);
                RemoveTwinIndicador(_minLine);
                _maxLine = _minLine = null;
                return;
            }

            _maxLine = _maxLine ?? CreateTwinIndicator(CultureResource.MAX_MIN_LINE + " +", line);
            _minLine = _minLine ?? CreateTwinIndicator(CultureResource.MAX_MIN_LINE + " -", line);
            foreach (var twin in new[] { _maxLine, _minLine })
            {
                twin.LineParams = line;
                twin.LabelVisible = false;
                twin.Reset();
            }
        }

        /// <summary>
        /// Appends at <paramref name="timeStamp"/> the highest and the lowest of the study's values
        /// from its record <paramref name="index"/> back over the lines' periods, once there are as
        /// many.
        /// </summary>
        protected void CalculateMaxMinLines(int index, DateTime timeStamp)
        {
            if (_maxLine == null || _minLine == null || index < _maxMinPeriods - 1)
            {
                return;
            }

            var values = GetValuesBeforeIndex(index, _maxMinPeriods);
            if (values.Count > 0)
            {
                _maxLine.AppendValue(timeStamp, values.Max());
                _minLine.AppendValue(timeStamp, values.Min());
            }
        }
    }
}
