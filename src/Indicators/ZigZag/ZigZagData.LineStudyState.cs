using JalvaDor.LineStudies;
using JalvaDor.PaintObjects;
using System.Collections.Generic;
using System.Windows.Media;

namespace JalvaDor.Indicators.ZigZag
{
	internal sealed partial class ZigZagData
	{
		/// <summary>
		/// Nested drawing state for a line study; the constructor leaves every field at its
		/// default, so SelectionDots stays null until assigned.
		/// </summary>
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

			internal Dictionary<Corner, SelectionDot> SelectionDots;

			internal bool IsMoving;

			internal int SelectedDotIndex;

			internal bool IsVisible;

			internal LineStudyState()
			{
			}
		}
	}
}
