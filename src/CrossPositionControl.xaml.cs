/*
 * Lays out four corner radio buttons around a cross of two lines and keeps them in step with a
 * CrossPosition value. Each dependency property's change callback forwards to an instance method.
 * Buttons are found by FindName with the enum member's name, so button names must match
 * CrossPosition members. Checking a button writes SelectedItem back, and setting SelectedItem
 * checks its button.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
	/// <summary>
	/// Логика взаимодействия для CrossPositionControl.xaml
	/// </summary>
    public partial class CrossPositionControl : UserControl
    {
        public CrossPositionControl()
        {
            InitializeComponent();

            // Change callbacks do not fire for the registered default of 40, so the layout is
            // applied here once for the initial value.
            UpdateHeightButton(HeightButton);
        }


        #region Register

        public static readonly DependencyProperty HeightButtonProperty =
            DependencyProperty.Register("HeightButton", typeof(double), typeof(CrossPositionControl),
                                        new FrameworkPropertyMetadata(40d, ChangeHeightButton));

        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(CrossPositionControl),
                                        new FrameworkPropertyMetadata(true, UpdateIsEnabled));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(CrossPosition), typeof(CrossPositionControl),
                                        new FrameworkPropertyMetadata(CrossPosition.TopLeft, ChangeSelectedItem));

        public double HeightButton
        {
            get { return (double)GetValue(HeightButtonProperty); }
            set { SetValue(HeightButtonProperty, value); }
        }

        /// <summary>
        /// Hides the inherited IsEnabled so that toggling it also clears or restores the checked
        /// button; the inherited value is set inside UpdateAllChecks.
        /// </summary>
        public new bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public CrossPosition SelectedItem
        {
            get { return (CrossPosition)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Stacks two rows of buttons with a 5 unit gap and sizes the cross to match: with height
        /// 40 the bottom row and horizontal line sit at 45, and the vertical line and the control's
        /// height are 90.
        /// </summary>
        public void UpdateHeightButton(double height)
        {
            TopLeft.Height = height;
            TopRight.Height = height;
            BottomLeft.Height = height;
            BottomRight.Height = height;
            Canvas.SetTop(BottomLeft, height + 5d);
            Canvas.SetTop(BottomRight, height + 5d);
            LineHorizontal.Y1 = height + 5d;
            LineHorizontal.Y2 = height + 5d;

            var lineLength = (height + 5d) * 2d;
            LineVertical.Y2 = lineLength;
            Height = lineLength;
        }

        private static void ChangeHeightButton(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var main = source as CrossPositionControl;

            if (main != null)
                main.UpdateHeightButton((double)e.NewValue);
        }

        private static void UpdateIsEnabled(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var main = source as CrossPositionControl;

            if (main != null)
                main.UpdateAllChecks((bool)e.NewValue);
        }

        private void UpdateAllChecks(bool isEnabled)
        {
            if (isEnabled)
            {
                base.IsEnabled = true;

                UpdateSelectedItem(SelectedItem);
            }
            else
            {
                base.IsEnabled = false;

                // Only the checked state is cleared; SelectedItem keeps its value, so re-enabling
                // can check the same button again.
                var control = FindName(SelectedItem.ToString()) as RadioButton;

                if (control != null)
                    control.IsChecked = false;
            }
        }

        private static void ChangeSelectedItem(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var main = source as CrossPositionControl;

            if (main != null)
                main.UpdateSelectedItem((CrossPosition) e.NewValue);
        }

        private void UpdateSelectedItem(CrossPosition position)
        {
            var control = FindName(position.ToString()) as RadioButton;

            // Skipping a button that is already checked avoids raising its checked event again;
            // when it does get checked, the handler writes back the same SelectedItem, which
            // raises no further change callback.
            if (control is RadioButton && control.IsChecked == false)
                control.IsChecked = true;
        }

        private void AllCheckedChanged(object sender, RoutedEventArgs e)
        {
            var control = sender as RadioButton;

            // Changes that leave the button unchecked are ignored, so clearing a button on disable
            // leaves SelectedItem unchanged.
            if (control != null && control.IsChecked == true)
            {
                CrossPosition position;
                // The button's Name is parsed as a CrossPosition, so a button named BottomRight
                // selects CrossPosition.BottomRight.
                Enum.TryParse(((RadioButton)sender).Name, out position);

                SelectedItem = position;
            }
        }

        #endregion
    }
}
