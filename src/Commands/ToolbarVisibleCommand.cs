/*
 * Toggles whether a StockChartX keeps its toolbar visible and then refreshes the toolbar, plus two
 * static wrappers over WPF key and grid-column members.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using JalvaDor.Extensions;
    using JalvaDor.Indicators;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class ToolbarVisibleCommand : CustomCommand
    {
        private static CustomCommand instance;

        public static CustomCommand Instance
        {
            get
            {
                return instance;
            }
        }

        public ToolbarVisibleCommand() : base(CultureResource.MENU_KEEP_TOOLBAR_VISIBLE, ColorExtensions.Ⴈ(null, 724108693, 1, 11))
        {
        }

        public override void CreateInstance()
        {
            // Creation happens once, but Register is called on every CreateInstance call,
            // including when the instance already exists.
            if (instance == null)
            {
                instance = new ToolbarVisibleCommand();
            }
            instance.Register();
        }

        public override void Execute(object sender)
        {
            // Flips the flag and then refreshes; two calls in a row restore the original setting.
            if (sender is StockChartX)
            {
                (sender as StockChartX).CanKeepToolbarVisible = !((StockChartX) sender).CanKeepToolbarVisible;
                (sender as StockChartX).RefreshToolbarVisibility();
            }
        }

        [SecuritySafeCritical]
        static ToolbarVisibleCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        [SecuritySafeCritical]
        internal static Key KeyFromVirtualKey(int virtualKey)
        {
            // Maps a Win32 virtual-key code to the WPF Key value through KeyInterop.
            return KeyInterop.KeyFromVirtualKey(virtualKey);
        }

        [SecuritySafeCritical]
        internal static int GetColumnCount(ColumnDefinitionCollection columns)
        {
            return columns.Count;
        }
    }
}
