/*
 * A WPF swatch control where keyboard focus on a swatch rectangle is the selection. A mouse press
 * focuses a swatch. Gaining focus enlarges the swatch, copies its fill color into SelectedColor
 * and raises the bubbling Selected event with the old and new colors. Losing focus shrinks it
 * back. Assigning SelectedColor in code goes the other way: it looks up the rectangle showing that
 * color and focuses it. Layout passes retry that lookup until the initial color's rectangle can be
 * focused once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor.Framework.Extensions;

namespace JalvaDor {
    public partial class ColorPalette : UserControl {
        /// <summary>
        /// Exposed to callers as the SelectionChanged CLR event, although the routed name is
        /// Selected.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble,
            typeof(SelectionChangedEventHandler), typeof(ColorPalette));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(IEnumerable<Color>), typeof(ColorPalette), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Defaults to black and binds two-way by default, so a focus-driven change flows back to
        /// the bound source.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPalette),
                new FrameworkPropertyMetadata(Colors.Black,FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public IEnumerable<Color> ItemsSource {
            get => (IEnumerable<Color>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Color SelectedColor {
            get => (Color)GetValue(SelectedColorProperty);
            // Bindings call SetValue directly, so this focusing logic runs only when code assigns
            // the property.
            set {
                SetValue (SelectedColorProperty, value);
                var fe = FindControl<Rectangle>(ColorCollection, "RectColor", SelectedColor);
                // Focus is not moved if the target already has it, or if a focused rectangle in
                // the list already shows this color. This keeps a focused duplicate swatch from
                // losing focus to the first match.
                if (fe != null && !fe.IsFocused && !(ColorCollection.IsKeyboardFocusWithin && Keyboard.FocusedElement is Rectangle cur
                        && cur.Fill is SolidColorBrush curBrush && curBrush.Color == SelectedColor)) {
                    fe.Focus();
                }
            }
        }

        public event SelectionChangedEventHandler SelectionChanged {
            add => AddHandler (SelectedEvent, value);
            remove => RemoveHandler (SelectedEvent, value);
        }

        private bool isPaletteLoaded = false;
        /// <summary>
        /// The same two list instances are cleared and reused in every event's arguments.
        /// </summary>
        private List<Color> lstColorRemoved = new List<Color> ( );
        private List<Color> lstColorAdded = new List<Color> ( );

        public ColorPalette() {
            InitializeComponent ();
            LayoutUpdated += OnColorPickerLayoutUpdated;
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass. This stays subscribed but does nothing once
        /// the flag is set.
        /// </summary>
        private void OnColorPickerLayoutUpdated(object sender, EventArgs e) {
            if (!isPaletteLoaded) {
                var fe = FindControl<Rectangle> (ColorCollection, "RectColor", SelectedColor);
                if (fe != null) {
                    fe.Focus ();
                    isPaletteLoaded = true;
                }

            }
        }

        private void OnSelectionChanged(Color colorRemoved, Color colorAdded) {
            // Compared by string form, so no event is raised when the color is unchanged.
            if (colorRemoved.ToString ( ) != colorAdded.ToString ( )) {
                lstColorRemoved.Clear ( );
                lstColorRemoved.Add (colorRemoved);
                lstColorAdded.Clear ( );
                lstColorAdded.Add (colorAdded);
                RoutedEventArgs args = new SelectionChangedEventArgs (SelectedEvent, lstColorRemoved, lstColorAdded);
                RaiseEvent (args);
            }
          
        }

        private void OnColorGotFocus(object sender, RoutedEventArgs e) {
            OnFocusChanged (sender, true);
        }

        private void OnColorLostFocus(object sender, RoutedEventArgs e) {
            OnFocusChanged (sender, false);
        }

        private void OnColorMouseDown(object sender, MouseButtonEventArgs e) {
            ((UIElement)sender).Focus ();
        }

        private void OnFocusChanged(object sender, bool isFocused) {
            if (sender is Shape shape) {
                if (isFocused) {
                    // The outer size stays constant: with width 20 and margin 1 per side the
                    // swatch takes 22, and focused it takes 21 + 0.5 + 0.5 = 22, so neighbours
                    // don't shift.
                    shape.StrokeThickness = 1.5;
                    shape.Margin = new Thickness (0.5);

                    shape.Width = shape.Width + 1;
                    shape.Height = shape.Height + 1;

                    // The old value is read before the assignment, which goes through the setter
                    // and replaces it.
                    var oldColor = SelectedColor;
                    var brush = shape.Fill as SolidColorBrush;
                    SelectedColor = brush.Color;
                    var newColor = SelectedColor;

                    OnSelectionChanged (oldColor, newColor);
                } else {
                    // Reverses the focused sizing exactly, assuming each gain of focus is paired
                    // with a loss.
                    shape.StrokeThickness = 0.5;
                    shape.Margin = new Thickness (1);

                    shape.Width = shape.Width - 1;
                    shape.Height = shape.Height - 1;
                }
            }
        }

        /// <summary>
        /// Returns default when no container has been generated for the item yet, which is why the
        /// layout handler keeps retrying. ApplyTemplate makes the template's named parts exist
        /// before FindName.
        /// </summary>
        private T FindControl<T>(ItemsControl itemsControl, string controlName, object item) {
            if (!(itemsControl.ItemContainerGenerator.ContainerFromItem (item) is ContentPresenter container))
                return default (T);
            container.ApplyTemplate ();
            object widget = container.ContentTemplate.FindName (controlName, container);
            if (widget is T)
                return (T)widget;
            // The named element exists but is not a T.
            return default (T);
        }
    }
}
