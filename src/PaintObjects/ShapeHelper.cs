using System;
using System.Windows;
using System.Windows.Media;
using JalvaDor.Commands;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Extensions;
using JalvaDor.PriceStyles;
using JalvaDor.PaintObjects;

namespace JalvaDor.PaintObjects
{    
	public static partial class ShapeHelper
	{
		public static double GetYPixel(this Point point)
		{
			return point.Y;
		}

		/// <summary>
		/// Whether the two values differ by less than a millionth.
		/// </summary>
		public static bool IsCloseTo(this double value, double other)
		{
			return Math.Abs(value - other) < 1e-6;
		}

		public static double RoundTo(this double value, int decimals)
		{
			return Math.Round(value, Math.Max(0, Math.Min(15, decimals)));
		}

		/// <summary>
		/// How far a label keeps from the line it stands on: the shape's stroke.
		/// </summary>
		public static double GetShapeHeight(this System.Windows.Shapes.Shape shape)
		{
			return shape.StrokeThickness;
		}

		public static bool HasInputValue(this string text)
		{
			return !string.IsNullOrWhiteSpace(text);
		}

		/// <summary>
		/// Draws a label of a selected line, as the lines draw their labels.
		/// </summary>
		public static void DrawSelectionText(this DrawingContext drawingContext, FormattedText text, Point origin)
		{
			drawingContext.DrawText(text, origin);
		}

		/// <summary>
		/// The brush as the text that <see cref="JalvaDor.Factory.BrushFactory"/> reads back; null
		/// for none.
		/// </summary>
		public static string Serialize(this Brush brush)
		{
			return brush == null ? null : brush.ToString();
		}

		public static string XmlSerialize(this Brush brush)
		{
			return brush.Serialize();
		}

		public static string ToJson<T>(this T value) where T : Brush
		{
			return value.Serialize();
		}

		/// <summary>
		/// The font's family name, which <see cref="JalvaDor.Factory.FontFamilyFactory"/> reads back.
		/// </summary>
		public static string Serialize(this FontFamily fontFamily)
		{
			return fontFamily == null ? null : fontFamily.Source;
		}

		public static Point GetMidPoint(this MultiPointShape shape)
		{
			double x = 0, y = 0;

			x = (shape.X1 + shape.X2) / 2;
			y = (shape.Y1 + shape.Y2) / 2;

			return new Point(x, y);
		}

		public static Point GetLabelPosition(Point start, Point end, CrossPosition crossPosition, FormattedText text, double strokeThickness)
		{
			double x = GetLabelXPixel(start, end, crossPosition, text.Width);
			double y = GetLabelYPixel(start, end, crossPosition, text.Height);

			return new Point(x, y);
		}

		private static double GetLabelXPixel(Point start, Point end, CrossPosition crossPosition, double width)
		{
			double x = 0;

			if (crossPosition == CrossPosition.TopLeft || crossPosition == CrossPosition.BottomLeft)
			{
				x = Math.Min(start.X, end.X);
			}

			else
			{
				// A right label ends at the rightmost X. For example, Max 300 and width 40 give
				// 260.
				x = Math.Max(start.X, end.X) - width;
			}

			return x;
		}

		private static double GetLabelYPixel(Point start, Point end, CrossPosition crossPosition, double height)
		{
			// The left and right ends are chosen by X, so the label sits at the line's end on the
			// chosen side whatever order the points come in. When the X values are equal, end
			// counts as the left end.
			double rightY = start.X < end.X ? end.Y : start.Y;
			double leftY = start.X < end.X ? start.Y : end.Y;
			double lineY = crossPosition == CrossPosition.TopLeft || crossPosition == CrossPosition.BottomLeft ? leftY : rightY;

			double labelYPixel = 0;

			switch (crossPosition)
			{
				case CrossPosition.TopLeft:
				case CrossPosition.TopRight:
					// WPF Y grows downward, so a top label ends 1 pixel above the line. For
					// example, lineY 100 and height 12 give 87.
					return lineY - 1 - height;

				case CrossPosition.BottomLeft:
				case CrossPosition.BottomRight:
					return lineY + 1;

				default:
					// A corner outside the four named ones gives 0.
					return labelYPixel;
			}
		}
	}
}
