/*
 * Toggles the ruler tool on a StockChartX sender, bound to Ctrl+Space, and switches the variometer
 * off whenever the ruler is being turned on. One shared instance is created and registered by
 * CreateInstance and read through Instance, which is null until then. Static helpers wrap WPF and
 * System.Drawing members.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using JalvaDor.Extensions;
    using JalvaDor.LineStudies;
    using JalvaDor.ModelObjects;
    using JalvaDor.PriceStyles;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class RulerCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public RulerCommand() : base(CultureResource.MENU_DRAWING_RULER, ColorExtensions.Ⴈ(null, 724108620, 7, 29), new CustomKeyGesture(Key.Space, ModifierKeys.Control, LineStudyLockUnlockAllCommand.Ⴍ(1268037622, typeof(LastClose), 3)))
        {
        }

        public override void CreateInstance()
        {
            // Only the first call creates and registers the instance; later calls do nothing.
            if (_instance == null)
            {
                _instance = new RulerCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            if ((sender as StockChartX) != null)
            {
                // The variometer is forced off only when the ruler is being turned on; e.g. ruler
                // off and variometer on gives ruler on and variometer off, while a ruler that is
                // on just becomes off.
                if (!(sender as StockChartX).Ruler.Active)
                {
                    (sender as StockChartX).Variometer.Active = false;
                }
                (sender as StockChartX).Ruler.Active = !(sender as StockChartX).Ruler.Active;
            }
        }

        [SecuritySafeCritical]
        static RulerCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        [SecuritySafeCritical]
        internal static object GetPropertyValue(DependencyObject target, DependencyProperty property)
        {
            return target.GetValue(property);
        }

        [SecuritySafeCritical]
        internal static Icon GetErrorIcon()
        {
            return SystemIcons.Error;
        }

        [SecuritySafeCritical]
        internal static void SetItemsSource(ItemsControl control, IEnumerable source)
        {
            control.ItemsSource = source;
        }

        [SecuritySafeCritical]
        internal static void SetHeaderStringFormat(GridViewColumn column, object format)
        {
            // This is a cast, not a conversion: null passes through, and a non-string value throws
            // InvalidCastException.
            column.HeaderStringFormat = (string) format;
        }
    }
}
