/*
 * Provides small WPF and attribute helpers: a grid column whose minimum and maximum widths can be
 * given as percentages of its parent Grid, a menu entry description, and two attributes that fetch
 * display text from CultureResource by key. The column turns a percentage into a pixel MinWidth or
 * MaxWidth inside a property-changed callback, using the Grid's ActualWidth at that moment.
 * MenuAction holds a title and either a Click handler or a RoutedUICommand, and each constructor
 * picks the MenuType from what it was given. Both attributes store only a resource key and look up
 * the text each time it is read.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JalvaDor.Controls
{
    public class CustomColumnDefinition : ColumnDefinition
    {
        public static readonly DependencyProperty MaxWidthPercentageProperty;

        public static readonly DependencyProperty MinWidthPercentageProperty;

        public double MaxWidthPercentage
        {
            get
            {
                return (double)GetValue(MaxWidthPercentageProperty);
            }

            set
            {
                SetValue(MaxWidthPercentageProperty, value);
            }
        }

        public double MinWidthPercentage
        {
            get
            {
                return (double)GetValue(MinWidthPercentageProperty);
            }

            set
            {
                SetValue(MinWidthPercentageProperty, value);
            }
        }

        static CustomColumnDefinition()
        {
            // Both properties default to 0, and WPF calls a changed callback only when the value
            // actually changes, so the pixel limits stay at their ColumnDefinition defaults until
            // a positive percentage is assigned.
            MaxWidthPercentageProperty = DependencyProperty.Register("MaxWidthPercentage", typeof(double), typeof(CustomColumnDefinition), new UIPropertyMetadata(
                0d,
                OnMaxWidthPercentageCallBack
            ));
            MinWidthPercentageProperty = DependencyProperty.Register("MinWidthPercentage", typeof(double), typeof(CustomColumnDefinition), new UIPropertyMetadata(
                0d,
                OnMinWidthPercentageCallBack
            ));
        }

        /// <summary>
        /// Turns the new percentage into a pixel MaxWidth: with a parent Grid 800 pixels wide, a
        /// value of 25 gives 800 * (25 / 100) = 200. The width is read only when the percentage
        /// changes, so the result reflects the grid's size at that moment.
        /// </summary>
        public static void OnMaxWidthPercentageCallBack(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e
        )
        {
            CustomColumnDefinition customColumnDefinition = d as CustomColumnDefinition;
            double percentage = (double)e.NewValue;
            Grid grid = customColumnDefinition.Parent as Grid;
            // A zero or negative percentage, a column not owned by a Grid, or a Grid not yet laid
            // out (ActualWidth 0) leaves MaxWidth as it was.
            if (
                     percentage > 0
                && grid != null
                && grid.ActualWidth > 0
            )
            {
                customColumnDefinition.MaxWidth =
                grid.ActualWidth * (percentage / 100);
            }
        }

        /// <summary>
        /// Same calculation as the maximum callback, applied to MinWidth; for example, 10 on a
        /// 600-pixel Grid gives 60.
        /// </summary>
        public static void OnMinWidthPercentageCallBack(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e
        )
        {
            CustomColumnDefinition customColumnDefinition = d as CustomColumnDefinition;
            double percentage = (double)e.NewValue;
            Grid grid = customColumnDefinition.Parent as Grid;
            if (
                     percentage > 0
                && grid != null
                && grid.ActualWidth > 0
            )
            {
                customColumnDefinition.MinWidth =
                grid.ActualWidth * (percentage / 100);
            }
        }

        public CustomColumnDefinition()
        {
        }
    }
}

namespace JalvaDor.Controls
{
    /// <summary>
    /// MenuType follows from the constructor used: Command when a non-null Click handler is given,
    /// UICommand when a RoutedUICommand is given, and otherwise the type passed in or Separator.
    /// </summary>
    public class MenuAction
    {
        private MenuType type;

        private string title;

        private RoutedUICommand command;

        /// <summary>
        /// A public delegate field rather than an event, so callers can assign or replace handlers
        /// directly.
        /// </summary>
        public RoutedEventHandler Click;

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
            }
        }

        public MenuType MenuType
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public RoutedUICommand Command
        {
            get
            {
                return command;
            }

            set
            {
                command = value;
            }
        }

        /// <summary>
        /// A parameterless entry is a separator with an empty title.
        /// </summary>
        public MenuAction()
        {
            Title = string.Empty;
            Click = null;
            this.MenuType = MenuType.Separator;
        }

        public MenuAction(MenuType menuType)
        {
            // Click is still null here because no constructor has assigned it, so this branch
            // always yields the requested menuType.
            if (
                  Click != null
             )
            {
                this.MenuType = MenuType.Command;
            }
            else
            {
                this.MenuType = menuType;
            }
        }

        /// <summary>
        /// Passing a null click leaves Click null, so the entry becomes a Separator even when a
        /// title is given.
        /// </summary>
        public MenuAction(
            string title,
            RoutedEventHandler click
        )
        {
            Title = title;
            Click += click;
            if (
                  Click != null
             )
            {
                this.MenuType = MenuType.Command;
            }
            else
            {
                this.MenuType = MenuType.Separator;
            }
        }

        /// <summary>
        /// Chains with an empty header, so the title stays the empty string unless it is set later.
        /// </summary>
        public MenuAction(RoutedUICommand command)
            : this(command, string.Empty)
        {
        }

        public MenuAction(
            RoutedUICommand command,
            string header
        )
        {
            Title = header;
            Command = command;
            // No Click handler is attached on this path; the entry carries the routed command
            // instead.
            this.MenuType = MenuType.UICommand;
        }
    }
}

namespace JalvaDor
{
    public class CultureDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Holds the resource key, not the text itself.
        /// </summary>
        private readonly string _resourceName;

        /// <summary>
        /// The text is looked up on every read and never stored in the attribute.
        /// </summary>
        public override string Description
        {
            get
            {
                return CultureResource.ResourceManager.GetString(
                    _resourceName
                );
            }
        }

        public CultureDescriptionAttribute(string resourceName)
        {
            _resourceName = resourceName;
        }
    }
}

namespace JalvaDor
{
    public class CultureEnumAttribute : Attribute
    {
        private string _text;

        public string Text
        {
            get
            {
                return CultureResource.ResourceManager.GetString(
                    _text
                );
            }
        }

        /// <summary>
        /// Accepts any object and uses its ToString() as the key, so passing an enum value uses
        /// that member's name.
        /// </summary>
        public CultureEnumAttribute(object text)
        {
            // Null, empty or whitespace-only input becomes an empty key, so _text is never null.
            if (
                     text != null
                && !string.IsNullOrWhiteSpace(text.ToString())
            )
            {
                _text = text.ToString();
            }
            else
            {
                _text = string.Empty;
            }
        }
    }
}
