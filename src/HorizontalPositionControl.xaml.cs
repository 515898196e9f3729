/*
 * Presents a choice between two HorizontalPosition values as two radio buttons, named Top and
 * Bottom after the enum members, stacked on a canvas with a line between them. SelectedItem and
 * the checked radio button are kept in step both ways. A property change checks the button found
 * by the enum name, and a button becoming checked has its name parsed back into SelectedItem.
 * HeightButton drives the layout. The control's own IsEnabled blocks input by turning off hit
 * testing and clears the visible check without changing SelectedItem.
 */
namespace JalvaDor
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Control that provides a way to select a horizontal position.
    /// It consists of two radio buttons Top/Bottom and a horizontal line.
    /// </summary>
    public partial class HorizontalPositionControl : UserControl
    {
        #region Static members

        /// <summary>
        /// The default of 40 gives buttons 40 high and a control 90 high; see UpdateHeightButton.
        /// </summary>
        public static readonly DependencyProperty HeightButtonProperty =
            DependencyProperty.Register(
                "HeightButton",
                typeof(double),
                typeof(HorizontalPositionControl),
                new FrameworkPropertyMetadata(40.0, ChangeHeightButton));

        /// <summary>
        /// Registered on this control and backing the IsEnabled property below, which hides the
        /// inherited one; its callback runs UpdateAllChecks.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register(
                "IsEnabled",
                typeof(bool),
                typeof(HorizontalPositionControl),
                new FrameworkPropertyMetadata(true, UpdateIsEnabled));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                "SelectedItem",
                typeof(HorizontalPosition),
                typeof(HorizontalPositionControl),
                new FrameworkPropertyMetadata(HorizontalPosition.Top, ChangeSelectedItem));
        #endregion

        #region Instance properties

        public bool IsEnabled
        {
            get
            {
                return (Boolean)this.GetValue(IsEnabledProperty);
            }
            set
            {
                this.SetValue(IsEnabledProperty, value);
            }
        }

        public HorizontalPosition SelectedItem
        {
            get
            {
                return (HorizontalPosition)this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// Get/set height of the button.
        /// </summary>
        public double HeightButton 
        { 
            get
            {
                return (Double)this.GetValue(HeightButtonProperty);
            }

            set
            {
                this.SetValue(HeightButtonProperty, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Ctor.
        /// </summary>
        public HorizontalPositionControl()
        {
            // The named parts must exist before the updates below run. Default values never raise
            // the change callbacks, so the default selection and height are applied by hand here.
            InitializeComponent();
            UpdateSelectedItem(this.SelectedItem);
            UpdateHeightButton(this.HeightButton);
        }
        #endregion

        #region Events

        public void UpdateHeightButton(Double height)
        {
            this.Top.Height = height;
            this.Bottom.Height = height;

            // A 5 unit gap follows the top button: with height 40 the bottom button starts at 45,
            // the line sits at y 45, and the control becomes 90 high.
            Canvas.SetTop(this.Bottom, height + 5);

            this.LineHorizontal.Y1 = height + 5;

            this.LineHorizontal.Y2 = height + 5;
            this.Height = (height + 5) * 2;
        }

        private static void ChangeHeightButton(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var converter = source as HorizontalPositionControl;
            if (converter != null)
            {
                converter.UpdateHeightButton((Double)e.NewValue);
            }
        }

        private static void UpdateIsEnabled(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var converter = source as HorizontalPositionControl;
            if (converter != null)
            {
                converter.UpdateAllChecks((Boolean)e.NewValue);
            }
        }

        private void UpdateAllChecks(Boolean isEnabled)
        {
            if (isEnabled)
            {
                this.IsHitTestVisible = true;
                this.UpdateSelectedItem(this.SelectedItem);
            }
            else
            {
                // With hit testing off, mouse input is blocked. The current button is unchecked
                // only on screen, because AllCheckedChanged ignores unchecks, so SelectedItem
                // keeps its value for when the control is enabled again.
                this.IsHitTestVisible = false;
                var checked_radio_button = this.FindName(SelectedItem.ToString()) as RadioButton;
                if (checked_radio_button != null)
                {
                    checked_radio_button.IsChecked = false;
                }
            }
        }

        private static void ChangeSelectedItem(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var converter = source as HorizontalPositionControl;
            if (converter != null)
            {
                converter.UpdateSelectedItem((HorizontalPosition)e.NewValue);
            }
        }

        private void UpdateSelectedItem(HorizontalPosition position)
        {
            var radio_button = this.FindName(position.ToString()) as RadioButton;
            if (radio_button == null)
            {
                return;
            }
            var is_cheched = radio_button.IsChecked;
            // Only a button that is explicitly unchecked gets checked here. When the change came
            // from a click, the button is already checked and this step is skipped.
            if (is_cheched == false)
            {
                radio_button.IsChecked = true;
            }
        }
        #endregion

        #region Event hanlders

        private void AllCheckedChanged(object sender, RoutedEventArgs e)
        {
            var radio_button = sender as RadioButton;
            if (radio_button == null)
            {
                return;
            }
            var is_cheched = radio_button.IsChecked;
            // Unchecked events are ignored. Only the newly checked button updates the selection,
            // so switching between buttons sets SelectedItem once.
            if (is_cheched == true)
            {
                HorizontalPosition new_selected_item;
                // The TryParse result is not checked, so a name that is not an enum member leaves
                // the enum's default value in new_selected_item.
                Enum.TryParse(radio_button.Name, out new_selected_item);
                this.SelectedItem = new_selected_item;
            }
        }
        #endregion
    }
}
