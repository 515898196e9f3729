/*
 * Pins a GridView column's width: every value assigned to Width is coerced to FixedWidth, so
 * resizing the column has no effect, and changing FixedWidth re-runs that coercion.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
    {
    public class FixedWidthColumn : GridViewColumn
    {
        public static readonly DependencyProperty FixedWidthProperty;

        public double FixedWidth
        {
            get => (double)GetValue(FixedWidthProperty);
            set => SetValue(FixedWidthProperty, value);
        }

        static FixedWidthColumn()
            {
            // The default of NaN makes the coerced Width NaN too, which a GridViewColumn treats as
            // auto width until FixedWidth is set.
            FixedWidthProperty = DependencyProperty.Register("FixedWidth", typeof(double), typeof(FixedWidthColumn),
                                                             new FrameworkPropertyMetadata(double.NaN,
                                                                                           OnFixedWidthChanged));

            // Overriding the metadata for this type only adds the coerce callback, so every Width
            // value passes through OnCoerceWidth.
            GridViewColumn.WidthProperty.OverrideMetadata(typeof(FixedWidthColumn),
                                                  new FrameworkPropertyMetadata((PropertyChangedCallback)null, OnCoerceWidth));
            }

        private static object OnCoerceWidth(DependencyObject o, object baseValue)
            {
            FixedWidthColumn header = o as FixedWidthColumn;

            if (header is FixedWidthColumn)
                {
                return header.FixedWidth;
                }

            return 0d;
            }

        private static void OnFixedWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
            {
            FixedWidthColumn header = o as FixedWidthColumn;

            if (header != null)
                {
                // Without this call, Width would keep its previously coerced value until something
                // else set it.
                header.CoerceValue(GridViewColumn.WidthProperty);
                }
            }
        }
    }
