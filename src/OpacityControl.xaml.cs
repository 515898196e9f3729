/*
 * Exposes an opacity value as a dependency property, while its slider shows the matching
 * transparency percentage. Changes flow both ways through UpdateSelectedOpacity: setting the
 * property moves the slider, and moving the slider sets the property.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    public partial class OpacityControl : UserControl
    {
        public static readonly DependencyProperty SelectedOpacityProperty;
        public double SelectedOpacity
        {
            get { return (double)GetValue(SelectedOpacityProperty); }
            set { SetValue(SelectedOpacityProperty, value); }
        }

        static OpacityControl()
        {
            SelectedOpacityProperty = DependencyProperty.Register("SelectedOpacity", typeof(double), typeof(OpacityControl),
                new FrameworkPropertyMetadata(0.5, new PropertyChangedCallback(ChangeSelectedOpacity)));
        }

        public OpacityControl()
        {
            InitializeComponent();
            // Syncs the slider with the default opacity of 0.5, which places the slider at 50.
            UpdateSelectedOpacity(SelectedOpacity);
        }

        public void UpdateSelectedOpacity(double selectedOpacity)
        {
            SelectedOpacity = selectedOpacity;
            // Moves the slider only when it disagrees with the property. A change that came from
            // the slider therefore does not write back to the slider.
            if (SelectedOpacity != GetOpacity(SliderOpacity.Value))
                SliderOpacity.Value = GetTransparency(selectedOpacity);
        }

        private static void ChangeSelectedOpacity(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var opacityControl = source as OpacityControl;
            if (opacityControl != null)
                opacityControl.UpdateSelectedOpacity((double)e.NewValue);
        }

        private double GetTransparency(double opacity)
        {
            // Inverts opacity to a 0 to 100 scale. For example, opacity 0.25 gives (1 - 0.25) *
            // 100 = 75, rounded to two decimals.
            return Math.Round(((-opacity) + 1d) * 100d, 2);
        }

        private double GetOpacity(double sliderValue)
        {
            // Inverse of GetTransparency. A slider value of 75 gives 1 - 0.75 = 0.25.
            return Math.Round(1d - sliderValue / 100d, 2);
        }

        private void SliderOpacityValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var slider = sender as Slider;
            SelectedOpacity = GetOpacity(slider.Value);
        }
    }
}
