/*
 * Provides one shared command, with no key binding, that opens the template menu of a StockChartX
 * sender; other senders are ignored.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using JalvaDor.Extensions;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;

    public partial class TemplateMenuCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public TemplateMenuCommand() : base(CultureResource.COMMAND_TEMPLATE_MENU, ColorExtensions.Ⴈ(null, 724108793, 7, 5), Key.None)
        {
        }

        public override void CreateInstance()
        {
            // Later calls find the instance already set and skip both creation and registration,
            // so Register runs once.
            if (_instance == null)
            {
                _instance = new TemplateMenuCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            if (sender is StockChartX)
            {
                ((StockChartX) sender).TemplateMenu();
            }
        }
    }
}
