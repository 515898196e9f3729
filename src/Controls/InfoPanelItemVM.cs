/*
 * View model for one info panel row that holds a caption, a text brush and a display value. Each
 * setter raises PropertyChanged only when the new value differs from the stored one, so bound text
 * updates only on real changes.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace JalvaDor.Controls
{
    public class InfoPanelItemVM : INotifyPropertyChanged
    {
        private string _caption;
        private Brush _foreColor;
        private string _value;

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                // Strings compare by content, so assigning equal text raises nothing.
                if (_caption != value)
                {
                    _caption = value;
                    Notify("Caption");
                }
            }
        }

        public Brush ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                // Brushes compare by reference here, so a new brush instance of the same colour
                // still raises a notification.
                if (_foreColor != value)
                {
                    _foreColor = value;
                    Notify("ForeColor");
                }
            }
        }

        /// <summary>Отоброжаемое значение</summary>
        public string Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    Notify("Value");
                }
            }
        }

        /// <summary>
        /// PropertyChanged Event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region  Notify Properties
        /// <summary>
        /// PropertyChanged event rise
        /// </summary>
        /// <param name="propName">Changed been propName</param>
        protected void Notify(string propName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
