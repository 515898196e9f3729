/*
 * Draws a horizontal line at height Y across the full pixel range from BaseShape.MinimumXPixel to
 * MaximumXPixel, passing through the anchor X. It can also draw a price label.
 * HorizontalPricePosition (default Bottom, AffectsRender) decides where that label sits, and
 * changing it redraws the shape.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.LineStudies;

namespace JalvaDor.PaintObjects
{
	public class LineHorizontal : SinglePointShape
	{
		/// <summary>
		/// Hides the base Parent and returns null when the parent is not a Canvas.
		/// </summary>
		private new Canvas Parent { get { return base.Parent as Canvas; } }

		/// <summary>
		/// Identifies the HorizontalPricePosition dependency property.
		/// </summary>
		public static readonly DependencyProperty HorizontalPricePositionProperty = DependencyProperty.Register("HorizontalPricePosition", typeof(HorizontalPosition), typeof(LineHorizontal), new FrameworkPropertyMetadata(HorizontalPosition.Bottom, FrameworkPropertyMetadataOptions.AffectsRender));

		protected override Geometry DefiningGeometry
		{
			get
			{
				Point point1, point2, point3;

				// Without a Canvas parent, the previous geometry is returned unchanged.
				if (Parent == null)
					return _geometry;

				_geometry.Clear();

				// The middle point puts a vertex at the anchor X, so the single figure runs from
				// the minimum X through the anchor to the maximum X.
				point1 = new Point(BaseShape.MinimumXPixel, Y);
				point2 = new Point(X, Y);
				point3 = new Point(BaseShape.MaximumXPixel, Y);

				using (var context = _geometry.Open())
				{
					// Whole line
					context.BeginFigure(point1, true, false);
					context.LineTo(point2, true, false);
					context.LineTo(point3, true, false);
				}

				return _geometry;
			}
		}

		public HorizontalPosition HorizontalPricePosition { get { return (HorizontalPosition)GetValue(HorizontalPricePositionProperty); } set { SetValue(HorizontalPricePositionProperty, value); } }

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			// The label is drawn only when PriceVisible is set. Its text comes from
			// PriceFormatted, and GetLabelPosition places it using the text's measured size.
			if (PriceVisible)
			{
				var priceText = CreateFormattedText(PriceFormatted);
				var pricePosition = GetLabelPosition(HorizontalPricePosition, priceText);

				drawingContext.DrawText(priceText, pricePosition);
			}
		}
	}
}
