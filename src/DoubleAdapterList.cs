/*
 * Presents either an IList<double> or an ISeriesDataAccess as a read-only IList<double>, picking
 * the backing source by an InputType tag set in SetSource. The indexer, Count and both
 * GetEnumerator methods switch on that tag and read the current source on each call. Setting one
 * source leaves the other field untouched; only the tag decides which is used. Members that would
 * change the list do nothing, and Dispose drops both references.
 */
using System.Collections;

namespace JalvaDor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

	[DebuggerDisplay("Count = {Count} InputType = {_inputType.ToString()}")]
    public class DoubleAdapterList: IList<double>, IDisposable
    {
        #region Data

        private IList<double> _doubleList;

		private InputType _inputType;

		private ISeriesDataAccess _series;

        #endregion
        #region Constructor

        /// <summary>
        /// _inputType keeps its default of DoubleList (0), so this new empty list is the active
        /// source and Count is 0.
        /// </summary>
        public DoubleAdapterList()
        {
            _doubleList = new List<double>();
        }

        public DoubleAdapterList(IList<double> source)
        {
            SetSource(source);
        }

		public DoubleAdapterList(ISeriesDataAccess source)
		{
			SetSource(source);
		}

        #endregion
        #region Public methods

        /// <summary>
        /// The earlier series reference stays in _series but is ignored while the tag says
        /// DoubleList.
        /// </summary>
        public void SetSource(IList<double> source)
        {
            _doubleList = source;
			_inputType = InputType.DoubleList;
        }

		public void SetSource(ISeriesDataAccess source)
		{
			_series = source;

			_inputType = InputType.Series;
		}

        #endregion
        #region IList<double> Members

        public int IndexOf(double item)
        {
            return -1;
        }

        /// <summary>
        /// Bounds checking is left to whichever source is active.
        /// </summary>
        public double this[int index]
        {
            get
            {
				switch (_inputType)
				{
					case InputType.DoubleList:
						return _doubleList[index];
					case InputType.Series:
						return _series[ index ];
					default:
						return double.NaN;
				}
            }
            set { }
        }

        public void Insert(int index, double item)
        {
        }

        public void RemoveAt(int index)
        {
        }

        #endregion
        #region ICollection<double>

        public void Add(double item)
        {
        }

        public void Clear()
        {
        }

        public bool Contains(double item)
        {
            return true;
        }

        public void CopyTo(double[] array, int arrayIndex)
        {
        }

        public int Count
        {
            get
			{
				switch ( _inputType )
				{
					case InputType.DoubleList:
						// A null source counts as empty rather than throwing, which is what Count
						// shows after Dispose.
						return _doubleList == null ? 0 : _doubleList.Count;
					case InputType.Series:
						return _series == null ? 0 : _series.RecordCount;
					default:
						return 0;
				}
			
			}
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(double item)
        {
            return false;
        }

        #endregion
        #region IEnumerable<double>

        public IEnumerator<double> GetEnumerator()
        {
			// Each call returns a new enumerator; the series one starts before the first record.
			switch ( _inputType )
			{
				case InputType.DoubleList:
					return _doubleList.GetEnumerator();
				case InputType.Series:
					return new SeriesEnumerator( _series );
				default:
					return null;
			}
        }

		/// <summary>
		/// Index-based enumerator over a series. It rereads RecordCount on every MoveNext, so
		/// records added during enumeration are still reached.
		/// </summary>
		private sealed class SeriesEnumerator: IEnumerator<double>
		{
			readonly ISeriesDataAccess _series;
			int position = -1;

			object System.Collections.IEnumerator.Current
			{
				get { return _series[ position ]; }
			}

			public double Current
			{
				get { return _series[ position ]; }
			}

			public SeriesEnumerator( ISeriesDataAccess series )
			{
				_series = series;
			}

			public void Dispose()
			{
			}

			public bool MoveNext()
			{
				// The position keeps growing past the end, so each further MoveNext also returns
				// false until Reset.
				position++;
				return (position < _series.RecordCount);
			}

			public void Reset()
			{
				position = -1;
			}

		}

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _doubleList = null;
			_series = null;
        }

        #endregion
        #region IEnumerable

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
			switch ( _inputType )
			{
				case InputType.DoubleList:
					return _doubleList.GetEnumerator();
				case InputType.Series:
					return new SeriesEnumerator( _series );
				default:
					return null;
			}
        }

		#endregion

		/// <summary>
		/// Zero is DoubleList, the value the tag holds before any SetSource call.
		/// </summary>
		private enum InputType
		{
			DoubleList = 0,
			Series = 1
		}
    }
}
