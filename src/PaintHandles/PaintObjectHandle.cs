/*
 * Draws one small grip for a chart drawing on a WPF Canvas and passes left clicks on it to the
 * line study stored as its tag. SetArgs sets the grip's position and selection state, AddToCanvas
 * then creates the shape, and PositionHandle places it. ZIndex, SetClip and RemoveFromCanvas act
 * on whichever shape AddToCanvas made. Corner and center positions get an ellipse and edge
 * positions get a rectangle. Only selected grips get a sizing cursor and a click handler.
 */
using Xk7pb7CNqisAvM6jGFL;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.LineStudies;
using JalvaDor.PaintObjects.Types;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Diagnostics;

namespace JalvaDor.PaintHandles
{
    internal class PaintObjectHandle : ElementBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        HandlePosition position;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool selected;
        Rectangle rectangle;
        Ellipse ellipse;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object tag;

        public HandlePosition GetPosition()
        {
            return position;
        }

        void SetPosition(HandlePosition value)
        {
            position = value;
        }

        public bool GetSelected()
        {
            return selected;
        }

        public void SetSelected(bool value)
        {
            selected = value;
        }

        public object GetTag()
        {
            return tag;
        }

        public void SetTag(object value)
        {
            tag = value;
        }


        /// <summary>
        /// Expects args[0] to be a HandlePosition and, if present, args[1] to be a bool. The
        /// asserts run only in debug builds; in release a wrong type surfaces at the casts as an
        /// InvalidCastException.
        /// </summary>
        public void SetArgs(params object[] args)
        {
            Debug.Assert(args.Length >= 1);
            Debug.Assert(args[0] is HandlePosition);

            SetPosition((HandlePosition)args[0]);

            if (args.Length > 1)
                SetSelected((bool)args[1]);
        }

        /// <summary>
        /// Call after SetArgs, because the position chosen there decides which one of the two shape
        /// fields gets set.
        /// </summary>
        public void AddToCanvas(Canvas canvas)
        {
            switch (GetPosition())
            {
                case HandlePosition.Center:
                case HandlePosition.TopLeft:
                case HandlePosition.TopRight:
                case HandlePosition.BottomLeft:
                case HandlePosition.BottomRight:
                    ellipse = new Ellipse();
                    canvas.Children.Add(ellipse);
                    ellipse.Stroke = Brushes.Navy;
                    ellipse.Fill = Brushes.SkyBlue;
                    break;
                case HandlePosition.Top:
                case HandlePosition.Bottom:
                case HandlePosition.Left:
                case HandlePosition.Right:
                    rectangle = new Rectangle();
                    canvas.Children.Add(rectangle);
                    rectangle.Stroke = Brushes.Navy;
                    rectangle.Fill = Brushes.SkyBlue;
                    break;
            }

            // An unselected grip keeps the default cursor and gets no click handler, so clicking
            // it does nothing here.
            if (GetSelected())
            {
                // For example, with TopRight the rectangle field is null, so d is the ellipse and
                // its cursor becomes SizeNESW.
                var d = (Shape)rectangle ?? ellipse;
                switch (GetPosition())
                {
                    case HandlePosition.TopLeft:
                    case HandlePosition.BottomRight:
                        d.Cursor = Cursors.SizeNWSE;
                        break;
                    case HandlePosition.TopRight:
                    case HandlePosition.BottomLeft:
                        d.Cursor = Cursors.SizeNESW;
                        break;
                    case HandlePosition.Top:
                    case HandlePosition.Bottom:
                        d.Cursor = Cursors.SizeNS;
                        break;
                    case HandlePosition.Left:
                    case HandlePosition.Right:
                        d.Cursor = Cursors.SizeWE;
                        break;
                    case HandlePosition.Center:
                        d.Cursor = Cursors.Hand;
                        break;
                }

                d.MouseLeftButtonDown += OnMouseLeftButtonDown;
            }
        }
        /// <summary>
        /// Acts only when the tag is a LineStudy. It passes this handle, not the clicked shape,
        /// along with the mouse event args.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (GetTag() == null)
                return;
            LineStudy _lineStudy = GetTag() as LineStudy;

            if (_lineStudy != null)
            {
                _lineStudy.zWyOQ8Mbl5(this, e);
            }

        }
        /// <summary>
        /// Returns with no effect if AddToCanvas has not yet created a shape.
        /// </summary>
        public void RemoveFromCanvas(Canvas canvas)
        {
            var e = (Shape)rectangle ?? ellipse;
            if (e == null) return;

            e.Visibility = Visibility.Collapsed;
            canvas.Children.Remove(e);
        }

        /// <summary>
        /// Reads and writes the Canvas z-order of the active shape, so AddToCanvas must have run
        /// first.
        /// </summary>
        public int ZIndex
        {
            get { return Panel.GetZIndex((UIElement)rectangle ?? ellipse); }
            set { Panel.SetZIndex((UIElement)rectangle ?? ellipse, value); }
        }

        /// <summary>
        /// Centres an 8 by 8 shape on the point: for point (100, 50), the left edge is at 96 and
        /// the top edge is at 46.
        /// </summary>
        public void PositionHandle(Point point)
        {
            var e = (Shape)rectangle ?? ellipse;
            if (e == null) return;
            e.SetValue(Canvas.LeftProperty, point.X - 4);
            e.SetValue(Canvas.TopProperty, point.Y - 4);
            e.Width = 8;
            e.Height = 8;
        }

        public Shape GetActiveShape()
        {
            return (Shape)rectangle ?? ellipse;

        }

        /// <summary>
        /// Sets the clip on every shape that exists, while the other members use only the first
        /// non-null shape.
        /// </summary>
        public void SetClip(Geometry clip)
        {
            if (rectangle != null)
                rectangle.Clip = clip;

            if (ellipse != null)
                ellipse.Clip = clip;
        }
    }
}
