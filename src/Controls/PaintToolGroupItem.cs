/*
 * Holds one group of paint tools: its tool list, the tool currently chosen in the group's
 * ComboBox, a name and an icon canvas. SelectedPaintToolItems, ItemName and Icon raise
 * PropertyChanged only when a different value is set. GroupName and PaintToolItems are plain
 * properties whose changes are not announced.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace JalvaDor.Controls
{
    public class PaintToolGroupItem : INotifyPropertyChanged
    {
        private string _groupName;
        public string GroupName
        {
            get
            {
                return this._groupName;
            }
            set
            {
                this._groupName = value;
            }
        }
        private PaintToolItem _selectedItem;
        /// <summary>
        /// Set by the group's ComboBox and by AddPaintTools. PaintGroupTool marks this tool when
        /// the group is selected.
        /// </summary>
        public PaintToolItem SelectedPaintToolItems
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Reference comparison, so setting the same tool again raises no event.
                if (value != _selectedItem)
                {
                    _selectedItem = value;
                    InvokePropertyChanged("SelectedPaintToolItems");
                }
            }
        }
        #region INotifyPropertyChanged接口自定义
        /// <summary>
        /// INotifyPropertyChanged注册
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 接口通知
        /// </summary>
        protected virtual void InvokePropertyChanged(string propertyName)
        {
            // Reads the handler once; with no subscribers nothing is raised.
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Created empty in the constructor, so it is non-null until the setter replaces it.
        /// </summary>
        private ObservableCollection<PaintToolItem> _paintToolItems;
        public ObservableCollection<PaintToolItem> PaintToolItems
        {
            get
            {
                return this._paintToolItems;
            }
            set { _paintToolItems = value; }
        }
        private string _itemName;
        public string ItemName
        {
            get
            {
                return this._itemName;
            }
            set
            {
                if (value!=_itemName)
                {
                    this._itemName = value;
                    InvokePropertyChanged("ItemName");
                }

            }
        }
        private Canvas _icon;

        public Canvas Icon
        {
            get { return _icon; }
            set
            {
                if (value != _icon)
                {
                    _icon = value;
                    InvokePropertyChanged("Icon");
                }
            }
        }

        public PaintToolGroupItem()
        {
            this._paintToolItems = new ObservableCollection<PaintToolItem>();
        }
    }
}
