using System.Collections.Generic;
using System.ComponentModel;
namespace JalvaDor.Framework.Collections
{
    /// <summary> 
    /// A BindingList that can sort itself. 
    /// </summary>
    public class SortedBindingList<T> : BindingList<T>
    {

        /// <summary>
        /// Only stored and returned; no method here ever changes these, so a re-sort always passes
        /// a null property and ascending direction.
        /// </summary>
        ListSortDirection sortDirection = ListSortDirection.Ascending;
        PropertyDescriptor sortProperty;

        // Have to keep track of whether we can sort or not 
        bool _canSort;

        /// <summary>
        /// Supplies the whole ordering; the sort direction and property are never applied to it.
        /// </summary>
        private IComparer<T> acg;

        /// <summary> 
        /// Marks the collection as sortable. 
        /// </summary> 
        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        /// <summary> 
        /// Gets the sorted direction. 
        /// </summary> 
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return sortDirection;
            }
        }

        /// <summary> 
        /// Gets the sorted property descriptor. 
        /// </summary> 
        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return sortProperty;
            }
        }

        /// <summary>
        /// Gets the comparer algorythm
        /// </summary>
        public IComparer<T> ComparerAlgorythm
        {
            get
            {
                return acg;
            }
            private set
            {
                acg = value;
            }
        }

        /// <summary> 
        /// Initializes a new instance of the <see cref="SortedBindingList{T}"/> class. 
        /// </summary> 
        public SortedBindingList(IList<T> source, IComparer<T> comparerAlgorythm)
        {
            ComparerAlgorythm = comparerAlgorythm;
            ResetItems(source);
            // A null property is the only case that sorts, so passing null here orders the initial
            // items by the comparer.
            ApplySortCore(null, ListSortDirection.Ascending);
        }


        /// <summary>
        /// Forces a re-sort
        /// </summary>
        public void Sort()
        {
            ApplySortCore(sortProperty, sortDirection);
        }
        #region implementations
        /// <summary> 
        /// Applies sorting to the list (generic). 
        /// </summary> 
        /// <param name="prop">The sortProperty to sort.</param> 
        /// <param name="direction">The sort direction.</param> 
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            object newItems = null;
            // Any property descriptor, such as one from a grid column click, leaves the list
            // untouched; only the comparer orders items.
            if (prop != null)
            {
                return;
            }
            // Copy the unsorted items to a list 
            newItems = new List<T>(Items);
            (newItems as List<T>).Sort(ComparerAlgorythm);
            // ResetItems clears and reinserts items with sorting disabled, so the ItemAdded events
            // it raises cannot start nested re-sorts.
            ResetItems(newItems as List<T>);
            // Raises one Reset notification after the rebuild so bound views refresh once.
            base.ResetBindings();
        }

        /// <summary> 
        /// Raised to indicate that the list changed. 
        /// </summary> 
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);
            // Every single add triggers a full copy and sort, so adding n items one by one costs n
            // sorts.
            if ((e.ListChangedType == ListChangedType.ItemAdded) && _canSort)
            {
                // When an item is added, resort the list 
                this.Sort();
            }
        }

        /// <summary> 
        /// Adds an item and sorts. 
        /// </summary> 
        protected override object AddNewCore()
        {
            var newItem = base.AddNewCore();
            if (_canSort)
            {
                // Places the newly added item in the correct (sorted) order 
                this.Sort();
            }
            return newItem;
        }
        #endregion
        /// <summary> 
        /// Loads items into a list, but does not sort until after all the items are added. 
        /// </summary> 
        /// <param name="items">The items to use when reseting the list.</param> 
        private void ResetItems(IList<T> items)
        {
            // The finally re-enables sorting even when an insert throws, so later adds still keep
            // the order.
            try
            {
                _canSort = false;
                ClearItems();
                // Items are read by index from the source; passing this list's own Items would be
                // cleared before the copy.
                for (var i = 0; i < items.Count; i++)
                {
                    InsertItem(i, items[i]);
                }
            }
            finally
            {
                _canSort = true;
            }
        }
    }
}
