/*
 * StringBuilder extensions build a WPF PathGeometry as XAML text, plus a separate path-markup
 * string, and then turn that text into objects. A caller opens the geometry with GoMove or
 * GoCloseMove, appends figures with PathFigurePath, PathFigurePathSegment or SimpleRectPath,
 * closes it with D, and reads it back with Parse<TResult>. Dot writes path-markup commands
 * instead, and ParseIntoGeometry passes a builder's text to Geometry.Parse, which reads that
 * syntax. Two static fields are shared by every builder: a lazily created number format and the
 * flag that decides whether line figures are closed.
 */
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;

namespace System.Windows
{
    internal static class NativeDrawingExtensions
    {
        /// <summary>
        /// Created once by EnsureFormatProvider and reused, so numbers are written the same way
        /// whatever the thread's current culture is.
        /// </summary>
        private static IFormatProvider _formatProvider;
        /// <summary>
        /// Set by the last GoMove or GoCloseMove call on any builder, not per builder. The two
        /// line-figure methods read it to decide whether to add IsClosed='true'.
        /// </summary>
        private static bool _closeFigures;
        
        public static StringBuilder GoMove(this StringBuilder a)
        {
            // A space separates this output from earlier text. On an empty builder, the markup
            // starts directly with the opening tag.
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            // This must run before the figure methods, because they read the flag at the moment
            // they append.
            _closeFigures = false;
            a
                .AppendLine("<PathGeometry xmlns='clr-namespace:System.Windows.Media;assembly=PresentationCore'>")
                .AppendLine("<PathGeometry.Figures>");
            return a;
        }

        public static StringBuilder GoCloseMove(this StringBuilder a)
        {
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            _closeFigures = true;
            a
                .AppendLine("<PathGeometry xmlns='clr-namespace:System.Windows.Media;assembly=PresentationCore'>")
                .AppendLine("<PathGeometry.Figures>");
            return a;
        }

    	private static void EnsureFormatProvider()
        {
            if (_formatProvider != null)
    		{
    			return;
    		}
            // With '.' as the decimal separator, 0.5 is written as 0.5 rather than 0,5, which
            // would clash with the comma that separates X from Y.
            _formatProvider = new System.Globalization.CultureInfo("en-US")
            {
                NumberFormat =
                {
                    NumberGroupSeparator = string.Empty,
                    NumberDecimalSeparator = "."
                }
            };
    	}
    
        public static StringBuilder PathFigurePath(this StringBuilder a, Point start, Point end)
        {
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            // Must come before any number is formatted, because _formatProvider stays null until
            // its first use.
            EnsureFormatProvider();
            // For example, start (1,2) and end (3,4) with the closed flag set give <PathFigure
            // IsClosed='true' StartPoint='1,2'> <LineSegment Point='3,4'/></PathFigure>.
            a
                .Append(_closeFigures ? "<PathFigure IsClosed='true' StartPoint='" : "<PathFigure StartPoint='")
                .Append(start.X.ToString(_formatProvider))
                .Append(",")
                .Append(start.Y.ToString(_formatProvider))
                .Append("'> ")
                .Append("<LineSegment Point='")
                .Append(end.X.ToString(_formatProvider))
                .Append(",")
                .Append(end.Y.ToString(_formatProvider))
                .Append("'/></PathFigure>");
            a.AppendLine();
            return a;
        }

        /// <summary>
        /// Writes the same markup as PathFigurePath but takes raw coordinates: (x1,y1) is the start
        /// and (x2,y2) is the end of the line.
        /// </summary>
        public static StringBuilder PathFigurePathSegment(this StringBuilder a, double x1, double y1, double x2, double y2)
        {
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            EnsureFormatProvider();
            a
                .Append(_closeFigures ? "<PathFigure IsClosed='true' StartPoint='" : "<PathFigure StartPoint='")
                .Append(x1.ToString(_formatProvider))
                .Append(",")
                .Append(y1.ToString(_formatProvider))
                .Append("'> ")
                .Append("<LineSegment Point='")
                .Append(x2.ToString(_formatProvider))
                .Append(",")
                .Append(y2.ToString(_formatProvider))
                .Append("'/></PathFigure>");
            a.AppendLine();
            return a;
        }
        
        public static StringBuilder SimpleRectPath(this StringBuilder a, Rect rect)
        {
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            EnsureFormatProvider();
            // Always closed, regardless of _closeFigures. For Left 0, Top 0, Width 10 and Height
            // 5, the start is 0,0 and the points are 10,0 10,5 0,5; IsClosed draws the last edge
            // back to 0,0.
            a
                .Append("<PathFigure IsClosed='true' StartPoint='")
                .Append(rect.Left.ToString(_formatProvider))
                .Append(",")
                .Append(rect.Top.ToString(_formatProvider))
                .Append("'> ")
                .Append("<PolyLineSegment Points='")
                .Append(rect.Right.ToString(_formatProvider))
                .Append(",")
                .Append(rect.Top.ToString(_formatProvider))
                .Append(" ")
                .Append(rect.Right.ToString(_formatProvider))
                .Append(",")
                .Append(rect.Bottom.ToString(_formatProvider))
                .Append(" ")
                .Append(rect.Left.ToString(_formatProvider))
                .Append(",")
                .Append(rect.Bottom.ToString(_formatProvider))
                .AppendLine("'/></PathFigure>");
            return a;
        }

        public static StringBuilder BackSlashPath(this StringBuilder a)
        {
            return a;
        }

        public static StringBuilder Dot(this StringBuilder a, Point start, Point end)
        {
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            EnsureFormatProvider();
            // Writes path-markup syntax, not XAML: a move to start, then an implicit line to end,
            // as in M1,2 3,4.
            a
                .Append("M")
                .Append(start.X.ToString(_formatProvider))
                .Append(",")
                .Append(start.Y.ToString(_formatProvider));
            a
                .Append(" ")
                .Append(end.X.ToString(_formatProvider))
                .Append(",")
                .Append(end.Y.ToString(_formatProvider));
            return a;
        }

        public static StringBuilder D(this StringBuilder a)
        {
            if (a.Length > 0)
            {
                a.Append(" ");
            }
            // Closes the elements opened by GoMove or GoCloseMove, so one of those must have been
            // called on this builder first for the XAML to balance.
            a.Append("</PathGeometry.Figures></PathGeometry>");
            return a;
        }

        public static Geometry ParseIntoGeometry(this StringBuilder a)
        {
            // An empty builder returns the shared Geometry.Empty and is not parsed.
            if (a.Length == 0)
            {
                return Geometry.Empty;
            }
            return Geometry.Parse(a.ToString());
        }

        public static TResult Parse<TResult>(this StringBuilder a) where TResult : class
        {
            if (a.Length == 0)
            {
                // Because of the class constraint this is null, so callers must check for it.
                return default(TResult);
            }
            // The object built from the root element is cast to TResult, and a different type
            // throws InvalidCastException.
            return (TResult)XamlReader.Parse(a.ToString());
        }
    }
}
