/*
 * Draws each active Fibonacci level as a horizontal segment from X1 to X2. The geometry getter
 * turns StartPrice, EndPrice and each level's ratio into a price, then into a y pixel. It writes
 * that Price and the segment's right end (Position) back onto the line objects. The constructor
 * seeds fourteen levels, ResetFibonacciLines restores the default visible set, and OnRender adds
 * labels over the drawn shape.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using JalvaDor.LineStudies;

namespace JalvaDor.PaintObjects
{
	public class FibonacciPolyline : FibonacciShape
	{
		protected override Geometry DefiningGeometry
		{
			get
			{
				Point startPoint, endPoint;

				// Clearing first stops segments from earlier reads piling up, because the getter
				// rebuilds the geometry on every access.
				_geometry.Clear();

				double yPixel = 0;

				using (var context = _geometry.Open())
				{
					//Fetch all active lines
					foreach (FibonacciLine line in ActiveLines)
					{
						// Reading the geometry has side effects: it overwrites each line's Price
						// and Position.
						line.Price = CalculateFibonacci(StartPrice, EndPrice, line.Percentage);

						yPixel = GetYPixel(line.Price);

						//Start Point
						startPoint = new Point(X1, yPixel);

						//End Point
						endPoint = new Point(X2, yPixel);
						line.Position = endPoint;

						PrepareForDrawing(ref startPoint, ref endPoint);

						// Whole line
						context.BeginFigure(startPoint, true, false);
						context.LineTo(endPoint, true, false);
					}
				}

				return _geometry;
			}
		}

		public FibonacciPolyline()
		{
			// The 0.000 and 1.000 levels end up active whatever flag is passed here. The other
			// levels take the flag they are given.
			_lines.Add(new FibonacciLine(0.000, true));
			_lines.Add(new FibonacciLine(0.146, false));
			_lines.Add(new FibonacciLine(0.191, false));
			_lines.Add(new FibonacciLine(0.236, false));
			_lines.Add(new FibonacciLine(0.382, true));
			_lines.Add(new FibonacciLine(0.500, true));
			_lines.Add(new FibonacciLine(0.618, true));
			_lines.Add(new FibonacciLine(0.764, false));
			_lines.Add(new FibonacciLine(0.809, false));
			_lines.Add(new FibonacciLine(0.854, false));
			_lines.Add(new FibonacciLine(1.000, true));
			_lines.Add(new FibonacciLine(1.618, false));
			_lines.Add(new FibonacciLine(2.618, false));
			_lines.Add(new FibonacciLine(4.236, false));
		}

		public void ResetFibonacciLines()
		{
			var fibNumbers = new List<double>();
			fibNumbers.Add(0.000);
			fibNumbers.Add(0.382);
			fibNumbers.Add(0.500);
			fibNumbers.Add(0.618);
			fibNumbers.Add(1.000);

			// Contains uses exact double equality, so only levels whose ratio equals one of these
			// literals exactly are switched on. A level edited to 0.3821 would be switched off.
			foreach (FibonacciLine item in _lines)
				if (fibNumbers.Contains(item.Percentage))
					item.Active = true;
				else
					item.Active = false;

			InvalidateVisual();
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			// Labels are drawn after the base shape, so they sit on top of the lines.
			ShowLabelsPricePercentage(drawingContext);
		}
	}
}
