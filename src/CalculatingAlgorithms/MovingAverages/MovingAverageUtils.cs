/*
 * Maps each of the five moving-average selector parameter types (MovingAverage and MovingAverage1
 * to MovingAverage4) to a companion parameter type: its period parameter or its line-configuration
 * parameter. Both methods switch on the same five selectors, and any other input falls through to
 * ParameterType.None.
 */
namespace JalvaDor.CalculatingAlgorithms.MovingAverages
{
    public static class MovingAverageUtils
    {
        /// <summary>
        /// Only the unnumbered MovingAverage selector maps to the ptPeriodsMM name; the numbered
        /// selectors map to PeriodsMM1 to PeriodsMM4.
        /// </summary>
        public static ParameterType GetPeriodParameterType(ParameterType value)
        {
            switch (value)
            {
                case ParameterType.MovingAverage:
                    return ParameterType.ptPeriodsMM;
                case ParameterType.MovingAverage1:
                    return ParameterType.PeriodsMM1;
                case ParameterType.MovingAverage2:
                    return ParameterType.PeriodsMM2;
                case ParameterType.MovingAverage3:
                    return ParameterType.PeriodsMM3;
                case ParameterType.MovingAverage4:
                    return ParameterType.PeriodsMM4;
            }

            // Callers get None for any non-selector input, so they need to test for it rather than
            // expect an exception.
            return ParameterType.None;
        }

        /// <summary>
        /// Follows the same selector order as GetPeriodParameterType, but returns the
        /// MovingAverageLine family.
        /// </summary>
        public static ParameterType GetLineConfigParameterType(ParameterType value)
        {
            switch (value)
            {
                case ParameterType.MovingAverage:
                    return ParameterType.MovingAverageLine;
                case ParameterType.MovingAverage1:
                    return ParameterType.MovingAverageLine1;
                case ParameterType.MovingAverage2:
                    return ParameterType.MovingAverageLine2;
                case ParameterType.MovingAverage3:
                    return ParameterType.MovingAverageLine3;
                case ParameterType.MovingAverage4:
                    return ParameterType.MovingAverageLine4;
            }

            return ParameterType.None;
        }
    }
}
