using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.Linq;
using JalvaDor.Controls;
using Xunit;

namespace JalvaDor.Tests
{
    // The rows of the table of values (ObservableSortedList), added as the chart adds a bar's row
    // (TableValuesControl.GetValue, then AddOrUpdateValue for a date without one).
    public class TableValuesTests
    {
        private static readonly DateTime D1 = new DateTime(2024, 3, 1, 12, 0, 0), D2 = new DateTime(2024, 3, 4, 12, 0, 0), D3 = new DateTime(2024, 3, 5, 12, 0, 0);

        private static void SetRow(ObservableSortedList rows, DateTime date)
        {
            var row = (IDictionary<string, object>)new ExpandoObject();
            row["Date"] = date;
            // The row's current index for its date is passed in, as the chart does. A new date
            // gets its sorted place.
            rows.InsertOrUpdate(date, (ExpandoObject)row, rows.IndexOfValue(date));
        }

        [Fact]
        public void NewBar_TakesItsDatesPlaceNewestFirst()
        {
            var rows = new ObservableSortedList();
            SetRow(rows, D1);
            SetRow(rows, D3);
            SetRow(rows, D2);

            // Although the rows are added as D1, D3, D2, they still read newest first.
            Assert.Equal(new[] { D3, D2, D1 }, rows.Select(r => (DateTime)((IDictionary<string, object>)r)["Date"]));
            Assert.Equal(1, rows.IndexOfValue(D2));
        }

        [Fact]
        public void HiddenTable_ClearsItsRowsFromTheGrid()
        {
            var rows = new ObservableSortedList();
            SetRow(rows, D1);
            rows.NotifyCollectionChanges();
            var actions = new List<NotifyCollectionChangedAction>();
            rows.CollectionChanged += (sender, e) => actions.Add(e.Action);

            rows.ClearValues();

            // Clearing raises a single Reset, not one Remove per row.
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, actions);
        }
    }
}
