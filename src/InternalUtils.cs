using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace JalvaDor
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
    /// </summary>
    public static class InternalUtils
    {
        public static string Ⴃ(char seed, object unused, int a, int b)
        {
            return string.Concat("s", (int)seed, "_", a, "_", b);
        }

        public static string DecodeText(char seed, object unused, int a, int b)
        {
            return Ⴃ(seed, unused, a, b);
        }

        public static string DecodeString(char seed, object unused, int a, int b)
        {
            return Ⴃ(seed, unused, a, b);
        }

        public static string DecryptString(char seed, object unused, int a, int b)
        {
            return Ⴃ(seed, unused, a, b);
        }

        private static readonly string[] TestFrameworks = { "xunit", "nunit", "Microsoft.VisualStudio.TestPlatform", "Microsoft.VisualStudio.QualityTools.UnitTestFramework" };

        /// <summary>
        /// True when a unit-test framework is loaded in the process, as under a test runner.
        /// </summary>
        public static bool IsRunningTestUnit()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Any(a => TestFrameworks.Any(f => a.FullName.StartsWith(f, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Lets the pointer reach <paramref name="element"/>, so it raises its mouse events.
        /// </summary>
        public static void EnableRaisingMouseEvents(UIElement element, bool value)
        {
            element.IsHitTestVisible = value;
        }

        /// <summary>
        /// Freezes what can be frozen, so WPF need not follow its changes; null or already frozen
        /// is left as it is.
        /// </summary>
        public static void TryFreeze(this Freezable freezable)
        {
            if (freezable != null && !freezable.IsFrozen && freezable.CanFreeze)
            {
                freezable.Freeze();
            }
        }

        /// <summary>
        /// Takes every handler of <paramref name="routedEvent"/> off <paramref name="element"/>.
        /// </summary>
        public static void RemoveAllHandlers(UIElement element, RoutedEvent routedEvent)
        {
            var store = typeof(UIElement).GetProperty("EventHandlersStore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
            if (store == null)
            {
                return;
            }

            var handlers = (RoutedEventHandlerInfo[])store.GetType().GetMethod("GetRoutedEventHandlers").Invoke(store, new object[] { routedEvent });
            foreach (var handler in handlers ?? new RoutedEventHandlerInfo[0])
            {
                element.RemoveHandler(routedEvent, handler.Handler);
            }
        }
    }
}
