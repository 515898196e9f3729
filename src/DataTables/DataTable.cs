/*
 * Keeps an ordered list of named DataField columns and a BarCursor source, and reads or writes
 * values by field name. Each name-based call goes through FindFieldIndex, a linear search where
 * the first match wins, and when the name is missing it does nothing or returns a default. The
 * first AddField on an empty table inserts a TIME field at index 0, so added fields start at index
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor;
namespace DataTables
{
    internal class DataTable
    {
        private readonly List<DataField> _dbStructs;

        private BarCursor _source;

        public BarCursor GetSource()
        {
            return _source;
        }

        public void SetSource(BarCursor source)
        {
            _source = source;
        }

        public void AddField(DataField dbStruct)
        {
            // TIME is added only to an empty table, so after every field is removed the next
            // AddField inserts it again; removing just TIME shifts the others down without
            // restoring it.
            if (_dbStructs.Count == 0) 
                _dbStructs.Add(new DataField(0, "TIME"));
            _dbStructs.Add(dbStruct);
        }

        public int FindFieldIndex(string FieldName)
        {
            for (int i = 0; i < _dbStructs.Count; i++)
            {
                if (_dbStructs[i].Name == FieldName)
                    return i;
            }
            return -1;
        }

        public void RenameField(string FieldName, string NewName)
        {
            int nIndex = FindFieldIndex(FieldName);
            if (nIndex == -1)
                return;

            _dbStructs[nIndex].Name = NewName;
        }

        public void RemoveField(string FieldName)
        {
            int nIndex = FindFieldIndex(FieldName);
            if (nIndex == -1)
                return;

            _dbStructs.RemoveAt(nIndex);
        }

        /// <summary>
        /// A missing field gives null here, while ValueEx gives 0, so ValueEx callers can't tell a
        /// missing field from a stored zero.
        /// </summary>
        public double? Value(string FieldName, int RecordIndex)
        {
            int nIndex = FindFieldIndex(FieldName);
            if (nIndex == -1)
                return null;

	        return _dbStructs[nIndex].Value(RecordIndex);
        }
        public double ValueEx(string FieldName, int RecordIndex)
        {
            int nIndex = FindFieldIndex(FieldName);
            if (nIndex == -1)
                return 0;

            return _dbStructs[nIndex].ValueEx(RecordIndex);
        }

        public void Value(string FieldName, int RowIndex, double Value)
        {
            int nIndex = FindFieldIndex(FieldName);
            if (nIndex == -1)
                return;

            _dbStructs[nIndex].Value(RowIndex, Value);
        }

        public DataField GetField(string FieldName)
        {
            int nIndex = FindFieldIndex(FieldName);
            // The placeholder isn't added to the table, so values written to it are not kept.
            if (nIndex == -1)
                return new DataField(0, "");

            return _dbStructs[nIndex];
        }

        public DataField GetFieldAt(int FieldIndex)
        {
            // An index of -1 or one past the end yields a fresh default field instead of an
            // element.
            if (FieldIndex == -1 || FieldIndex >= _dbStructs.Count)
                return new DataField();

            return _dbStructs[FieldIndex];
        }

        public void CopyFieldValues(DataField structF, string GetFieldName)
        {
            int nIndex = FindFieldIndex(GetFieldName);
            if (nIndex == -1)
                return;
            DataField structGet = _dbStructs[nIndex];
            // Records are copied by 1-based index from 1 through the count that TOn1OyYc9w
            // reports; a count of 3 copies records 1, 2 and 3 into structF.
            int Count = structGet.TOn1OyYc9w();
            for (int i = 1; i < Count+1; i++)
                structF.Value(i, structGet.Value(i));
        }

        public string GetName(int FieldIndex)
        {
            if (FieldIndex >= 0 && FieldIndex < _dbStructs.Count)
                return _dbStructs[FieldIndex].Name;
            return "";
        }

        public bool HasField(string _FieldName)
        {
            foreach (var item in _dbStructs)
            {
                if (item.Name == _FieldName)
                {
                    return true;
                }
            }
            return false;

        }
        public int LastFieldIndex()
        {
            // Returns -1 while no field has been added.
            return _dbStructs.Count-1;
        }

        public DataTable()
        {
            _dbStructs = new List<DataField>();
        }
    }
}
