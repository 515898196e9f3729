using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using JalvaDor.Controls;
using Xunit;

namespace JalvaDor.Tests
{
    // The rows of the table of values (ObservableSortedList), set as the chart sets them for a bar
    // (TableValuesControl.GetValue, then AddOrUpdateValue), and their text for the clipboard.
    public class TableValuesTests
    {
        private static readonly DateTime D1 = new DateTime(2024, 3, 1, 12, 0, 0), D2 = new DateTime(2024, 3, 4, 12, 0, 0), D3 = new DateTime(2024, 3, 5, 12, 0, 0);

        private static void SetRow(ObservableSortedList rows, DateTime date, double close, object average)
        {
            var index = rows.IndexOfValue(date);
            var row = (IDictionary<string, object>)(index < 0 ? new ExpandoObject() : rows[index]);
            row["Date"] = date;
            row["Last"] = close;
            row["MA 1"] = average;
            rows.InsertOrUpdate(date, (ExpandoObject)row, index);
        }

        [Fact]
        public void NewBar_TakesItsDatesPlaceNewestFirst_AndAnUpdateKeepsItsRow()
        {
            var rows = new ObservableSortedList();
            SetRow(rows, D1, 10, string.Empty);
            SetRow(rows, D3, 30, 20.5);
            SetRow(rows, D2, 20, 15.0);
            var last = rows[0];

            SetRow(rows, D3, 31, 20.75);

            Assert.Equal(new[] { D3, D2, D1 }, rows.Select(r => (DateTime)((IDictionary<string, object>)r)["Date"]));
            Assert.Same(last, rows[0]);
            Assert.Equal(31d, ((IDictionary<string, object>)rows[0])["Last"]);
            Assert.Equal(1, rows.IndexOfValue(D2));
        }

        [Fact]
        public void Copy_ListsHeadersThenRowsInTheColumnsFormats_ClearedCellsBlank()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var rows = new ObservableSortedList();
                SetRow(rows, D1, 10, string.Empty);
                SetRow(rows, D2, 20.126, 15.5);
                var columns = new List<Tuple<string, string, string>>
                {
                    Tuple.Create("Date", "Date", "d"), Tuple.Create("Close", "Last", "n2"), Tuple.Create("Average", "MA 1", (string)null), Tuple.Create("Other", "X", "n2")
                };

                Assert.Equal("Date\tClose\tAverage\tOther" + Environment.NewLine + "03/04/2024\t20.13\t15.5\t" + Environment.NewLine + "03/01/2024\t10.00\t\t",
                    rows.ToText(columns));

                rows.ClearColumn("MA 1");

                Assert.EndsWith("03/04/2024\t20.13\t\t" + Environment.NewLine + "03/01/2024\t10.00\t\t", rows.ToText(columns));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
