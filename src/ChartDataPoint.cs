/*
 * Holds one dated chart value and classifies it as a point, gap, extended-time point or the shared
 * null point. Assigning a finite Value switches the type to Point, while NaN or infinity leaves
 * the type as it was, so the constructors set Gap first and then the value. IsVisible combines the
 * type with PeriodID and the comma-separated ValidPeriods filter.
 */
using System;

namespace JalvaDor
{
    public class ChartDataPoint
    {
        #region Members

        private string _validPeriods = string.Empty;
        private double _value = double.NaN;

        public static ChartDataPoint NullPoint;

        #endregion

        #region Constructors

        static ChartDataPoint()
        {
            // The initializer first runs the default constructor, which sets Gap, and then sets
            // NullPoint. Assigning NaN afterwards keeps NullPoint because only finite values
            // switch the type to Point.
            NullPoint = new ChartDataPoint
            {
                Date = DateTime.MinValue, 
                Type = ChartPointType.NullPoint, 
                Value = double.NaN
            };
        }

        public ChartDataPoint()
            : this(DateTime.MinValue, double.NaN)
        {
        }

        public ChartDataPoint(DateTime date, double value)
        {
            Date = date;
            PeriodID = string.Empty;   
            // Gap must be set before Value: new ChartDataPoint(d, 3.5) ends as Point, while new
            // ChartDataPoint(d, double.NaN) stays Gap.
            Type = ChartPointType.Gap;
            Value = value;
        }

        #endregion

        #region Properties

        public DateTime Date { get; set; }

        public bool HasValue
        {
            get { return double.IsFinite(Value); }
        }

        public bool IsGap
        {
            get { return Type == ChartPointType.Gap; }
        }

        public bool IsExtendedTime
        {
            get { return Type == ChartPointType.ExtendedTime; }
        }

        public bool IsNull
        {
            get { return Type == ChartPointType.NullPoint; }
        }

        public bool IsVisible
        {
            get
            {
                if (IsNull)
                {
                    return false;
                }
                if (IsExtendedTime)
                {
                    return true;
                }
                // A point with an empty PeriodID, or a null or empty filter, is shown. Otherwise
                // PeriodID must equal one entry exactly: with "A,B", "B" is shown and "C" is
                // hidden.
                if (string.IsNullOrEmpty(PeriodID) || string.IsNullOrEmpty(_validPeriods))
                {
                    return true;
                }
                // ValidPeriods is the comma-separated list of the checked period ids.
                return Array.IndexOf(_validPeriods.Split(','), PeriodID) >= 0;
            }
        }

        public string PeriodID { get; set; }

        public ChartPointType Type { get; set; }

        public double Value
        {
            get { return _value; }
            set
            {
                if (double.IsFinite(value))
                {
                    Type = ChartPointType.Point;
                }
                _value = value;
            }
        }

        public string ValidPeriods
        {
            get { return _validPeriods; }
            set { _validPeriods = value; }
        }

        #endregion
    }
}
