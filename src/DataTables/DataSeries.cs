namespace DataTables
{
    /// <summary>
    /// A named column of a bar table, records 1 to count. An unset record, or one outside that
    /// range, reads as null; a write outside it is dropped.
    /// </summary>
    internal class DataSeries
    {
        private double?[] _values;

        public DataSeries()
            : this(0, "")
        {
        }

        public DataSeries(int count, string name)
        {
            Initialize(count, name);
        }

        public string Name { get; set; }

        public void Initialize(int count, string name)
        {
            _values = new double?[count + 1];
            Name = name;
        }

        public int RecordCount()
        {
            return _values.Length - 1;
        }

        public double? Value(int index)
        {
            return index >= 0 && index < _values.Length ? _values[index] : null;
        }

        public double ValueEx(int index)
        {
            return Value(index) ?? 0;
        }

        public void Value(int index, double? value)
        {
            if (index >= 0 && index < _values.Length)
                _values[index] = value;
        }
    }
}
