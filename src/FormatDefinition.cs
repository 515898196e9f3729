/*
 * Holds the format strings used to show numbers, dates and times, and turns double values into
 * display text. GetFormattedValue chooses a path from SeriesDisplayFormatType: a caller-supplied
 * pattern, the two-digit numeric pattern from GetFormat, or the scaled quantity path.
 * GetQuantityFormattedValue divides large magnitudes by 1000 repeatedly and appends the suffix at
 * the matching index of _listLetterScale, so the order of that list decides which suffix each
 * magnitude gets. The formatting calls here pass no culture, so output follows the current
 * culture.
 */
namespace JalvaDor
{
    using System;
    using System.Collections.Generic;

    public static class FormatDefinition
    {
        #region Constants

        public const string DefaultCulture = "pt-BR";
        public const string NaNSymbol = "NaN";

        // Hexadecimal format.
        public const string HexadecimalFormat = "X2";

        // Numeric formats.
        public const string NumericalNoDigitFormat = "n0";
        public const string NumericalOneDigitFormat = "n1";
        public const string NumericalTwoDigitFormat = "n2";
        public const string NumericalThreeDigitFormat = "n3";
        public const string NumericalFourDigitFormat = "n4";
        public const string NumericalFiveDigitFormat = "n5";
        public const string NumericalSixDigitFormat = "n6";

        // Regular expressions for dates.
        public const string RegexDayFormat = @"(dd|d)";
        public const string RegexMonthFormat = @"(MM|M)";

        // Regular expressions for times.
        public const string RegexHourFormat = @"(hh|h)";
        public const string RegexMinuteFormat = @"(mm|m)";

        // Date formats.
        public const string ShortDayFormat = "dd";
        /// <summary>
        /// The "%" prefix lets the single custom specifier "d" be read as day of month instead of
        /// the standard short-date format "d".
        /// </summary>
        public const string TinyDayFormat = "%d";
        public const string ShortMonthFormat = "MM";
        public const string ShortYearFormat = "yy";

        // Time formats.
        public const string ShortHourFormat = "hh";
        public const string TinyHourFormat = "h t";
        public const string ShortMinuteFormat = "mm";
        public const string ShortSecondFormat = "ss";

        // Mixed formats (date/time).
        public const string ShortDateFormat = "d";
        public const string ShortTimeFormat = "t";
        /// <summary>
        /// Composes "MM/dd"; in a custom date pattern the "/" is replaced by the culture's date
        /// separator.
        /// </summary>
        public const string ShortMonthDayFormat = ShortMonthFormat + "/" + ShortDayFormat;
        public const string AbreviatteMonthFormat = "MMM";
        public const string LongMonthFormat = "MMMM";
        public const string LongYearFormat = "yyyy";
        public const string LongMonthYearFormat = "y";
        public const string LongTimeFormat = "T";
        public const string DayMonthYearFormat = ShortDayFormat + " " + LongMonthFormat + " " + LongYearFormat;
        public const string DayShortMonthYearFormat = ShortDayFormat + " " + AbreviatteMonthFormat + " " + LongYearFormat;
        /// <summary>
        /// Gives "dd MMMM yyyy, HH:mm", which uses a 24-hour clock, unlike the "hh" and "h"
        /// constants above.
        /// </summary>
        public const string LongDateShortTimeFormat = ShortDayFormat + " " + LongMonthFormat + " " + LongYearFormat + ", " + @"HH:mm";
        public const string AbreviatteDateShortTimeFormat = ShortDayFormat + " " + AbreviatteMonthFormat + " " + LongYearFormat + ", " + @"HH:mm";
        public const string AbreviatteDayMonthFormat = ShortDayFormat + " " + AbreviatteMonthFormat;
        public const string AbreviatteYearMonthFormat = LongYearFormat + " " + AbreviatteMonthFormat;
        public const string AbreviatteMonthYearFormat = AbreviatteMonthFormat + " " + LongYearFormat;
        public const string ShortMonthYearFormat = ShortMonthFormat + "/" + LongYearFormat;
        public const string ShortDateTimeFormat = "g";
        public const string ShortDayTimeFormat = ShortDayFormat + ", " + @"HH:mm";
        public const string ShortYearDateTimeFormat = ShortMonthFormat + "/" + ShortDayFormat + "/" + ShortYearFormat + ", " + @"HH:mm";
        public const string MonthDayTimeFormat = ShortMonthFormat + "/" + ShortDayFormat + ", " + @"HH:mm";
        public const string FullDateTimeFormat = "G";

        // Abreviatte time formats.
        public const string AbreviatteTimeSecondFormat = "h:mm:ss t";
        public const string AbreviatteTimeFormat = "h:mm t";

        // Abreviatte date formats.
        public const string AbreviatteMonthDayYearFormat = "MMM. d, " + LongYearFormat;
        public const string AbreviatteMonthDotYearFormat = "MMM. " + LongYearFormat;

        /// <summary>
        /// Multiplies by 100 and keeps two decimals, so 0.1234 shows as about 12.34 with the
        /// culture's percent sign.
        /// </summary>
        public const string PercentFormat = "P2";

        #endregion

        #region Properties

        /// <summary>
        /// Both "," and "." become Utils.NumberDecimalSeparator, so "1,234.5" ends up with two
        /// separators and no group mark. A null value throws on the first Replace.
        /// </summary>
        public static string ReplaceDecimalSeparator(string value)
        {
            value = value.Replace(",", Utils.NumberDecimalSeparator);
            value = value.Replace(".", Utils.NumberDecimalSeparator);

            return value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a formatted string given a double value and the format type.
        /// </summary>
        /// <param name="value">Double value to be formatted.</param>
        /// <param name="formatType">Format type enumeration.</param>
        /// <returns>A formatted string.</returns>
        /// <remarks>If the format type is custom, it is necessary to specify the custom format.</remarks>
        public static string GetFormattedValue(double value, SeriesDisplayFormatType formatType)
        {
            // An empty custom format makes the Default case behave like the general "G" format.
            return GetFormattedValue(value, formatType, string.Empty);
        }

        /// <summary>
        /// Gets a formatted string given a double value and the format type.
        /// </summary>
        /// <param name="value">Double value to be formatted.</param>
        /// <param name="formatType">Format type enumeration.</param>
        /// <param name="customFormat">custom format string.</param>
        /// <returns>A formatted string.</returns>
        public static string GetFormattedValue(double value, SeriesDisplayFormatType formatType, string customFormat)
        {
            switch (formatType)
            {
                // Default and Custom give the same result; the only difference is which overload
                // callers are expected to use.
                case SeriesDisplayFormatType.Default: return value.ToString(customFormat);
                case SeriesDisplayFormatType.Quantity: return GetQuantityFormattedValue(value);
                // Numeric always uses GetFormat(2), which is "n2", whatever precision the caller
                // may want.
                case SeriesDisplayFormatType.Numeric: return value.ToString(GetFormat(2));
                case SeriesDisplayFormatType.Custom: return value.ToString(customFormat);
                default: return value.ToString();
            }
        }

        /// <summary>
        /// Returns a format according to digit precision.
        /// </summary>
        /// <param name="decimalPrecision">Value indicating number of digits. (0 to 6).</param>
        /// <returns>format string.</returns>
        public static string GetFormat(int? decimalPrecision)
        {
            // A missing precision and an out-of-range one, such as 9 or -1, both fall back to
            // "n2".
            if (decimalPrecision == null)
            {
                return NumericalTwoDigitFormat;
            }

            if (decimalPrecision >= 0 && decimalPrecision <= 6)
            {
                switch (decimalPrecision.Value)
                {
                    case 0: return NumericalNoDigitFormat;
                    case 1: return NumericalOneDigitFormat;
                    case 2: return NumericalTwoDigitFormat;
                    case 3: return NumericalThreeDigitFormat;
                    case 4: return NumericalFourDigitFormat;
                    case 5: return NumericalFiveDigitFormat;
                    case 6: return NumericalSixDigitFormat;
                }
            }

            return NumericalTwoDigitFormat;
        }

        #endregion

        private static string GetQuantityFormattedValue(double value)
        {
            double absoluteValue = Math.Abs(value);

            const double Thousand = 1000;

            // Values up to 1000 in magnitude, including 1000 itself, are printed unscaled in
            // general format.
            if (absoluteValue <= Thousand)
            {
                return value.ToString("");
            }

            // The index starts at 0 for thousands because the first division is already done. For
            // 2,500,000 the loop runs once, giving 2.5 and index 1.
            int letterScaleIndex = 0;
            double valueToFormat = absoluteValue / Thousand;
            while (valueToFormat >= Thousand)
            {
                valueToFormat /= Thousand;
                letterScaleIndex++;
            }

            // With five suffixes, a magnitude of 1e18 or more reaches index 5 and yields an empty
            // string instead of a number.
            if (letterScaleIndex >= _listLetterScale.Count)
            {
                return string.Empty;
            }

            // Max fraction digits according to order magnitude.
            int precision;

            // Fewer decimals as the scaled value grows keeps about three significant digits: 2.5
            // gives "2.50", 25.3 gives "25.3", 253 gives "253".
            if (valueToFormat >= 100)
            {
                precision = 0;
            }
            else if (valueToFormat >= 10)
            {
                precision = 1;
            }
            else if (valueToFormat >= 1)
            {
                precision = 2;
            }
            else
            {
                precision = 0;
            }

            // The sign is put back after scaling, since the loop and the precision checks work on
            // the absolute value.
            valueToFormat *= (value < 0) ? -1 : 1;

            // For 2,500,000 this produces "2.50" followed by _listLetterScale[1].
            return valueToFormat.ToString("F" + precision.ToString()) + _listLetterScale[letterScaleIndex];
        }

        /// <summary>
        /// The position of each entry is its magnitude step: index 0 is used for thousands, and
        /// each later index covers 1000 times more.
        /// </summary>
        private static List<string> _listLetterScale = new List<string>
            {
                 FormatPriceConverter.String0,
                 UneditableConverter.String2,
                 FormatPriceConverter.String1,
                 Commands.RelatedNewsMenuCommand.String4,
                 RequestContext.String5
            };
    }
}
