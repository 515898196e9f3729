/*
 * Finds the first visual child of an ItemsControl that is of type T and whose string Tag contains
 * a given text, ignoring case.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalvaDor;
using JalvaDor.LineStudies;
using JalvaDor.PriceStyles;
using JalvaDor.Indicators;
using JalvaDor.Indicators.ZigZag;
using JalvaDor.Commands;
using JalvaDor.PaintObjects;
using JalvaDor.Chart.EventArgs;

namespace JalvaDor {
    public static class ItemsControlExtender {
        public static T GetControlByTagName<T>(this ItemsControl itemsControl, string tagName) where T : FrameworkElement {
            T result = null;
            if (itemsControl != null) {
                // Elements that are not T turn null through the as cast and are skipped below.
                var items = from child in itemsControl.GetVisualChildren()
                            where child is FrameworkElement
                            select child as T;
                foreach (T item in items) {
                    // Substring match: tagName "grid" finds Tag "PriceGrid"; with no match, result
                    // stays null.
                    if (item != null && item.Tag is string && (item.Tag as string).IndexOf(tagName, StringComparison.InvariantCultureIgnoreCase) >= 0) {
                        result = item;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
