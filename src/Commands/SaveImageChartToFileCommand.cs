/*
 * Provides a singleton command with no shortcut key that tells a StockChartX sender to save the
 * chart to an image file.
 */
using JalvaDor.Framework;

namespace JalvaDor.Commands
{
    using System.Windows.Input;
    using System.Windows.Media;

    public class SaveImageChartToFileCommand : CustomCommand
    {
        static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }

        public SaveImageChartToFileCommand()
            : base(CultureResource.MENU_SAVE_IMAGE, Colors.Transparent, Key.None)
        {
        }


        /// <summary>
        /// Creates and registers the instance only the first time, so later calls do nothing.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new SaveImageChartToFileCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var stockChartX = sender as StockChartX;
            // The save runs only for a chart sender; anything else is silently ignored.
            if (stockChartX != null)
                stockChartX.SaveChartToImageFile();
        }
    }
}
