/*
 * Holds an ordered list of named columns and finds each one by a linear search for the first
 * matching name. The first column added is preceded by a placeholder at index 0, so caller columns
 * start at index 1 and the reported count leaves the placeholder out. Lookups by a missing name
 * fall back without throwing: null or 0 for reads, a fresh column for fetches, and no change for
 * writes, renames and removals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MpJR0EcXGAAs8wRuh0M;
using Xh0RyCc3q92OKHf8KX3;
using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
using System.Security.Cryptography.X509Certificates;

namespace DataTables
{
    class ColumnTable
    {
        private readonly List<Column> columns;
        private PriceSeries series;
        public PriceSeries Series
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return series;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                series = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumn(Column column)
        {

            // The placeholder is added only when the list is empty, so after the first call each
            // column goes straight to the end.
            if (columns.Count == 0)
                columns.Add(new Column(0, "HiLo_JIPnvSRthhhG5tA"));

            columns.Add(column);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(string name)
        {
            // Returns the first match, so with duplicate names the later columns cannot be reached
            // by name. The placeholder at index 0 is searched too.
            for (int c = 0; c < columns.Count; c++)
                if (columns[c].Name == name)
                    return c;

            return -1;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenameColumn(string name, string newStr)
        {
            int j = IndexOf(name);
            if (j == -1)
                return;

            columns[j].Name = newStr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveColumn(string name)
        {
            int j = IndexOf(name);
            if (j == -1)
                return;

            columns.RemoveAt(j);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public double? Value(string FieldName, int RecordIndex)
        {
            int j = IndexOf(FieldName);
            // Returns null for an unknown name, while ValueEx below returns 0, so only this
            // overload tells a missing column apart from a zero value.
            return j == -1 ? null : columns[j].Value(RecordIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ValueEx(string FieldName, int RecordIndex)
        {
            int j = IndexOf(FieldName);
            return j == -1 ? 0 : columns[j].ValueEx(RecordIndex);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Value(string FieldName, int RowIndex, double Value)
        {
            int j = IndexOf(FieldName);
            if (j == -1)
                return;
            columns[j].Value(RowIndex, Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Column GetColumn(string name)
        {
            int j = IndexOf(name);
            // An unknown name yields a new column that is not in the list, so values written to it
            // are not stored in the table.
            return j == -1 ? new Column(0, "") : columns[j];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Column GetColumnAt(int FieldIndex)
        {
            // Only -1 and indexes past the end get the empty fallback column.
            return (FieldIndex == -1 || FieldIndex >= columns.Count) ? new Column() : columns[FieldIndex];
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyColumn(Column des, string src)
        {
            int j = IndexOf(src);
            if (j == -1)
                return;

            Column source = columns[j];

            // Rows are copied from 1 through count inclusive, and des is written in place.
            int count = source.FQbvDUh8y0();
            for (int i = 1; i < count + 1; i++)
                des.Value(i, source.Value(i));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetName(int FieldIndex)
        {
            return (FieldIndex >= 0 && FieldIndex < columns.Count) ? columns[FieldIndex].Name : "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsColumn(string name)
        {
            foreach (Column hn in columns)
            {
                if (hn.Name == name)
                    return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetColumnCount()
        {
            // Subtracts the placeholder, so a table with one added column reports 1 and an empty
            // table reports -1.
            return columns.Count - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColumnTable()
        {

            columns = new List<Column>();
        }
    }
}
