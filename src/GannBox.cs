/*
 * Draws a Gann box on a chart panel canvas: a rectangle, two fans of five rays each, and an
 * invisible diagonal that carries the study's anchor points. On the StartPaint call DrawLineStudy
 * creates every shape, adds it to the parent canvas with one shared z-index, and raises the
 * creation event on the chart. Every later call repositions the same shapes from the rectangle it
 * is given. The Set* overrides and RemoveLineStudy then work on those same shape objects, so they
 * need StartPaint to have run first.
 */
namespace JalvaDor {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using PaintObjects;
	using PaintObjects.Types;

	public class GannBox : LineStudies.LineStudy, IContextAbleLineStudy {
		/// <summary>
		/// Rays fanned from the (Left, Top) corner. DrawFan indexes this array by ratio position,
		/// so it must hold at least as many lines as ratios.
		/// </summary>
		readonly Line[] lines;
		/// <summary>
		/// Rays fanned from the (Left, Bottom) corner, filled by DrawFan with Top and Bottom
		/// swapped.
		/// </summary>
		readonly Line[] reverseLines;
		ContextLine contextLine;
		Line helperLine;
		Rectangle box;
		/// <summary>
		/// Slope multipliers for the rays. Entries up to 1 end on the box's far vertical edge, and
		/// larger ones end on its bottom edge.
		/// </summary>
		readonly double[] ratios;

		public GannBox(string key, Brush stroke, ChartPanel chartPanel) : base(key, stroke, chartPanel) {
			lines = new Line[5];
			reverseLines = new Line[5];
			ratios = new[] { 0.25, 0.5, 1d, 2d, 4d };
			StudyType = LineStudies.StudyType.GannBox;
		}

		internal override void DrawLineStudy(RectEx rect, LineStudies.LineStatus lineStatus) {
			RectEx rectEx, rectEx1;

			// Shapes are created only once, on StartPaint. Any other status reuses the existing
			// instances.
			if (lineStatus == LineStudies.LineStatus.StartPaint) {
				for (var i = 0; i < lines.Length; i++) {
					lines[i] = new Line {Tag = this};
					Panel.SetZIndex(lines[i], PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
					GetParentCanvas().Children.Add(lines[i]);
				}

				for (var i = 0; i < reverseLines.Length; i++) {
					reverseLines[i] = new Line {Tag = this};
					Panel.SetZIndex(reverseLines[i], PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
					GetParentCanvas().Children.Add(reverseLines[i]);
				}

				helperLine = new Line {Tag = this};
				Panel.SetZIndex(helperLine, PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
				GetParentCanvas().Children.Add(helperLine);

				box = new Rectangle { Tag = this, StrokeThickness = StrokeThickness, Stroke = Stroke };
				// A new WPF Rectangle starts with no Fill, so this always runs. A transparent
				// fill, unlike a null one, lets the box interior take mouse hits.
				if (box.Fill == null) {
					box.Fill = new SolidColorBrush(Colors.Transparent);
				}
				box.Tag = this;
				box.Opacity = Opacity;
				GetParentCanvas().Children.Add(box);
				Panel.SetZIndex(box, PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
				contextLine = new ContextLine(this);

				LineStudyCreated = true;
				// The event is raised only after every shape is on the canvas, so handlers can
				// already reach them.
				_chartX.MbPGyD274o(new StockChartX.LineStudyCreatedEventArgs(this));
			}

			// A zero rectangle leaves the shapes as they are. The first paint still creates them
			// before this exit.
			if (rect.IsZero) {
				return;
			}
			rectEx = GetReverseXInternalRect(rect);
			// When the rectangle has no width, DrawFan is skipped. All rays collapse onto the drag
			// segment and the box becomes a zero-width strip.
			if (rectEx.Left == rectEx.Right) {
				OrigHelperLine.DrawHelperLine(rectEx.Left, rectEx.Top, rectEx.Right, rectEx.Bottom, new SolidColorBrush(Colors.Transparent), StrokeType, StrokeThickness, Opacity, helperLine);
				for (var i = 0; i < ratios.Length; i++) {
					OrigHelperLine.DrawHelperLine(rectEx.Left, rectEx.Top, rectEx.Right, rectEx.Bottom, Stroke, StrokeType, StrokeThickness, Opacity, lines[i]);
					OrigHelperLine.DrawHelperLine(rectEx.Left, rectEx.Top, rectEx.Right, rectEx.Bottom, Stroke, StrokeType, StrokeThickness, Opacity, reverseLines[i]);
				}
				Canvas.SetLeft(box, rectEx.Left > rectEx.Right ? rectEx.Right : rectEx.Left);
				Canvas.SetTop(box, rectEx.Top > rectEx.Bottom ? rectEx.Bottom : rectEx.Top);
				box.Width = Math.Abs(rectEx.Width);
				box.Height = Math.Abs(rectEx.Height);
				return;
			}
			DrawFan(rectEx, lines);

			// Swapping Top and Bottom makes the second fan start at the opposite vertical corner
			// and mirror the first.
			rectEx1 = new RectEx(rectEx.Left, rectEx.Bottom, rectEx.Right, rectEx.Top);
			DrawFan(rectEx1, reverseLines);
			Canvas.SetLeft(box, rectEx.Left > rectEx.Right ? rectEx.Right : rectEx.Left);
			Canvas.SetTop(box, rectEx.Top > rectEx.Bottom ? rectEx.Bottom : rectEx.Top);
			box.Width = Math.Abs(rectEx.Width);
			box.Height = Math.Abs(rectEx.Height);
			// The helper line is transparent and spans the drag diagonal. Its endpoints feed
			// GetSelectionPoints and Segment.
			OrigHelperLine.DrawHelperLine(rectEx.Left, rectEx.Top, rectEx.Right, rectEx.Bottom, new SolidColorBrush(Colors.Transparent), StrokeType, StrokeThickness, Opacity, helperLine);
		}

		/// <summary>
		/// Places one ray per ratio from (Left, Top). Rays for ratios up to 1 end at height×ratio
		/// below the start, scaled by v1. For example, with Left 0, Right 100, Top 200, Bottom 100
		/// and Width 100, v1 is 1 and ratio 0.5 ends at (100, 150).
		/// </summary>
		void DrawFan(RectEx rectEx, Line[] fanLines) {
			var height = rectEx.Top - rectEx.Bottom;
			var width = rectEx.Right - rectEx.Left;
			var x1 = rectEx.Left;
			var y1 = rectEx.Top;
			var x2 = x1;
			var y2 = y1;

			if (width > 0) {
				var v = rectEx.Right - rectEx.Left;
				// A zero Width falls back to 1 here to avoid dividing by zero.
				var v1 = v / (rectEx.Width == 0 ? 1 : rectEx.Width);
				x2 = x1 + width * v1;
				for (var i = 0; i < ratios.Length; i++) {
					if (ratios[i] <= 1) {
						var h = height * ratios[i];
						y2 = y1 - h * v1;
						OrigHelperLine.DrawHelperLine(x1, y1, x2, y2, Stroke, StrokeType, StrokeThickness, Opacity, fanLines[i]);
					}
					else {
						// For ratios above 1 the end point is fixed on the Bottom edge. Its x
						// comes from how far y2 overshoots Top, relative to Height.
						var v2 = height * ratios[i];
						y2 = y1 - v2 * v1;
						var x3 = v * rectEx.Height / (y2 - rectEx.Top) + rectEx.Left;
						OrigHelperLine.DrawHelperLine(x1, y1, x3, rectEx.Bottom, Stroke, StrokeType, StrokeThickness, Opacity, fanLines[i]);
					}
				}
			}
			else {
				// This branch handles a rectangle dragged right to left. Here v is Left minus
				// Right, and v1 takes its sign from rectEx.Width.
				var v = rectEx.Left - rectEx.Right;
				var v1 = (v) / (rectEx.Width == 0 ? 1 : rectEx.Width);
				x2 = x1 - width * v1;
				for (var i = 0; i < ratios.Length; i++) {
					if (ratios[i] <= 1) {
						var h = height * ratios[i];
						y2 = y1 + h * v1;
						OrigHelperLine.DrawHelperLine(x1, y1, x2, y2, Stroke, StrokeType, StrokeThickness, Opacity, fanLines[i]);
					}
					else {
						var v2 = height * ratios[i];
						y2 = y1 - v2 * v1;
						var x3 = v * rectEx.Height / (y2 - rectEx.Top) + rectEx.Left;
						OrigHelperLine.DrawHelperLine(x1, y1, x3, rectEx.Bottom, Stroke, StrokeType, StrokeThickness, Opacity, fanLines[i]);
					}
				}
			}
		}

		internal override void SetCursor() {
			if (lines.Length == 0) {
				return;
			}

			var fir = lines[0];
			// All fan cursors are switched together. In the false case, the first line's cursor is
			// checked so the lines are not reassigned when they already show Arrow.
			if (ggKUI0sJ4N) {
				foreach (var v2 in lines) {
					v2.Cursor = Cursors.Hand;
				}
			}
			else if (!ggKUI0sJ4N && !Equals(fir.Cursor, Cursors.Arrow)) {
				foreach (var v2 in lines) {
					v2.Cursor = Cursors.Arrow;
				}
			}
		}

		/// <summary>
		/// Both anchors come from the invisible helper line, so they follow its last drawn
		/// position.
		/// </summary>
		internal override System.Collections.Generic.List<LineStudies.LineStudy.SelectionPoint> GetSelectionPoints() {
			return new System.Collections.Generic.List<LineStudies.LineStudy.SelectionPoint> {
				new LineStudies.LineStudy.SelectionPoint {
					Corner = Corner.TopLeft,
					Point = new Point(helperLine.X1, helperLine.Y1)
				},
				new LineStudies.LineStudy.SelectionPoint {
					Corner = Corner.BottomRight,
					Point = new Point(helperLine.X2, helperLine.Y2)
				}
			};
		}

		/// <summary>
		/// The style setters copy the base property onto every created shape. Called before
		/// StartPaint, they would meet null shapes.
		/// </summary>
		internal override void SetStrokeThickness() {
			foreach (var line in lines) {
				line.StrokeThickness = StrokeThickness;
			}

			foreach (var line in reverseLines) {
				line.StrokeThickness = StrokeThickness;
			}
			box.StrokeThickness = StrokeThickness;
			helperLine.StrokeThickness = StrokeThickness;
		}

		internal override void SetStroke() {
			foreach (var line in lines) {
				line.Stroke = Stroke;
			}
			foreach (var line in reverseLines) {
				line.Stroke = Stroke;
			}
			box.Stroke = Stroke;
			helperLine.Stroke = Stroke;
		}

		internal override void SetStrokeType() {
			foreach (var line in lines) {
				PaintObjects.Types.WwNFNQlbKl(line, StrokeType);
			}
			foreach (var line in reverseLines) {
				PaintObjects.Types.WwNFNQlbKl(line, StrokeType);
			}
			PaintObjects.Types.WwNFNQlbKl(box, StrokeType);
			PaintObjects.Types.WwNFNQlbKl(helperLine, StrokeType);
		}

		/// <summary>
		/// Removes every shape from the canvas. The objects stay referenced by their fields.
		/// </summary>
		internal override void RemoveLineStudy() {
			foreach (var line in lines) {
				GetParentCanvas().Children.Remove(line);
			}
			foreach (var line in reverseLines) {
				GetParentCanvas().Children.Remove(line);
			}
			GetParentCanvas().Children.Remove(box);
			GetParentCanvas().Children.Remove(helperLine);
		}

		internal override void SetOpacity() {
			foreach (var line in lines) {
				line.Opacity = Opacity;
			}
			foreach (var line in reverseLines) {
				line.Opacity = Opacity;
			}
			box.Opacity = Opacity;
			helperLine.Opacity = Opacity;
		}

		public UIElement Element => helperLine;
		public Segment Segment => new Segment(helperLine.X1, helperLine.Y1, helperLine.X2, helperLine.Y2).Inflate(-10);
		public Canvas Parent => GetParentCanvas();
		public bool IsSelected => Selected;
		public int ZIndex => PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK;
		public StockChartX Chart => _chartX;
		public LineStudies.LineStudy LineStudy => this;
		public ContextLine ContextLine => contextLine;
	}
}
