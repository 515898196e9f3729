/*
 * Holds one item of type T for copy and paste, and raises PropertyChanged for "Data" each time the
 * held item is set. Paste hands the item to its own PasteFromClipBoard and then empties the
 * holder, so a copied item pastes once.
 */
using System.ComponentModel;

namespace JalvaDor
{
    public class ClipBoard<T> : INotifyPropertyChanged where T : class, IDataClipBoard<T>
    {
        private static volatile ClipBoard<T> instance;
        private T _data;

        public ClipBoard()
        {
        }

        public T Data
        {
            get { return _data; }
            set
            {
                _data = value;
                OnPropertyChanged("Data");
            }
        }

        /// <summary>
        /// Each closed type T gets its own shared holder, built on first read.
        /// </summary>
        public static ClipBoard<T> Instance
        {
            get
            {
                if (instance == null)
                    instance = new ClipBoard<T>();

                return instance;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public void Copy(T data)
        {
            Data = data;
        }

        public void Clear()
        {
            Data = null;
        }

        public void Paste(object target)
        {
            // With nothing held or a null target, Paste keeps the item and raises no event.
            if (Data != null)
            {
                if (target != null)
                {
                    var data = Data;
                    data.PasteFromClipBoard(target);
                    // This runs only after PasteFromClipBoard returns, so an exception there
                    // leaves the item held.
                    Data = null;
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
