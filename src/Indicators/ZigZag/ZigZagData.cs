/*
 * Holds one zigzag point as a type, a time, a price value and a first-calculated flag, each
 * exposed through a plain read-write property over a private field. The nested LineStudyState
 * bundles a drawn line study's endpoints, text, brushes, pattern, selection dots and flags.
 */
using JalvaDor.LineStudies;
using JalvaDor.PaintObjects;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace JalvaDor.Indicators.ZigZag
{
	internal sealed partial class ZigZagData
	{
		private ZigZagType _type;

		private System.DateTime _dateTime;

		private double _value;

		private bool _isFirstCalculated;

		internal ZigZagType Type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		internal System.DateTime DateTime
		{
			get
			{
				return this._dateTime;
			}
			set
			{
				this._dateTime = value;
			}
		}

		internal double Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
			}
		}

		internal bool IsFirstCalculated
		{
			get
			{
				return this._isFirstCalculated;
			}
			set
			{
				this._isFirstCalculated = value;
			}
		}

		/// <summary>
		/// Copies each argument directly into its backing field; isFirst becomes IsFirstCalculated.
		/// </summary>
		public ZigZagData(ZigZagType type, System.DateTime dateTime, double value, bool isFirst)
		{
			this._type = type;
			this._dateTime = dateTime;
			this._value = value;
			this._isFirstCalculated = isFirst;
		}

		internal sealed class LineStudyState
		{
			internal bool IsSelected;

			internal string Text;

			internal ChartPoint StartPoint;

			internal ChartPoint EndPoint;

			internal Brush Stroke;

			internal LinePattern StrokePattern;

			internal Brush Fill;

			internal bool IsDrawing;

			/// <summary>
			/// Keyed by Corner, so each corner holds at most one selection dot.
			/// </summary>
			internal Dictionary<Corner, LineStudy.SelectionDotInfo> SelectionDots;

			internal bool IsMoving;

			internal int SelectedDotIndex;

			internal bool IsVisible;

			/// <summary>
			/// Sets nothing, so fields start at defaults: null references, false flags and a zero
			/// SelectedDotIndex.
			/// </summary>
			internal LineStudyState()
			{
			}
		}
	}
}
