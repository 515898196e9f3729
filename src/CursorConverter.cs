using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace JalvaDor
{
    /// <summary>
    /// implements the <see cref="IValueConverter"/> interface for <see cref="StockChartX"/> control. 
    /// Serves as the delegate of <see cref="StockChartX"/> control for default user cursor change.
    /// </summary>
    [ValueConversion(typeof(CursorState), typeof(Cursor))]
    public class CursorConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Not used.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Cursor mapping lives in ConvertBack; this direction always returns null.
            return null;
        }

        /// <summary>
        /// Delegated function of <see cref="StockChartX"/> control for default user cursor change. 
        /// Converts <see cref="CursorState"/> into actual user <see cref="Cursor"/>.
        /// </summary>
        /// <param name="value">CursorState value.</param> 
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Cursor newCursorState;

            // The unboxing cast throws if value is null or not a CursorState.
            switch ((CursorState)value)
            {
                // Delete is the only state mapped to a cursor; every other state returns null.
                case CursorState.Delete:
                    newCursorState = Cursors.Hand;
                    break;
                default:
                    // A null cursor leaves the choice of cursor to the receiving element.
                    newCursorState = null;
                    break;
            }
            return newCursorState;
        }

        #endregion
    }
}
