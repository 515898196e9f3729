using System;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    public partial class VerticalPositionControl
    {
        #region IsEnabled
        /// <summary>
        /// The <see cref="IsEnabled"/> property.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(VerticalPositionControl), new FrameworkPropertyMetadata(true, UpdateIsEnabled));

        /// <summary>
        /// Get or set if the control is enabled.
        /// </summary>
        /// <remarks>
        /// The default value of the property is true.
        /// <br/>
        /// Set to false to disable. Set to true to restore and update content.
        /// </remarks>
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        private static void UpdateIsEnabled(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as VerticalPositionControl)?.UpdateAllChecks((bool)e.NewValue);
        }

        /// <summary>
        /// base.IsEnabled is the inherited property, which this class's IsEnabled hides.
        /// </summary>
        private void UpdateAllChecks(bool isEnabled)
        {
            if (isEnabled)
            {
                base.IsEnabled = true;
                // Re-checks the stored choice, since it was cleared on disable.
                UpdateSelectedItem(SelectedItem);
            }
            else
            {
                base.IsEnabled = false;

                // The buttons are named after the enum values, so ToString finds the one for the
                // current choice; unchecking it shows no choice while disabled, but SelectedItem
                // keeps its value.
                if (FindName(SelectedItem.ToString()) is RadioButton button)
                {
                    button.IsChecked = false;
                }
            }
        }

        #endregion

        #region SelectedItem
        /// <summary>
        /// The <see cref="SelectedItem"/> property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(VerticalPosition), typeof(VerticalPositionControl), new FrameworkPropertyMetadata(VerticalPosition.Left, ChangeSelectedItem));

        /// <summary>
        /// Get or set the choosen position.
        /// </summary>
        /// <remarks>
        /// The default value of the property is left.
        /// </remarks>
        public VerticalPosition SelectedItem
        {
            get { return (VerticalPosition)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void ChangeSelectedItem(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as VerticalPositionControl)?.UpdateSelectedItem((VerticalPosition)e.NewValue);
        }

        private void UpdateSelectedItem(VerticalPosition position)
        {
            // Names "Left" and "Right" must match the enum names or nothing is found and no button
            // gets checked.
            if (FindName(position.ToString()) is RadioButton button && button.IsChecked == false)
            {
                button.IsChecked = true;
            }
        }
        #endregion

        #region All_Checked
        private void AllCheckedChanged(object sender, RoutedEventArgs e)
        {
            var button = sender as RadioButton;
            // Also raised for the button being checked only; unchecking the other one goes
            // unhandled.
            if (button?.IsChecked == true)
            {
                // Tag holds the enum name; if parsing fails, result is the enum default.
                Enum.TryParse(button.Tag.ToString(), out VerticalPosition result);
                SelectedItem = result;
            }
        }
        #endregion
        public VerticalPositionControl()
        {
            InitializeComponent();

            // The default of Left raises no change callback, so the matching button is checked
            // here.
            UpdateSelectedItem(SelectedItem);
        }
    }
}
