/*
 * Holds dynamic rows as an observable collection whose change events can be held back while rows
 * are inserted or replaced, then released as one Reset or as a targeted Add or Replace. A separate
 * list of DateTime keys, ordered by ReverseComparer, gives the position at which each new row is
 * inserted, so a key's position in it matches its row's index here. The suspend flag is shared
 * state: some methods set it and leave it set, and the next resuming call decides what subscribers
 * see. Columns are keys in each row's dictionary. They can be removed, blanked, or written out as
 * tab-separated text.
 */
namespace JalvaDor.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Dynamic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;


    public class ObservableSortedList : ObservableCollection<ExpandoObject>
    {
        public ObservableSortedList()
        {
            // The comparer reports a later date as the smaller one, so the key list orders dates
            // the reverse of their natural order.
            CustomSortedList = new CustomSortedList<DateTime>(new ReverseComparer<DateTime>());
            suspendCollectionChangeNotification = false;
        }

        /// <summary>
        /// Notifications stay suspended after this returns, so the insert raises nothing until
        /// NotifyChanges, NotifyCollectionChanges or another resuming call runs.
        /// </summary>
        public void InsertValueInIndex(int index, ExpandoObject value)
        {
            SuspendCollectionChangeNotification();
            InsertItem(index, value);
        }

        /// <summary>
        /// Invokes the stored delegate directly instead of through OnCollectionChanged, so the
        /// Reset is raised without BlockReentrancy.
        /// </summary>
        public void NotifyCollectionChanges()
        {
            ResumeCollectionChangeNotification();
            if (collectionChanged != null)
                collectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// A null oldItem means the row was new and is reported as Add; otherwise it is a Replace.
        /// Neither event carries an index.
        /// </summary>
        public void NotifyChanges(ExpandoObject newItem, ExpandoObject oldItem)
        {
            ResumeCollectionChangeNotification();
            if (oldItem == null)
                eventArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItem);
            else
                eventArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItem, oldItem);
            OnCollectionChanged(eventArgs);
        }

        public void ResumeCollectionChangeNotification()
        {
            suspendCollectionChangeNotification = false;
        }

        public void SuspendCollectionChangeNotification()
        {
            suspendCollectionChangeNotification = true;
        }

        /// <summary>
        /// A negative index means the key has no row yet, as IndexOfValue returns -1. Such a row
        /// goes where InsertKey places the key and stays silent. An existing index is replaced with
        /// notifications on.
        /// </summary>
        public void InsertOrUpdate(DateTime key, ExpandoObject value, int index)
        {
            if (index < 0)
            {
                InsertValueInIndex(CustomSortedList.InsertKey(key), value);
                return;
            }

            ResumeCollectionChangeNotification();
            this[index] = value;
        }

        /// <summary>
        /// With notify false the flag is left set, so later changes also stay silent until
        /// something resumes it.
        /// </summary>
        public void InsertIndicator(DateTime key, ExpandoObject value, int index, Boolean notify)
        {
            if (notify)
            {
                ResumeCollectionChangeNotification();
            }
            else
            {
                SuspendCollectionChangeNotification();
            }

            this[index] = value;
        }

        public int IndexOfValue(DateTime key)
        {
            _indexOfKey = -1;
            // An empty key list returns -1 without asking it.
            if (!HasValue) return _indexOfKey;
            _indexOfKey = CustomSortedList.IndexOfValue(key);
            return _indexOfKey;
        }

        public Boolean HasValue
        {
            get
            {
                return CustomSortedList.Count > 0;
            }
        }

        /// <summary>
        /// Hides the base indexer, so this setter runs only when the collection is used through
        /// this type.
        /// </summary>
        public new ExpandoObject this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                // Reading the old value first makes a bad index throw before anything is stored.
                PreviousItemValue = this[index];
                base[index] = value;
                if (suspendCollectionChangeNotification)
                {
                    return;
                }

                eventArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, PreviousItemValue, index);

                OnCollectionChanged(eventArgs);
            }
        }

        /// <summary>
        /// The key list is emptied along with the rows so that later insert positions start from an
        /// empty list.
        /// </summary>
        public void ClearValues()
        {
            if (HasValue)
            {
                CustomSortedList.Clear();
            }

            Clear();
        }

        /// <summary>
        /// Rows that lack the header are skipped. Editing the dictionaries raises no events of its
        /// own, so a single Reset is sent at the end, which also resumes notifications.
        /// </summary>
        public void RemoveColumn(String headerName)
        {
            object item;
            for(int index = 0; index < Count; index++)
            {
                item = this[index];
                if (!(item as IDictionary<string, object>).ContainsKey(headerName))
                {
                    continue;
                }
                (item as IDictionary<string, object>).Remove(headerName);
            }

            NotifyCollectionChanges();
        }

        /// <summary>
        /// Keeps the key and sets its value to an empty string, so the column still exists in every
        /// row that had it.
        /// </summary>
        public void ClearColumn(String headerName)
        {
            object item;
            for (int index = 0; index < Count; index++)
            {
                item = this[index];
                if (!(item as IDictionary<string, object>).ContainsKey(headerName))
                {
                    continue;
                }
                (item as IDictionary<string, object>)[headerName] = string.Empty;
            }
            NotifyCollectionChanges();
        }

        /// <summary>
        /// The rows as text, in the list's order: a line of the columns' headers, then a line a row,
        /// its cells in the columns' order (header, binding name, format; as it is without a
        /// format, blank where the row has none), separated by tabs.
        /// </summary>
        public string ToText(IList<Tuple<string, string, string>> columns)
        {
            // Each row begins with a line break, so there is no trailing newline. For columns
            // ("Time","T","HH:mm") and ("Price","P",null), a row with T at 9:05 and P=1.5 gives
            // "09:05\t1.5" under the header line.
            var text = new StringBuilder(string.Join("\t", columns.Select(c => c.Item1)));
            foreach (IDictionary<string, object> row in this)
            {
                text.AppendLine();
                text.Append(string.Join("\t", columns.Select(c =>
                {
                    object value;
                    if (!row.TryGetValue(c.Item2, out value) || value == null)
                    {
                        return string.Empty;
                    }

                    var formattable = value as IFormattable;
                    // A format is used only when the value is IFormattable and the format is
                    // non-empty. Otherwise current-culture Convert.ToString is used.
                    return formattable != null && !string.IsNullOrEmpty(c.Item3) ? formattable.ToString(c.Item3, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
                })));
            }

            return text.ToString();
        }

        /// <summary>
        /// A suspended event is dropped, not queued.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (suspendCollectionChangeNotification)
            {
                return;
            }

            var handler = collectionChanged;
            if (handler != null)
            {
                using (BlockReentrancy())
                {
                    handler(this, e);
                }
            }
        }

        /// <summary>
        /// Handlers are kept in this class's own field. Each add or remove retries its
        /// compare-exchange until no other thread has changed the field between the read and the
        /// swap.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                var handler = collectionChanged;
                NotifyCollectionChangedEventHandler sameHandler;
                NotifyCollectionChangedEventHandler newHandler;
                do
                {
                    sameHandler = handler;
                    newHandler = (NotifyCollectionChangedEventHandler)Delegate.Combine(sameHandler, value);
                    handler = Interlocked.CompareExchange(ref collectionChanged, newHandler, sameHandler);
                } while ((Object)handler != (Object)sameHandler);
            }
            remove
            {
                var handler = collectionChanged;
                NotifyCollectionChangedEventHandler sameHandler;
                NotifyCollectionChangedEventHandler newHandler;
                do
                {
                    sameHandler = handler;
                    newHandler = (NotifyCollectionChangedEventHandler)Delegate.Remove(sameHandler, value);
                    handler = Interlocked.CompareExchange(ref collectionChanged, newHandler, sameHandler);
                } while ((Object)handler != (Object)sameHandler);
            }
        }

        /// <summary>
        /// Holds the result of the most recent IndexOfValue call.
        /// </summary>
        private int _indexOfKey
        {
            get;
            set;
        }

        private CustomSortedList<DateTime> CustomSortedList;
        /// <summary>
        /// Holds the row displaced by the most recent indexer set, for its Replace event.
        /// </summary>
        private ExpandoObject PreviousItemValue;
        private NotifyCollectionChangedEventHandler collectionChanged;
        private Boolean suspendCollectionChangeNotification;
        private NotifyCollectionChangedEventArgs eventArgs;
    }

    public sealed class ReverseComparer<T> : IComparer<DateTime>
    {
        int IComparer<DateTime>.Compare(DateTime x, DateTime y)
        {
            // Swapping the arguments reverses the order: when x is later than y, the result is
            // negative.
            return y.CompareTo(x);
        }
    }
}
