/*
 * Extends a grid row definition with two double dependency properties giving the row's maximum and
 * minimum height as a percentage of the parent Grid's height. When either value changes, its
 * callback turns the percentage into pixels from the Grid's current ActualHeight and writes it to
 * MaxHeight or MinHeight. The pixel value is computed only at the moment the percentage changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace JalvaDor.Controls
{
    public class CustomRowDefinition : RowDefinition
    {
        #region Dependency Property
        /// <summary>
        /// The maximum height percentage property.
        /// </summary>
        public static readonly DependencyProperty MaxHeightPercentageProperty =
           DependencyProperty.Register(ColorExtensions.Ⴈ(null, 724109068, 6, 25), typeof(double), typeof(CustomRowDefinition), new UIPropertyMetadata(0.0d, OnMaxHeightPercentageCallBack));
        /// <summary>
        /// The minimum height percentage property.
        /// </summary>
        public static readonly DependencyProperty MinHeightPercentageProperty =
            DependencyProperty.Register(Commands.RelatedNewsMenuCommand.Ⴀ(7845609, 15, 7L, 4), typeof(double), typeof(CustomRowDefinition), new UIPropertyMetadata(0.0d, OnMinHeightPercentageCallBack));
        #endregion Dependency Property

        /// <summary>
        /// Percentage of the parent Grid's ActualHeight; assigning it runs
        /// OnMaxHeightPercentageCallBack.
        /// </summary>
        public double MaxHeightPercentage
        {
            get { return (double)GetValue(MaxHeightPercentageProperty); }
            set { SetValue(MaxHeightPercentageProperty, value); }
        }

        /// <summary>
        /// Gets/sets the minimum height percentage field.
        /// </summary>
        public double MinHeightPercentage
        {
            get { return (double)GetValue(MinHeightPercentageProperty); }
            set { SetValue(MinHeightPercentageProperty, value); }
        }

        /// <summary>
        /// Converts the new percentage to a pixel MaxHeight; any case it skips leaves the existing
        /// MaxHeight as it was.
        /// </summary>
        public static void OnMaxHeightPercentageCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomRowDefinition rowDefinition = d as CustomRowDefinition;
            double parameterValue = (double)e.NewValue;
            // Zero or negative values are ignored, so the registered default of 0.0 never
            // overwrites MaxHeight.
            if (parameterValue > 0.0d)
            {
                System.Windows.Controls.Grid parent;
                parent = rowDefinition.Parent as System.Windows.Controls.Grid;
                // A row not yet placed in a Grid has no height to scale against and is skipped.
                if (parent is System.Windows.Controls.Grid)
                {
                    var value = parent.ActualHeight;
                    // Before layout ActualHeight is 0, and skipping it avoids writing a zero pixel
                    // limit. Example: ActualHeight 400 and percentage 25 give 400 * 0.25 = 100
                    // pixels.
                    if (value > 0.0)
                    {
                        // Set the pixel value
                        rowDefinition.MaxHeight = parent.ActualHeight * (parameterValue / 100.0d);
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as the maximum callback but sets MinHeight; a 600-pixel Grid with 10 gives
        /// 60 pixels.
        /// </summary>
        public static void OnMinHeightPercentageCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomRowDefinition rowDefinition = d as CustomRowDefinition;
            double parameterValue = (double)e.NewValue;
            if (parameterValue > 0.0d)
            {
                Panel parent;
                parent = rowDefinition.Parent as System.Windows.Controls.Grid;
                if (parent is System.Windows.Controls.Grid)
                {
                    var value = (parent as System.Windows.Controls.Grid).ActualHeight;
                    if (value > 0.0)
                    {
                        // Set the pixel value
                        rowDefinition.MinHeight = (parent as System.Windows.Controls.Grid).ActualHeight * (parameterValue / 100.0d);
                    }
                }
            }
        }
    }
}
