/*
 * Holds one named series of extra data, with entries kept ordered by timestamp, along with the
 * settings that decide how its values are formatted for display.
 */
using System;
using System.Collections.Generic;

namespace JalvaDor.Data
{
    public class ExtraDataCollection
    {
        private string _formatValueString;

        public ExtraDataCollection(string name, int precision)
        {
            ExtraDataName = name;
            Precision = precision;
            DataCollection = new SortedList<DateTime, DataEntry>();
        }

        public string ExtraDataName { get; set; }
        public int? Precision { get; set; }
        public string PostFix { get; set; }
        public SortedList<DateTime, DataEntry> DataCollection { get; set; }
        public string FormatValueString
        {
            // An explicitly set string wins. Otherwise a numeric format is built from Precision
            // plus PostFix, so Precision 3 with PostFix "%" gives "N3%". A null Precision falls
            // back to "N2".
            get => !string.IsNullOrEmpty(_formatValueString) ? _formatValueString : Precision.HasValue ? $"N{Precision.Value}" + PostFix : "N2" + PostFix;
            set => _formatValueString = value;
        }
        public bool IsUpDownColor { get; set; }
    }
}
