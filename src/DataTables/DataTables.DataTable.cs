/*
 * Keeps an ordered list of named DataSeries columns plus a cursor reference that the table stores
 * but never reads itself. Every lookup by name is a linear scan that returns the first match. Each
 * accessor turns a missing name into a neutral result (null, 0, an empty series, or no effect)
 * rather than an error. The first column added is preceded by a placeholder series, so real
 * columns start at index 1. Records are addressed from 1 up to RecordCount, as the copy loop
 * shows.
 */
namespace DataTables
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using StringLookup = StringResources.StringLookup;

    internal class DataTable
    {
        /// <summary>
        /// Order matters: index 0 holds the placeholder once any column is added, and name lookups
        /// return the earliest match.
        /// </summary>
        private readonly List<DataSeries> columns;
        /// <summary>
        /// Only GetSource and SetSource touch this; no other method here reads it.
        /// </summary>
        private MarketDataCursor source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable()
        {
            this.columns = new List<DataSeries>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public MarketDataCursor GetSource() => 
            this.source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetSource(MarketDataCursor value)
        {
            this.source = value;
        }

        /// <summary>
        /// The first call inserts a placeholder with a looked-up name ahead of the given series, so
        /// in a fresh table the first real column sits at index 1 and GetLastIndex returns 1. Names
        /// are not checked for duplicates: a repeated name is added, but FindColumnIndex only ever
        /// finds the earlier column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumn(DataSeries series)
        {
            if (this.columns.Count == 0)
            {
                this.columns.Add(new DataSeries(0, StringLookup.P3oGDq1uTd(0x5EB2)));
            }
            this.columns.Add(series);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FindColumnIndex(string name)
        {
            for (int index = 0; index < this.columns.Count; index++)
            {
                if (this.columns[index].Name == name)
                {
                    return index;
                }
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenameColumn(string oldName, string newName)
        {
            int columnIndex = this.FindColumnIndex(oldName);
            if (columnIndex != -1)
            {
                this.columns[columnIndex].Name = newName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveColumn(string name)
        {
            int columnIndex = this.FindColumnIndex(name);
            if (columnIndex != -1)
            {
                this.columns.RemoveAt(columnIndex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double? Value(string FieldName, int RecordIndex)
        {
            int columnIndex = this.FindColumnIndex(FieldName);
            if (columnIndex == -1)
            {
                return null;
            }
            return this.columns[columnIndex].Value(RecordIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ValueEx(string FieldName, int RecordIndex)
        {
            int columnIndex = this.FindColumnIndex(FieldName);
            if (columnIndex == -1)
            {
                return 0.0;
            }
            return this.columns[columnIndex].ValueEx(RecordIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Value(string FieldName, int RowIndex, double Value)
        {
            int columnIndex = this.FindColumnIndex(FieldName);
            if (columnIndex != -1)
            {
                this.columns[columnIndex].Value(RowIndex, new double?(Value));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSeries GetColumn(string name)
        {
            int columnIndex = this.FindColumnIndex(name);
            if (columnIndex == -1)
            {
                return new DataSeries(0, "");
            }
            return this.columns[columnIndex];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSeries GetColumnAt(int index)
        {
            if (index != -1)
            {
                if (index < this.columns.Count)
                {
                    return this.columns[index];
                }
            }
            return new DataSeries();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyValuesTo(DataSeries target, string name)
        {
            int columnIndex = this.FindColumnIndex(name);
            if (columnIndex != -1)
            {
                DataSeries series = this.columns[columnIndex];
                int recordCount = series.RecordCount();
                for (int record = 1; record < recordCount + 1; record++)
                {
                    target.Value(record, series.Value(record));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetName(int FieldIndex)
        {
            if (FieldIndex >= 0)
            {
                if (FieldIndex < this.columns.Count)
                {
                    return this.columns[FieldIndex].Name;
                }
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasColumn(string name)
        {
            foreach (DataSeries series in this.columns)
            {
                if (series.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1 for an empty table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public int GetLastIndex() => 
            this.columns.Count - 1;
    }
}
