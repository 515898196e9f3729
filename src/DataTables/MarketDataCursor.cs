namespace DataTables
{
    /// <summary>
    /// The 1-based position that the calculations share while they walk the records of a bar table.
    /// </summary>
    internal class MarketDataCursor
    {
        private readonly int _recordCount;

        public MarketDataCursor(int recordCount)
        {
            _recordCount = recordCount;
            Position = 1;
        }

        public int Position { get; set; }

        public int RecordCount()
        {
            return _recordCount;
        }

        public void MoveFirst()
        {
            Position = 1;
        }

        public void MoveNext()
        {
            Position++;
        }

        public void MovePrevious()
        {
            Position--;
        }
    }
}
