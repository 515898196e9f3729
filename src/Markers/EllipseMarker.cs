/*
 * Wraps one WPF Ellipse placed on a canvas. Attach creates it and Detach removes it. The style and
 * z-index properties pass straight to it, so they need Attach to have run first.
 */
namespace Markers
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    internal class EllipseMarker
    {
        public Ellipse Dot;

        /// <summary>
        /// Accepts and ignores any arguments.
        /// </summary>
        public void SetArgs(params object[] args)
        {
        }
        /// <summary>
        /// Each call creates a new Ellipse and replaces Dot.
        /// </summary>
        public void Attach(Canvas canvas)
        {
            Dot = new Ellipse();
            canvas.Children.Add(Dot);
        }
        /// <summary>
        /// Removes only the ellipse currently held in Dot.
        /// </summary>
        public void Detach(Canvas canvas)
        {
            canvas.Children.Remove(Dot);
        }

        public int ZIndex { get => Panel.GetZIndex(Dot); set => Panel.SetZIndex(Dot, value); }
        public Brush Stroke { get => Dot.Stroke; set => Dot.Stroke = value; }
        public double StrokeThickness { get => Dot.StrokeThickness; set => Dot.StrokeThickness = value; }
        public Brush Fill { get => Dot.Fill; set => Dot.Fill = value; }
    }
}
