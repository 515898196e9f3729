/*
 * Offers a menu command that starts selecting a chart interval for a related-news search, built
 * the same way as the all-news command. CreateInstance creates and registers one shared instance,
 * which Instance returns. CanExecute admits only a NewsCommandParameter whose chart has loaded,
 * non-empty data, and Execute passes the parameter's origin to the chart. Small static setters for
 * a line's start point and a control's background sit beside it, along with a holder class for a
 * horizontal position.
 */
using System.Windows.Forms;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using JalvaDor.PriceStyles;

namespace JalvaDor.Commands
{
    /// <summary>
    /// A command to startup the news search.
    /// </summary>
    public class CustomRelatedNewsCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get { return _instance; }
        }
        public CustomRelatedNewsCommand()
            : base(CultureResource.MENU_CUSTOM_RELATED_NEWS, ColorExtensions.Ⴈ(null, 724108669, 5, 6))
        { }
        public override void CreateInstance()
        {
            // Later calls keep the instance that was registered first.
            if (_instance == null)
            {
                _instance = new CustomRelatedNewsCommand();
                _instance.Register();
            }
        }
        public override bool CanExecute(object sender)
        {
            NewsCommandParameter parameter = sender as NewsCommandParameter;
            // A null or wrong-typed sender reaches the else branch and returns false. The final
            // line runs only when the chart is set and has loaded data, so it then returns true
            // only if that data is not empty.
            if (parameter != null)
            {
                if (parameter.Chart == null)
                {
                    return false;
                }
                if (!parameter.Chart.IsDataLoaded)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return !parameter.Chart.IsLoadedWithNoData;
        }
        public override void Execute(object sender)
        {
            NewsCommandParameter parameter = sender as NewsCommandParameter;
            if (!(parameter is NewsCommandParameter))
            {
                return;
            }
            if (parameter.Chart != null)
            {
                parameter.Chart.StartRelatedNewsIntervalSelection(parameter.Origin);
            }
        }
        static CustomRelatedNewsCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        internal static void SetStartPoint(LineGeometry geometry, System.Windows.Point startPoint)
        {
            geometry.StartPoint = startPoint;
        }

        internal static void SetBackground(System.Windows.Controls.Control control, Brush background)
        {
            control.Background = background;
        }

        internal sealed class HorizontalPositionHolder
        {
            internal HorizontalPosition Position;
        }
    }
}
