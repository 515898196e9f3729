/*
 * Extension helpers turn loose values such as strings, boxed objects and DataRow fields into
 * doubles, booleans, integers, dates, decimals and enums. When parsing fails they return a
 * fallback value (NaN, false, 0, DateTime.MinValue or default) instead of throwing. The data-table
 * helpers read row fields and look up rows by key, logging any exception through Logger and
 * returning a default. GetRootVisual finds the StockChartX hosting a UI element and keeps it in a
 * static field that later calls reuse.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace JalvaDor
{
    public static class Parse
    {
        /// <summary>
        /// Cache shared by all GetRootVisual calls; it is reused only while its dispatcher matches
        /// the caller's, so an element on another UI thread triggers a new scan.
        /// </summary>
        private static StockChartX _chart;

        /// <summary>
        /// Parses with the current culture; unlike ToInt32, failure yields NaN rather than 0, so
        /// "abc" (NaN) can be told apart from "0" (0.0). Check the result with IsValid.
        /// </summary>
        public static double ToDouble(this string text)
        {
            double result = 0.0;

            if (double.TryParse(text, out result))
            {
                return result;
            }

            return double.NaN;
        }

        public static double ToDouble(this object text)
        {
            double result = 0.0;

            if (text == null)
            {
                return double.NaN;
            }

            if (double.TryParse(text.ToString(), out result))
            {
                return result;
            }

            return double.NaN;
        }

        public static bool IsValid(this double value)
        {
            if (double.IsNaN(value))
            {
                return false;
            }
            if (double.IsInfinity(value))
            {
                return false;
            }

            return true;
        }

        public static bool IsExponential(this double d)
        {
            // Uses the current culture's default formatting, so 1e20 becomes "1E+20" and matches
            // the first marker.
            string strbumber = d.ToString();

            // A marker at index 0 is not counted, since the test is greater than zero.
            return new[] { "E", "Ł", "ı", "Ĺ", "Ļ" }.Any(m => strbumber.IndexOf(m, StringComparison.InvariantCultureIgnoreCase) > 0);
        }

        public static bool ToBoolean(this string text)
        {
            bool result = false;

            // Failed parsing leaves result false, so "yes" and null both give false; only "true"
            // or "false", in any letter case, are accepted.
            bool.TryParse(text, out result);
            return result;
        }

        public static bool ToBoolean(this object text)
        {
            bool result = false;

            if (text == null)
            {
                return result;
            }

            bool.TryParse((text.ToString()), out result);
            return result;
        }

        public static int ToInt32(this string text)
        {
            int result = 0;

            // On failure or overflow TryParse sets result to 0, so "3.5" and "99999999999" both
            // give 0.
            int.TryParse(text, out result);
            return result;
        }

        public static int ToInt32(this object obj)
        {
            int result = 0;

            if (obj == null)
            {
                return result;
            }

            int.TryParse((obj.ToString()), out result);
            return result;
        }

        public static DateTime ToDateTime(this string text, string formatDefinition)
        {
            DateTime result = DateTime.MinValue;

            // The text must match the format exactly under the invariant culture, and AssumeLocal
            // treats a value without an offset as local time. On failure the result is
            // DateTime.MinValue.
            DateTime.TryParseExact(text, formatDefinition, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out result);
            return result;
        }

        public static decimal ToDecimal(this double value)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values beyond
            // decimal's range, so check IsValid first.
            return Convert.ToDecimal(value);
        }

        public static DateTime ToDateTime(this object value)
        {
            DateTime result = DateTime.MinValue;

            if (value == null)
            {
                return result;
            }

            if (string.IsNullOrEmpty(value.ToString()))
            {
                return result;
            }

            object strDate = (value.ToString());

            // Parses with the current culture; unparseable text leaves DateTime.MinValue, the same
            // value returned for null or empty input.
            DateTime.TryParse((string)strDate, out result);
            return result;
        }

        public static T ToEnum<T>(this string text) where T : struct
        {
            T result = default(T);

            // Enum.TryParse here is case-sensitive and also accepts numeric text such as "2", even
            // when no member has that value.
            if (Enum.TryParse(text, out result))
            {
                return result;
            }

            // Names that Enum.TryParse rejects are passed to CultureEnumConverter, and its result
            // is returned without further checks.
            var converter = new CultureEnumConverter(typeof(T));

            result = converter.ConvertFrom<T>(null, null, text);
            return result;
        }

        public static T ToEnum<T>(this object obj) where T : struct
        {
            T result = default(T);

            if (obj == null)
            {
                return result;
            }

            return Parse.ToEnum<T>(obj.ToString());
        }

        public static StockChartX GetRootVisual(this UIElement element)
        {
            if (element == null)
            {
                return null;
            }
            // Dispatchers are compared by hash code; a match returns the cached chart without
            // scanning the window sources.
            if (_chart != null && _chart.Dispatcher.GetHashCode() == element.Dispatcher.GetHashCode())
            {
                return _chart;
            }
            // Scans every presentation source; only a window-hosted one whose root visual is a
            // StockChartX on the element's dispatcher stops the loop.
            foreach (object source in PresentationSource.CurrentSources)
            {
                var hwndSource = source as HwndSource;
                if (hwndSource == null)
                {
                    continue;
                }
                _chart = hwndSource.RootVisual as StockChartX;
                if (_chart != null && _chart.Dispatcher.GetHashCode() == element.Dispatcher.GetHashCode())
                {
                    break;
                }
            }

            return _chart;
        }

        public static T TryField<T>(this DataRow row, string columnName)
        {
            T result = default(T);

            try
            {
                // Field<T> throws for a missing column or a value that can't be cast, such as
                // DBNull read as a non-nullable int; the exception is logged and default(T) is
                // returned.
                result = row.Field<T>(columnName);
            }
            catch (System.Exception ex)
            {
                Logger.WriteEntry(ex);
            }

            return result;
        }

        public static bool HasPrimaryKey(this DataTable table)
        {
            if (table.PrimaryKey == null)
            {
                return false;
            }
            if (table.PrimaryKey.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// If the table has no primary key, this sets its first column as the key and leaves it
        /// set, so the table is changed for every later caller. If the first column holds
        /// duplicate or null values, no key is set and null is returned. Returns null when the key is not found.
        /// </summary>
        public static DataRow TryFind(this DataTable table, object keySearch)
        {
            DataRow result = default(DataRow);

            // A table that already has a key, even a multi-column one, is searched as is; Find
            // with a single value on a composite key throws and is caught below.
            if (table.HasPrimaryKey() == false)
            {
                if (table.Columns.Count == 0)
                {
                    return null;
                }

                DataColumn[] firstKey = new DataColumn[1];

                firstKey[0] = table.Columns[0];
                // Füge dem Table der Spalte als ersten Primärschlüssel ein.
                try
                {
                    table.PrimaryKey = firstKey;
                }
                catch (System.Exception ex)
                {
                    Logger.WriteEntry(ex);
                    // Clears the key so the table stays keyless after the failed assignment.
                    table.PrimaryKey = null;
                    return null;
                }
            }
            try
            {
                // Any exception from Find, such as a key value of the wrong type, is logged and
                // null is returned.
                result = table.Rows.Find(keySearch);
            }
            catch (System.Exception ex)
            {
                Logger.WriteEntry(ex);
            }

            return result;
        }
    }
}
