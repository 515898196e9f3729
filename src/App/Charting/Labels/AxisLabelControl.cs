/*
 * Shows one axis label as a centred TextBlock inside a khyQKWnLSxbe3m6VR5h border, with its font
 * taken from the owning chart when the control is constructed. Its properties forward straight to
 * the text block or the border, so the control keeps no state of its own besides those two.
 * FitFontSize works out a smaller font size that lets a given text fit a width, and a caller can
 * then apply that size through FontSize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.Controls;

using JalvaDor;
using UespVInitoXtHc0aHiX;
using orSD3snIsbtyqjr40Bv;

namespace App.Charting.Labels
{
    class AxisLabelControl : ContentControl
    {
        khyQKWnLSxbe3m6VR5h border;
        TextBlock textBlock;
        StockChartX chart;

        public AxisLabelControl(StockChartX owner)
        {
            chart = owner;
            // No focus rectangle is drawn around the label.
            this.FocusVisualStyle = null;

            textBlock = new TextBlock();
            textBlock.VerticalAlignment =
                VerticalAlignment.Center;
            textBlock.HorizontalAlignment =
                HorizontalAlignment.Center;
            textBlock.FontSize = chart.AxisFontSize;
            textBlock.FontFamily = chart.AxisFontFamily;
            textBlock.FontWeight = chart.AxisFontWeight;

            this.Margin = new Thickness(1.0);

            border = new khyQKWnLSxbe3m6VR5h();
            // Placement starts as None, and the Placement property can change it later.
            border.Placement = cwP6JQnAX0oXFvDeFeR.None;
            border.Child = textBlock;

            // Display formatting mode snaps glyphs to the pixel grid, which keeps small axis text
            // sharp.
            TextOptions.SetTextFormattingMode(textBlock,
                TextFormattingMode.Display);

            Content = border;
        }


        // Decrease font size to fit.
        internal Double FitFontSize(Double width, Double offset, String text, StockChartX owner)
        {
            // Replaces the stored chart with owner, so this call and later ones read the font
            // settings from it.
            chart = owner;
            // The width is measured at the full axis size and rounded after adding 0.5, so a
            // measured 41.3 becomes 42.
            Double fontSize = chart.AxisFontSize,
                textWidth = Math.Round(
                      fDBU7OFEEDYxGHVFaF9.ShapeFactory.Vv59x70TRC(text,
                      fontSize, chart.AxisFontFamily) + 0.5);

            // When the text cannot be measured, or no room is left after the offset, the full size
            // is kept.
            if (textWidth <= 0)
                return fontSize;

            Double available = width - offset;
            if (available <= 0)
                return fontSize;

            // Only text that is at least as wide as the available space gets shrunk; for example,
            // a width of 60, an offset of 10 and a text width of 42 return the axis size at once.
            if (available > textWidth)
                return fontSize;

            // The size steps down by 0.1 and the text is measured again until it fits or the size
            // reaches 0.
            while (fDBU7OFEEDYxGHVFaF9.ShapeFactory.Vv59x70TRC(text,
                fontSize, chart.AxisFontFamily) > available &&
                fontSize > 0)
            {
                fontSize -= 0.1;
            }

            // A result that rounds to 0 or below falls back to the full axis size rather than
            // hiding the label.
            return Math.Round(fontSize - 0.05, 2) <= 0 ?
                chart.AxisFontSize : Math.Round(fontSize - 0.05, 2);
        }

        // Custom props.
        public cwP6JQnAX0oXFvDeFeR Placement
        {
            get
            {
                return border.Placement;
            }
            set
            {
                border.Placement = value;
            }
        }

        public String Text
        {
            get
            {
                return textBlock.Text;
            }
            set
            {
                textBlock.Text = value;
            }
        }

        public Brush Foreground
        {
            get
            {
                return textBlock.Foreground;
            }
            set
            {
                textBlock.Foreground = value;
            }
        }

        public Brush Background
        {
            get
            {
                return border.Background;
            }
            set
            {
                border.Background = value;
            }
        }

        public Brush BorderBrush
        {
            get
            {
                return border.BorderBrush;
            }
            set
            {
                border.BorderBrush = value;
            }
        }

        /// <summary>
        /// Like Foreground and FontFamily, this property hides the ContentControl member and sets
        /// only the inner text block, not the control's own inherited value.
        /// </summary>
        public Double FontSize
        {
            get
            {
                return textBlock.FontSize;
            }
            set
            {
                textBlock.FontSize = value;
            }
        }

        /// <summary>
        /// Reads and writes the weight of the inner text block, not the control's own FontWeight.
        /// </summary>
        public FontWeight GetFontWeight()
        {
            return textBlock.FontWeight;
        }

        public void SetFontWeight(FontWeight weight)
        {
            textBlock.FontWeight = weight;
        }

        public FontFamily FontFamily
        {
            get
            {
                return textBlock.FontFamily;
            }
            set
            {
                textBlock.FontFamily = value;
            }
        }
    }
}
