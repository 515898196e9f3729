/*
 * Tracks whether the user has changed the inputs of a UserControl by listening on the control
 * itself to routed events that bubble up from its children. Value events from sliders, check
 * boxes, radio buttons, combo boxes and the two palette types go to ValueChanged. Focus on a text
 * box starts a text comparison that OnTextLostFocus finishes. Either path sets HasChanges, which
 * raises PropertyChanged. Once the flag is true, both handlers return early, so it stays set until
 * a caller clears it. Dispose detaches the handlers that the constructor attached.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace JalvaDor
{

    public class ListenerControlChange : INotifyPropertyChanged, IDisposable
    {
        private static string HasChangesProperty = "HasChanges";
        /// <summary>
        /// Counts GotFocus events since the last LostFocus. While it is nonzero, the LostFocus
        /// handler is already attached and textOnFocus is not overwritten.
        /// </summary>
        private int onTextGotFocus;
        private bool hasChanges;
        /// <summary>
        /// Exact runtime types that count as value inputs. The Contains check compares types for
        /// equality, so a subclass of one of these is not matched.
        /// </summary>
        private Type[] listenedTypes;
        private UserControl control;
        private string textOnFocus;
        private string textOnLostFocus;

        public bool HasChanges
        {
            get
            {
                return hasChanges;
            }
            set
            {
                // Raises PropertyChanged on every set, even when the value does not change.
                hasChanges = value;
                OnPropertyChanged(ListenerControlChange.HasChangesProperty);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ListenerControlChange(UserControl control)
        {
            listenedTypes = new Type[6];
            listenedTypes[0] = typeof(Slider);
            listenedTypes[1] = typeof(CheckBox);
            listenedTypes[2] = typeof(RadioButton);
            listenedTypes[3] = typeof(ComboBox);
            listenedTypes[4] = typeof(ColorPalette);
            listenedTypes[5] = typeof(SymbolPalette);
            this.control = control;
            OnListeningEventsControl();
        }

        public void Dispose()
        {
            // Each new delegate equals the one added earlier because it has the same target and
            // method, so RemoveHandler finds it and removes it.
            control.RemoveHandler(UIElement.GotFocusEvent, new RoutedEventHandler(OnTextGotFocus));
            control.RemoveHandler(ColorPalette.SelectedEvent, new SelectionChangedEventHandler(ValueChanged));
            control.RemoveHandler(SymbolPalette.SelectedEvent, new SelectionChangedEventHandler(ValueChanged));
            control.RemoveHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(ValueChanged));
            control.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ValueChanged));
            control.RemoveHandler(RangeBase.ValueChangedEvent, new RoutedEventHandler(ValueChanged));
        }

        private void OnListeningEventsControl()
        {
            // The handlers sit on the control, so they receive events raised by any descendant as
            // those events bubble up. e.OriginalSource identifies the child that raised the event.
            control.AddHandler(UIElement.GotFocusEvent, new RoutedEventHandler(OnTextGotFocus));
            control.AddHandler(ColorPalette.SelectedEvent, new SelectionChangedEventHandler(ValueChanged));
            control.AddHandler(SymbolPalette.SelectedEvent, new SelectionChangedEventHandler(ValueChanged));
            control.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(ValueChanged));
            control.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ValueChanged));
            control.AddHandler(RangeBase.ValueChangedEvent, new RoutedEventHandler(ValueChanged));
        }

        private void ValueChanged(object sender, RoutedEventArgs e)
        {
            if (HasChanges)
                return;

            if (!listenedTypes.Contains(e.OriginalSource.GetType()))
                return;

            var element = e.OriginalSource as Control;
            if (element == null)
                return;

            ListenerType listenerType = ListenerType.Enabled;
            // When there is no Tag, the element counts as Enabled, and any value event marks a
            // change. When a Tag is parsed to another ListenerType, the outcome depends on
            // Utils.HasChanges for the element's data context.
            if (element.Tag != null)
                listenerType = Parse.ToEnum<ListenerType>(element.Tag);

            if (listenerType.Equals(ListenerType.Enabled) || Utils.HasChanges(element.DataContext))
                HasChanges = true;
        }

        private void OnTextGotFocus(object sender, RoutedEventArgs e)
        {
            if (HasChanges)
                return;

            var textBox = e.OriginalSource as TextBox;
            if (textBox == null)
                return;

            // Only the first GotFocus records the starting text and subscribes to LostFocus.
            // Repeated focus events before focus leaves do not attach the handler a second time.
            if (onTextGotFocus == 0)
            {
                textOnFocus = textBox.Text;
                textBox.LostFocus += OnTextLostFocus;
            }
            onTextGotFocus++;
        }

        private void OnTextLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
                return;

            // Unsubscribes at once, so this handler runs only once per focus session.
            textBox.LostFocus -= OnTextLostFocus;
            textOnLostFocus = textBox.Text;

            // Editing "abc" to "abd" counts only if Utils.HasChanges also returns true for the
            // data context. Retyping the same text sets nothing.
            if (textOnFocus != textOnLostFocus && Utils.HasChanges(textBox.DataContext))
                HasChanges = true;

            textOnFocus = textOnLostFocus;
            // Resets the counter so that the next GotFocus captures fresh text and subscribes
            // again.
            onTextGotFocus = 0;
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
