/*
 * Draws horizontal level lines between X1 and X2, then their labels. The constructor fills _lines
 * with 19 levels whose fractions rise from 0 to 1; the first 13 carry label text and the rest
 * carry a dash style. Each OnRender pass recomputes every active line's price and pixel row.
 * ResetFibonacciLines reactivates all levels and requests a redraw.
 */
namespace JalvaDor.PaintObjects
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Media;

	public class FibonacciPolylineRecursive : FibonacciShape
	{
		/// <summary>
		/// Returns the inherited _geometry unchanged; the visible lines come from the OnRender
		/// override below, which does not call the base renderer.
		/// </summary>
		protected override Geometry DefiningGeometry
		{
			get
			{
				return this._geometry;
			}
		}

		public FibonacciPolylineRecursive()
		{
			this._lines.Add(new FibonacciLine(0.0, true, "3.0%"));
			this._lines.Add(new FibonacciLine(0.073, true, "23.6%"));
			this._lines.Add(new FibonacciLine(0.146, true, "38.2%"));
			this._lines.Add(new FibonacciLine(0.191, true, "50.0%"));
			this._lines.Add(new FibonacciLine(0.236, true, "61.8%"));
			this._lines.Add(new FibonacciLine(0.309, true, "76.4%"));
			this._lines.Add(new FibonacciLine(0.382, true, "100.0%"));
			this._lines.Add(new FibonacciLine(0.427, true, "123.6%"));
			this._lines.Add(new FibonacciLine(0.472, true, "138.2%"));
			this._lines.Add(new FibonacciLine(0.5, true, "150.0%"));
			this._lines.Add(new FibonacciLine(0.528, true, "161.8%"));
			this._lines.Add(new FibonacciLine(0.573, true, "176.4%"));
			this._lines.Add(new FibonacciLine(0.618, true, "200.0%"));
			this._lines.Add(new FibonacciLine(0.691, true, DashStyles.Dot));
			this._lines.Add(new FibonacciLine(0.764, true, DashStyles.Dash));
			this._lines.Add(new FibonacciLine(0.809, true, DashStyles.Dot));
			this._lines.Add(new FibonacciLine(0.854, true, DashStyles.Dash));
			this._lines.Add(new FibonacciLine(0.927, true, DashStyles.Dot));
			this._lines.Add(new FibonacciLine(1.0, true, DashStyles.Solid));
		}

		public void ResetFibonacciLines()
		{
			using (IEnumerator<FibonacciLine> enumerator = this._lines.GetEnumerator())
			{
				// Sets Active on every line in _lines, including inactive ones, before
				// InvalidateVisual queues a fresh OnRender.
				while (enumerator.MoveNext())
				{
					enumerator.Current.Active = true;
				}
			}
			this.InvalidateVisual();
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			Pen pen;
			Pen linePen = null;
			double y = 0.0;
			using (List<FibonacciLine>.Enumerator enumerator = this.ActiveLines.GetEnumerator())
			{
				// Builds one base pen from Stroke and StrokeThickness. Each line draws with its
				// own clone, so whatever SetLinePen applies for one line's DashStyle does not
				// carry over to the next.
				pen = new Pen(this.Stroke, this.StrokeThickness);
				while (enumerator.MoveNext())
				{
					FibonacciLine current = enumerator.Current;
					// Price is recomputed on every render from the current StartPrice and
					// EndPrice, so moving either end moves all levels.
					current.Price = this.CalculateFibonacci(this.StartPrice, this.EndPrice, current.Percentage);
					y = this.GetYPixel(current.Price);
					Point leftPoint = new Point(this.X1, y);
					Point rightPoint = new Point(this.X2, y);
					// Stored before PrepareForDrawing adjusts the points by ref, so Position keeps
					// the unadjusted right end at the level's row.
					current.Position = rightPoint;
					this.PrepareForDrawing(ref leftPoint, ref rightPoint);
					linePen = pen.Clone();
					FibonacciShape.SetLinePen(linePen, current.DashStyle);
					drawingContext.DrawLine(linePen, leftPoint, rightPoint);
				}
			}
			// Runs after the loop, so the labels read the Price and Position just set on each
			// active line.
			this.ShowLabelsPricePercentage(drawingContext);
		}

		/// <summary>
		/// Holds mutable internal fields only, with no behaviour of its own.
		/// </summary>
		internal sealed class LinePointInfo
		{
			internal bool IsSet;

			internal VectorShape Shape;

			internal DateTime Time;

			internal ChartDataPoint DataPoint;

			internal LinePointInfo()
			{
			}
		}
	}
}
