/*
 * Holds a key, a value string and the foreground brush used to show them. The brush comes from the
 * application's ChartText resource, or a fixed colour if that resource is absent.
 */
#region Using
using System.Windows;
using System.Windows.Media;
#endregion Using
namespace JalvaDor
{
    public class StatisticInfo
    {

        public StatisticInfo()
        {
            // Application.Current must exist. If the resource is missing or is not a
            // SolidColorBrush, a new brush with a fixed RGB colour is used.
            this.Foreground = Application.Current.TryFindResource("ChartText") as SolidColorBrush ?? new SolidColorBrush(Color.FromRgb(0xD8, 0xDF, 0xEC));
        }

        #region Key
        private string key;
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        #endregion

        #region Value
        private string value;
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        #endregion

        #region Foreground

        private Brush foreground;
        public Brush Foreground
        {
            get { return foreground; }
            set { foreground = value; }
        }
        #endregion
    }
}
