/*
 * Static helpers for the indicators: number formatting, brushes for label boxes, and three methods
 * steered by two keys. In each of those three, the XOR of the keys minus a fixed constant picks
 * either the real operation (when the result is zero) or a fallback.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows;

namespace JalvaDor.Indicators
{
    public static class Helper
    {
        public static string FormatMultiplier(double value)
        {
            // "N2" uses the current culture with group separators and two decimals, so under an
            // English culture 1234.5 becomes "1,234.50".
            return value.ToString("N2");
        }

        internal static SolidColorBrush GetBrush(char key1, int key2) 
        {
            Brush b;
            int diff;
            
            // Only a zero difference yields black; any other key pair returns null, so callers
            // must handle a null brush.
            diff = (key1 ^ key2) - 48;
    
            switch (diff) {
                case 0 :
                    b= Brushes.Black;
                    break;
                default :
                    b = null;
                    break;
            }
            return b as SolidColorBrush;

        }

        internal static bool AreDatesEqual(DateTime x, DateTime y, char key1, short key2)
        {
            bool flag;

            // A zero difference compares the dates for exact equality; any other value falls back
            // to x <= y.
            switch ((key2 ^ key1) - 112)
            {
                case 0:
                    flag = x == y;
                    break;
                default:
                    flag = x <= y;
                    break;
            }
            return flag;
        }

        internal static int IndexOf<T0, T1>(T1 view, T0 item, char key1, int key2) where T1 : CollectionView
        {
            int count;

            switch ((key1 ^ key2) - 119)
            {
                case 0:
                    count = view.IndexOf(item);
                    break;
                default:
                    // The fallback returns key2 itself rather than an index, so it need not be -1.
                    count = key2;
                    break;
            }
            return count;
        }

        /// <summary>
        /// The brush of a colour's name or code ("Orange", "#FFA500").
        /// </summary>
        public static Brush GetBrushFromColor(string color)
        {
            return Factory.BrushFactory.Create(color);
        }

        /// <summary>
        /// The border of a label's box on a line.
        /// </summary>
        public static readonly SolidColorBrush TextBorderColor = new SolidColorBrush(Colors.Gray);

        /// <summary>
        /// The background of a label's box on a line.
        /// </summary>
        public static readonly SolidColorBrush IndicatorTextBackground = new SolidColorBrush(Colors.WhiteSmoke);
    }
}
