/*
 * Adds two attached properties for WPF ComboBox controls. MaxLength limits the length of text
 * typed into the combo's inner TextBox, and IsNumericOnly rejects typed text that contains
 * anything other than digits. Both change callbacks do nothing for objects that are not
 * ComboBoxes. Both wait for the combo's Loaded event, so values set in markup take effect once the
 * control is in the visual tree.
 */
namespace JalvaDor
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Text.RegularExpressions;

    #endregion

    public class EditableComboBox
    {
        #region Constants

        /// <summary>
        /// Character class that matches any character outside ASCII 0 to 9. A single match anywhere
        /// in the typed text is enough to reject the whole text.
        /// </summary>
        private const string NUMERIC_ONLY_PATTERN = @"[^0-9]";

        #endregion

        #region MaxLengthProperty

        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.RegisterAttached(
                "MaxLength",
                typeof(int),
                typeof(EditableComboBox),
                new UIPropertyMetadata(OnMaxLenghtChanged)
            );

        public static int GetMaxLength(DependencyObject obj)
        {
            return (Int32)obj.GetValue(MaxLengthProperty);
        }

        public static void SetMaxLength(DependencyObject obj, int value)
        {
            obj.SetValue(MaxLengthProperty, value);
        }

        #endregion

        #region IsNumericOnlyProperty

        public static readonly DependencyProperty IsNumericOnlyProperty =
            DependencyProperty.RegisterAttached(
                "IsNumericOnly",
                typeof(Boolean),
                typeof(EditableComboBox),
                new UIPropertyMetadata(OnIsNumericOnlyChanged)
            );

        public static bool GetIsNumericOnly(DependencyObject obj)
        {
            return (Boolean)obj.GetValue(IsNumericOnlyProperty);
        }

        public static void SetIsNumericOnly(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericOnlyProperty, value);
        }

        private static void OnIsNumericOnlyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var comboBox = obj as System.Windows.Controls.ComboBox;
            if (comboBox == null)
            {
                return;
            }

            // The check runs on every Loaded and uses the value captured from this change. The
            // filter is attached only if IsEditable is true at load time; otherwise it is removed,
            // and removing a handler that was never added has no effect.
            comboBox.Loaded += (s, e) =>
            {
                if (comboBox.IsEditable && (bool)args.NewValue)
                {
                    comboBox.PreviewTextInput += InputNumericOnly;
                }
                else
                {
                    comboBox.PreviewTextInput -= InputNumericOnly;
                }
            };

            // The static handler is detached when the combo unloads, and a later Loaded attaches
            // it again.
            comboBox.Unloaded += (s, e) =>
            {
                comboBox.PreviewTextInput -= InputNumericOnly;
            };
        }

        private static void InputNumericOnly(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled stops the input from reaching the text box: "7" has no match and
            // passes, while "7a" matches on 'a' and is rejected whole.
            e.Handled = Regex.IsMatch(e.Text, NUMERIC_ONLY_PATTERN);
        }

        #endregion

        #region EditableTextBoxMaxLength

        private static void OnMaxLenghtChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var comboBox = obj as System.Windows.Controls.ComboBox;
            if (comboBox == null)
            {
                return;
            }

            // The editable TextBox comes from the combo's template, so it is looked up only after
            // loading. If no TextBox is found, nothing is set.
            comboBox.Loaded += (s, e) =>
            {
                var textbox = Utils.FindVisualChild<TextBox>(comboBox);
                if (textbox == null)
                {
                    return;
                }

                textbox.SetValue(TextBox.MaxLengthProperty, args.NewValue);
            };
        }

        #endregion
    }
}
