/*
 * Translates between line-pattern enum values and WPF dash arrays for binding, in both directions.
 * GetInstance hands out one shared instance, and both directions read one lazily built table, so
 * editing that table changes both what Convert produces and what ConvertBack can recognise.
 */
using JalvaDor.Indicators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using JalvaDor.Extensions;

namespace JalvaDor
{
    public class StrokeTypeConverter : IValueConverter
    {
        /// <summary>
        /// Dictionary of lists used by combobox in Stroke Type dialog.
        /// </summary>
        private static Dictionary<LinePattern, DoubleCollection> _lstPattern;

        private static StrokeTypeConverter _converter;

        /// <summary>
        /// Built on first read; None and Solid map to null, and Dash_Dot and DashDot share one
        /// array, so ConvertBack cannot tell those two apart.
        /// </summary>
        private static Dictionary<LinePattern, DoubleCollection> LstPattern
        {
            get
            {
                if (_lstPattern == null)
                {
                    _lstPattern = new Dictionary<LinePattern, DoubleCollection>();
                    _lstPattern.Add(LinePattern.Dash, new DoubleCollection { 4, 3 });
                    _lstPattern.Add(LinePattern.Dash_Dot, new DoubleCollection { 4, 2, 1, 2 });
                    _lstPattern.Add(LinePattern.DashDot, new DoubleCollection { 4, 2, 1, 2 });
                    _lstPattern.Add(LinePattern.Dot, new DoubleCollection { 1, 2 });
                    _lstPattern.Add(LinePattern.None, null);
                    _lstPattern.Add(LinePattern.Solid, null);
                }

                return _lstPattern;
            }
        }

        private StrokeTypeConverter()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same one afterwards.
        /// </summary>
        public static StrokeTypeConverter GetInstance()
        {
            StrokeTypeConverter tmpConverter = _converter;
            if (tmpConverter == null)
            {
                _converter = new StrokeTypeConverter();
            }
            return _converter;
        }

        /// <summary>
        /// A pattern missing from the table makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public DoubleCollection Convert(LinePattern linePattern)
        {
            return LstPattern[linePattern];
        }

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            LinePattern linePattern = Parse.ToEnum<LinePattern>(value);
            // A pattern whose numeric value is zero is replaced by Solid, so it yields a null
            // array.
            if (System.Convert.ToInt32(linePattern) == 0) linePattern = LinePattern.Solid;
            return LstPattern[linePattern];
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            LinePattern linePattern = LinePattern.Solid;
            DoubleCollection doubleCollection = value as DoubleCollection;

            // A null value, or one that is not a DoubleCollection, falls back to Solid.
            if (doubleCollection == null)
            {
                return linePattern;
            }
            else
            {
                foreach (KeyValuePair<LinePattern, DoubleCollection> aux in LstPattern)
                {
                    // Entries with null arrays are skipped, so None is never returned; {1,2} gives
                    // Dot, {4,3} gives Dash, and {5,5} matches nothing and ends as Solid.
                    if (aux.Value != null && ((DoubleCollection)value).SequenceEqual(aux.Value))
                    {

                        return aux.Key;
                    }
                }
            }
            return linePattern;
        }
    }
}
