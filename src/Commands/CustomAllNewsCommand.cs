/*
 * Offers a menu command that starts selecting a chart interval for an all-news search.
 * CreateInstance creates and registers one shared instance, which Instance returns. CanExecute
 * admits only a NewsCommandParameter whose chart holds loaded, non-empty data. Execute hands the
 * parameter's origin to the chart to begin the selection.
 */
using System.Windows.Forms;
using JalvaDor.Commands;

namespace JalvaDor.Commands
{
    /// <summary>
    /// A command to startup the news search.
    /// </summary>
    public class CustomAllNewsCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public CustomAllNewsCommand()
            : base(CultureResource.MENU_CUSTOM_SEARCH_NEWS, ColorExtensions.Ⴈ(null, 724108629, 7, 24))
        {
        }

        public override void CreateInstance()
        {
            // Only the first call creates and registers an instance; later calls keep that one.
            if (_instance == null)
            {
                _instance = new CustomAllNewsCommand();
                _instance.Register();
            }
        }

        /// <summary>
        /// All three checks must pass: the sender is a NewsCommandParameter (a null sender fails
        /// here), its chart is set, and that chart has loaded data that is not empty.
        /// </summary>
        public override bool CanExecute(object sender)
        {
            NewsCommandParameter parameter = sender as NewsCommandParameter;
            if (!(parameter is NewsCommandParameter))
            {
                return false;
            }

            if (parameter.Chart == null)
            {
                return false;
            }

            if (!parameter.Chart.IsDataLoaded)
            {
                return false;
            }

            return !parameter.Chart.IsLoadedWithNoData;
        }

        public override void Execute(object sender)
        {
            // Execute checks only for the parameter and its chart, not for the data state that
            // CanExecute tests.
            NewsCommandParameter parameter = sender as NewsCommandParameter;
            if (parameter == null)
            {
                return;
            }

            if (parameter.Chart == null)
            {
                return;
            }

            parameter.Chart.StartAllNewsIntervalSelection(parameter.Origin);
        }

        static CustomAllNewsCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        internal static System.Drawing.Rectangle GetWorkingArea(Screen screen)
        {
            return screen.WorkingArea;
        }

        internal static void AddPreviewTextInputHandler(System.Windows.UIElement element, System.Windows.Input.TextCompositionEventHandler handler)
        {
            element.PreviewTextInput += handler;
        }
    }
}
