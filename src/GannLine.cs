/*
 * Draws a Gann fan: rays of several slopes from the drag start point, reaching to the edge of the
 * parent canvas, plus an invisible helper line between the drag corners. DrawLineStudy builds the
 * shapes on StartPaint, raises the chart's creation event, and later repositions them from each
 * rectangle. The style setters, RemoveLineStudy and the anchor members all act on those same
 * shapes, so they depend on StartPaint having run first.
 */
namespace JalvaDor {
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using PaintObjects;
	using PaintObjects.Types;

	public class GannLine : LineStudies.LineStudy, IContextAbleLineStudy {
		readonly Line[] lines;
		ContextLine contextLine;
		Line helperLine;
		readonly double[] ratios;

		public GannLine(string key, Brush stroke, ChartPanel chartPanel) : base(key, stroke, chartPanel) {
			lines = new Line[11];
			// Slope multipliers, one per drawn ray. Each ratio at index i positions lines[i].
			ratios = new[] { 0.125f, 0.25f, 0.3333333333333333, 0.5f, 1f, 2f, 3f, 4f, 8f };
			StudyType = LineStudies.StudyType.GannLine;
		}

		internal override void DrawLineStudy(RectEx rect, LineStudies.LineStatus lineStatus) {
			RectEx rectEx;
			double height, width, x1, y1, w, v1, h, v2, x2, y2;

			// Shapes are created once, here. Later calls only move them.
			if (lineStatus == LineStudies.LineStatus.StartPaint) {
				for (var i = 0; i < lines.Length; i++) {
					lines[i] = new Line {Tag = this};
					Panel.SetZIndex(lines[i], PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
					GetParentCanvas().Children.Add(lines[i]);
				}

				helperLine = new Line {Tag = this};
				Panel.SetZIndex(helperLine, PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
				GetParentCanvas().Children.Add(helperLine);

				contextLine = new ContextLine(this);

				LineStudyCreated = true;
				_chartX.MbPGyD274o(new StockChartX.LineStudyCreatedEventArgs(this));
			}
			
			if (rect.IsZero) {
				return;
			}

			rectEx = GetReverseXInternalRect(rect);
			height = rectEx.Top - rectEx.Bottom;
			width = rectEx.Right - rectEx.Left;
			x1 = rectEx.Left;
			y1 = rectEx.Top;
			x2 = x1;
			y2 = y1;

			// For a zero-width drag, every ray becomes the same vertical line. It runs up to
			// canvas top (0) when height is positive, and otherwise down to the canvas's
			// ActualHeight.
			if (width == 0) {
				OrigHelperLine.DrawHelperLine(x1, y1, rectEx.Right, rectEx.Bottom, new SolidColorBrush(Colors.Transparent), StrokeType, StrokeThickness, Opacity, helperLine);

				for (var i = 0; i < ratios.Length; i++) {
					OrigHelperLine.DrawHelperLine(x1, y1, x1, height > 0 ? 0 : GetParentCanvas().ActualHeight, Stroke, StrokeType, StrokeThickness, Opacity, lines[i]);
				}
				return;
			}
			else if (width > 0) {
				// Stretches the rays to the canvas's right edge. For example, with canvas width
				// 800, Left 100, Right 300, Top 200, Bottom 100 and Width 200, v1 is 3.5 and x2 is
				// 800. Ratio 0.5 then ends at y2 = 200 − 50×3.5 = 25.
				w = GetParentCanvas().ActualWidth - rectEx.Left;
				v1 = w / (rectEx.Width == 0 ? 1 : rectEx.Width);
				x2 = x1 + width * v1;

				for (var i = 0; i < ratios.Length; i++) {
					h = height * ratios[i];
					y2 = y1 - h * v1;

					OrigHelperLine.DrawHelperLine(x1, y1, x2, y2, Stroke, StrokeType, StrokeThickness, Opacity, lines[i]);
				}
			}
			else {
				// Stretches the rays to the canvas's left edge at x 0. For example, with Left 300,
				// Right 100 and Width −200, v1 is −1.5 and x2 is 0. Height 100 with ratio 1 then
				// gives y2 = 50.
				v2 = rectEx.Left;
				v1 = v2 / (rectEx.Width == 0 ? 1 : rectEx.Width);
				x2 = x1 - width * v1;

				for (var i = 0; i < ratios.Length; i++) {
					h = height * ratios[i];
					y2 = y1 + h * v1;

					OrigHelperLine.DrawHelperLine(x1, y1, x2, y2, Stroke, StrokeType, StrokeThickness, Opacity, lines[i]);
				}
			}

			// The transparent helper spans the drag corners, and its endpoints become the
			// selection anchors and the Segment.
			OrigHelperLine.DrawHelperLine(x1, y1, rectEx.Right, rectEx.Bottom, new SolidColorBrush(Colors.Transparent), StrokeType, StrokeThickness, Opacity, helperLine);
		}

		internal override void SetCursor() {
			if (lines.Length == 0) {
				return;
			}

			var fir = lines[0];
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
		/// These setters style only the rays and the helper line, and need the shapes from
		/// StartPaint.
		/// </summary>
		internal override void SetStrokeThickness() {
			foreach (var line in lines) {
				line.StrokeThickness = StrokeThickness;
			}

			helperLine.StrokeThickness = StrokeThickness;
		}

		internal override void SetStroke() {
			foreach (var line in lines) {
				line.Stroke = Stroke;
			}

			helperLine.Stroke = Stroke;
		}

		internal override void SetStrokeType() {
			foreach (var line in lines) {
				PaintObjects.Types.WwNFNQlbKl(line, StrokeType);
			}

			PaintObjects.Types.WwNFNQlbKl(helperLine, StrokeType);
		}

		internal override void RemoveLineStudy() {
			foreach (var line in lines) {
				GetParentCanvas().Children.Remove(line);
			}

			GetParentCanvas().Children.Remove(helperLine);
		}

		internal override void SetOpacity() {
			foreach (var line in lines) {
				line.Opacity = Opacity;
			}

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
