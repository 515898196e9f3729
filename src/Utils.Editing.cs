using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// Editing helpers of the configuration pages. A page's controls are bound to the drawing (or
    /// the chart) with explicit updates in one binding group: accepting the group writes the values
    /// the controls hold, rolling it back puts the drawing's values back in the controls, and the
    /// defaults are read from the values the controls hold before they are accepted.
    /// </summary>
    public static partial class Utils
    {
        public static void AcceptChanges(BindingGroup bindingGroup)
        {
            if (bindingGroup != null)
            {
                bindingGroup.CommitEdit();
            }
        }

        public static void AcceptChanges(IEnumerable<BindingGroup> bindingGroups)
        {
            foreach (var bindingGroup in bindingGroups)
            {
                AcceptChanges(bindingGroup);
            }
        }

        public static void AcceptChanges(this FrameworkElement element)
        {
            AcceptChanges(element.GetBindingGroup());
        }

        public static void RollbackChanges(BindingGroup bindingGroup)
        {
            if (bindingGroup != null)
            {
                bindingGroup.CancelEdit();
            }
        }

        public static void RollbackChanges(IEnumerable<BindingGroup> bindingGroups)
        {
            foreach (var bindingGroup in bindingGroups)
            {
                RollbackChanges(bindingGroup);
            }
        }

        public static void RollbackChanges(this FrameworkElement element)
        {
            RollbackChanges(element.GetBindingGroup());
        }

        /// <summary>
        /// Whether a control of the group holds a value not yet written to its source.
        /// </summary>
        public static bool HasChanges(BindingGroup bindingGroup)
        {
            return bindingGroup != null && bindingGroup.IsDirty;
        }

        /// <summary>
        /// Whether an edited object (a binding group, or an object tracking its changes) has changes.
        /// </summary>
        public static bool HasChanges(object item)
        {
            var bindingGroup = item as BindingGroup;
            if (bindingGroup != null)
            {
                return HasChanges(bindingGroup);
            }

            var tracking = item as IChangeTracking;
            return tracking != null && tracking.IsChanged;
        }

        /// <summary>
        /// The element's binding group, one named after it made when it has none.
        /// </summary>
        public static BindingGroup GetBindingGroup(this FrameworkElement element)
        {
            return element.BindingGroup ?? element.SelfBindingGroup();
        }

        /// <summary>
        /// The binding group the element holds or inherits (a page declares its own), else a new one
        /// named after the element. It is not set on the element: the page that takes it owns it, as
        /// WPF disables a group that is the value of two elements.
        /// </summary>
        public static BindingGroup SelfBindingGroup(this FrameworkElement element)
        {
            return element.BindingGroup ?? new BindingGroup { Name = element.Name };
        }

        public static BindingGroup GetRootBindingGroup(FrameworkElement element)
        {
            return element.GetBindingGroup();
        }

        /// <summary>
        /// The binding groups that hold the edits of the element and of the controls in it.
        /// </summary>
        public static IEnumerable<BindingGroup> GetBackingUpObjectList(this FrameworkElement element)
        {
            var bindingGroups = new List<BindingGroup>();
            CollectBindingGroups(element, bindingGroups);
            return bindingGroups;
        }

        /// <summary>
        /// The value the control bound under <paramref name="key"/> holds, as its source would take
        /// it; <paramref name="defaultValue"/> when no control is bound so or the value is of another
        /// kind. The key is the binding's path, the control's name, or "name,property".
        /// </summary>
        public static T GetTargetValue<T>(BindingGroup bindingGroup, string key, T defaultValue)
        {
            object value;
            if (!TryGetTargetValue(bindingGroup, key, typeof(T), out value))
            {
                return defaultValue;
            }

            if (value is T)
            {
                return (T)value;
            }

            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static T GetTargetValue<T>(this FrameworkElement element, string key, T defaultValue)
        {
            return GetTargetValue(element.GetBindingGroup(), key, defaultValue);
        }

        public static T GetTargetEnumValue<T>(BindingGroup bindingGroup, string key, T defaultValue) where T : struct
        {
            object value;
            if (!TryGetTargetValue(bindingGroup, key, typeof(T), out value) || value == null)
            {
                return defaultValue;
            }

            T result;
            return value is T ? (T)value : Enum.TryParse(value.ToString(), out result) ? result : defaultValue;
        }

        public static T GetTargetEnumValue<T>(this FrameworkElement element, string key, T defaultValue) where T : struct
        {
            return GetTargetEnumValue(element.GetBindingGroup(), key, defaultValue);
        }

        public static string FontFamilyToFontName(this FontFamily fontFamily)
        {
            return fontFamily.Source;
        }

        private static bool TryGetTargetValue(BindingGroup bindingGroup, string key, Type type, out object value)
        {
            value = null;
            if (bindingGroup == null)
            {
                return false;
            }

            var names = key.Split(',');
            foreach (var expression in bindingGroup.BindingExpressions.OfType<BindingExpression>())
            {
                var target = expression.Target as FrameworkElement;
                var binding = expression.ParentBinding;
                var named = target != null && target.Name == names[0] && (names.Length == 1 || expression.TargetProperty.Name == names[1]);
                if (!named && (binding.Path == null || binding.Path.Path != key))
                {
                    continue;
                }

                value = expression.Target.GetValue(expression.TargetProperty);
                if (binding.Converter != null)
                {
                    value = binding.Converter.ConvertBack(value, type, binding.ConverterParameter, binding.ConverterCulture ?? CultureInfo.CurrentCulture);
                }

                return true;
            }

            return false;
        }

        private static void CollectBindingGroups(DependencyObject element, List<BindingGroup> bindingGroups)
        {
            var bindingGroup = element.ReadLocalValue(FrameworkElement.BindingGroupProperty) as BindingGroup;
            if (bindingGroup != null && !bindingGroups.Contains(bindingGroup))
            {
                bindingGroups.Add(bindingGroup);
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                CollectBindingGroups(VisualTreeHelper.GetChild(element, i), bindingGroups);
            }
        }
    }
}
