/*
 * Draws a vertical line through (X, Y) spanning the hosting canvas and labels it with a price and
 * a date. The geometry is rebuilt only while the element sits in a Canvas. OnRender draws the base
 * stroke before the two labels, and each label appears only when its visibility flag is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
	/// <summary>
	/// Render vertical line on specified x-pixel.
	/// </summary>
	public class LineVertical : SinglePointShape
	{
		#region Fields

		public static readonly DependencyProperty VerticalPricePositionProperty =
			DependencyProperty.Register("VerticalPricePosition", typeof (VerticalPosition), typeof (LineVertical),
			                            new FrameworkPropertyMetadata(VerticalPosition.Left,
			                                                          FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Chooses the corner beside the line that holds the date label; it defaults to TopLeft and
		/// re-renders on change.
		/// </summary>
		public static readonly DependencyProperty CrossDatePositionProperty =
			DependencyProperty.Register("CrossDatePosition", typeof (CrossPosition), typeof (LineVertical),
			                            new FrameworkPropertyMetadata(CrossPosition.TopLeft,
			                                                          FrameworkPropertyMetadataOptions.AffectsRender));

		#endregion

		#region Private properties

		/// <summary>
		/// Hides the base Parent and yields null whenever the parent is not a Canvas.
		/// </summary>
		private new Canvas Parent
		{
			get { return base.Parent as Canvas; }
		}
		#endregion

		#region Computed Geometry

		protected override Geometry DefiningGeometry
		{
			get
			{
				// Without a Canvas parent the existing geometry is returned as is, without being
				// rebuilt.
				if (Parent == null)
					return _geometry;

				_geometry.Clear();

				// Running from minus to plus the virtual screen height makes the line cover any
				// visible canvas height, and passing through (X, Y) keeps that point on the
				// figure.
				Point top = new Point(X, -SystemParameters.VirtualScreenHeight);
				Point startPoint = new Point(X, Y);
				Point endPoint = new Point(X, SystemParameters.VirtualScreenHeight);

				using (StreamGeometryContext ctx = _geometry.Open())
				{
					ctx.BeginFigure(top, true, false);
					ctx.LineTo(startPoint, true, false);
					ctx.LineTo(endPoint, true, false);
				}

				return _geometry;
			}
		}

		#endregion

		#region Properties

		public VerticalPosition VerticalPricePosition
		{
			get { return (VerticalPosition)GetValue(VerticalPricePositionProperty); }
			set { SetValue(VerticalPricePositionProperty, value); }
		}

		public CrossPosition CrossDatePosition
		{
			get { return (CrossPosition)GetValue(CrossDatePositionProperty); }
			set { SetValue(CrossDatePositionProperty, value); }
		}

		#endregion

		#region Methods

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			DrawPriceLabel(drawingContext);
			DrawDateLabel(drawingContext);
		}

		private void DrawDateLabel(DrawingContext drawingContext)
		{
			if (!DateVisible) return;

			FormattedText text = CreateFormattedText(DateFormatted);
			drawingContext.DrawSelectionText(text, GetLabelDatePosition(CrossDatePosition, text));
		}

		private void DrawPriceLabel(DrawingContext drawingContext)
		{
			if (!PriceVisible) return;

			FormattedText text = CreateFormattedText(PriceFormatted);
			drawingContext.DrawSelectionText(text, GetLabelPricePosition(VerticalPricePosition, text));
		}

		private Point GetLabelPricePosition(VerticalPosition verticalPosition, FormattedText formattedText)
		{
			return GetLabelPosition(verticalPosition, formattedText);
		}

		private Point GetLabelDatePosition(CrossPosition crossPosition, FormattedText formattedText)
		{
			Point pnt;
			double x = 0;
			double y = 0;

			// Only an ExtendableCanvas parent gets computed coordinates; any other parent, or a
			// corner value outside the four cases, leaves the label at (0, 0).
			if (Parent is ExtendableCanvas)
			{
				switch (crossPosition)
				{
					case CrossPosition.TopLeft:
						// Left corners put the label's right edge two pixels plus the stroke width
						// left of X: with X = 100, StrokeThickness = 1 and 40-pixel-wide text, x =
						// 57. Top corners keep y at 0.
						x = X - StrokeThickness - 2 - formattedText.Width;
						break;
					case CrossPosition.TopRight:
						x = X + StrokeThickness + 2;
						break;
					case CrossPosition.BottomLeft:
						x = X - StrokeThickness - 2 - formattedText.Width;
						// Bottom corners align the label's bottom edge with the height
						// Utils.GetValidHeight reports for the canvas.
						y = Utils.GetValidHeight(Parent as ExtendableCanvas) - formattedText.Height;
						break;
					case CrossPosition.BottomRight:
						x = X + StrokeThickness + 2;
						y = Utils.GetValidHeight(Parent as ExtendableCanvas) - formattedText.Height;
						break;
				}

				pnt = new Point(x, y);
			}
			else
				pnt = new Point();

			return pnt;
		}

		#endregion
	}
}
