/*
 * Bindable entry for one drawing tool that pairs a display name, a selection flag, an icon canvas
 * and a callback taking a string. The constructor loads the Generic.xaml theme dictionary from the
 * StockChartX assembly and takes the icon Canvas stored under the given key; the key itself is
 * kept in IconUrl. ItemName, IsSelected and Icon notify on change, while IconUrl does not.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor.Controls
{
    public class PaintToolItem : INotifyPropertyChanged
    {
        #region Private fields

        private string _itemName;
        private bool _isSelected;
        private string _iconUrl;
        /// <summary>
        /// Public field rather than a property, so replacing the callback raises no notification.
        /// </summary>
        public Action<string> Action;
        private Canvas _icon;

        #endregion Private fields

        #region Public properties

        /// <summary>Имя элемента</summary>
        public string ItemName
        {
            get { return _itemName; }
            set
            {
                if (value != _itemName)
                {
                    _itemName = value;
                    InvokePropertyChanged("ItemName");
                }
            }
        }

        /// <summary>Вкл/выкл элемента</summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    InvokePropertyChanged("IsSelected");
                }
            }
        }

        public string IconUrl
        {
            get { return _iconUrl; }
            // Plain setter with no PropertyChanged, so bindings on IconUrl will not see later
            // changes.
            set { _iconUrl = value; }
        }

        public Canvas Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                if(value != _icon)
                {
                    _icon = value;
                    InvokePropertyChanged("Icon");
                }
            }
        }
        #endregion Public properties

        #region Events

        /// <summary>
        /// Событие возникает, когда свойство объекта изменяется
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void InvokePropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion Events

        public PaintToolItem(string itemName, Action<string> action, string iconKey)
        {
            _itemName = itemName;
            Action = action;

            // A new dictionary is loaded for every item. If the key yields nothing or a resource
            // that is not a Canvas, the as cast leaves _icon null.
            ResourceDictionary rd = new ResourceDictionary();
            rd.Source=new System.Uri("/JalvaDor.StockChartX;component/Themes/Generic.xaml", UriKind.Relative);
            _icon = rd[iconKey] as Canvas;

            IconUrl = iconKey;
            // _isSelected already defaults to false, so this setter call raises no notification.
            IsSelected = false;
        }
    }
}
