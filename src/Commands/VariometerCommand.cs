/*
 * Toggles the variometer tool on a StockChartX, bound to Shift+Space, mirroring the ruler command:
 * switching the variometer on first switches the ruler off. A static helper reads the click count
 * of a mouse event.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using JalvaDor.Extensions;
    using JalvaDor.LineStudies;
    using JalvaDor.PriceStyles;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class VariometerCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public VariometerCommand() : base(CultureResource.MENU_DRAWING_VARIOMETER, ColorExtensions.Ⴈ(null, 724108735, 1, 11), new CustomKeyGesture(Key.Space, ModifierKeys.Shift, LineStudyLockUnlockAllCommand.Ⴍ(1268037579, typeof(Variometer), 8)))
        {
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                // Register runs on every call here, not only when the instance is first created.
                _instance = new VariometerCommand();
            }
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            if ((sender as StockChartX) != null)
            {
                // Example: variometer off and ruler on gives variometer on and ruler off; a
                // variometer that is on becomes off with the ruler unchanged.
                if (!(sender as StockChartX).Variometer.Active)
                {
                    (sender as StockChartX).Ruler.Active = false;
                }
                (sender as StockChartX).Variometer.Active = !(sender as StockChartX).Variometer.Active;
            }
        }

        [SecuritySafeCritical]
        static VariometerCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        [SecuritySafeCritical]
        internal static int GetClickCount(MouseButtonEventArgs args)
        {
            // ClickCount counts consecutive clicks, so a double-click gives 2 and a single click
            // gives 1.
            return args.ClickCount;
        }
    }
}
