/*
 * Bound to Escape with no modifiers, the command undoes a custom zoom on a StockChartX and then
 * runs the bad tick, variometer and ruler cancel commands on the same chart. One shared instance
 * is created by CreateInstance. A static helper wraps Assembly.GetType.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using JalvaDor.Extensions;
    using JalvaDor.Framework.Extensions;
    using JalvaDor.LineStudies;
    using JalvaDor.ModelObjects;
    using JalvaDor.PriceStyles;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Windows.Input;

    public class UndoZoomCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public UndoZoomCommand() : base(CultureResource.COMMAND_UNDO_ZOOM, ColorExtensions.Ⴈ(null, 724108681, 5, 19), new CustomKeyGesture(Key.Escape, ModifierKeys.None, LineStudyLockUnlockAllCommand.Ⴍ(1268037008, typeof(TradePeriodCollection), 7)))
        {
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new UndoZoomCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            if (sender is StockChartX)
            {
                ((StockChartX) sender).UndoCustomZoom();
                // These calls go through the other commands' Instance properties, so their
                // CreateInstance must have run first; otherwise Instance is null and the call
                // throws NullReferenceException.
                CancelBadTickCommand.Instance.Execute(sender as StockChartX);
                CancelVariometerCommand.Instance.Execute(sender as StockChartX);
                CancelRulerCommand.Instance.Execute(sender as StockChartX);
            }
        }

        [SecuritySafeCritical]
        static UndoZoomCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        [SecuritySafeCritical]
        internal static Type ResolveType(Assembly assembly, string typeName, bool throwOnError, bool ignoreCase)
        {
            // With throwOnError false, a type that is not found gives null instead of an
            // exception.
            return assembly.GetType(typeName, throwOnError, ignoreCase);
        }
    }
}
