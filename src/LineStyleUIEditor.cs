/*
 * Paints a small preview of a line configuration beside its value in a property grid. PaintValue
 * takes either a LineConfig or a string parsed into one, then follows one of two paths. On Windows
 * XP or earlier it stretches a stock preview image, chosen by series type and line pattern, over
 * the bounds. Otherwise it clears the cell to white and draws the preview itself: three histogram
 * bars, or a horizontal line, with a pair of stair steps first for stStairLowerUp.
 * TranslatePattern supplies the dash style for that line.
 */
using JalvaDor.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace JalvaDor
{
    public class LineStyleUIEditor : UITypeEditor
    {
        /// <summary>
        /// Returning true makes the property grid call PaintValue to draw the preview for each
        /// value of this type.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            LineConfig line;
            // A string value is parsed with LineConfig.FromString, and any other value is cast
            // straight to LineConfig.
            if (e.Value.GetType() == typeof(string))
                line = LineConfig.FromString((string)e.Value, null);
            else
                line = (LineConfig)e.Value;

            // Older systems get a prebuilt image instead of shapes drawn at run time.
            if (StockChartX.IsRunningOnWindowsXPOrPrevious)
            {
                Image _previewImage = null;

                SeriesTypeEnum type = line.LineDrawing;
                // For plain line charts the image follows the dash pattern. Any pattern outside
                // the four listed, such as LinePattern.None, gets the hidden preview.
                if (SeriesTypeEnum.stLineChart ==
                    type)
                {
                    LinePattern pattern = line.LineStyle;
                    switch (pattern)
                    {
                        case LinePattern.Solid:
                            _previewImage = BroadcastResourceManager.GetImage(
                               SkindatConstants.PreviewLineSolid);
                            break;
                        case LinePattern.Dash:
                            _previewImage = BroadcastResourceManager.GetImage(
                               SkindatConstants.PreviewLineDash);
                            break;
                        case LinePattern.Dot:
                            _previewImage = BroadcastResourceManager.GetImage(
                                 SkindatConstants.PreviewLineDot);
                            break;
                        case LinePattern.DashDot:
                            _previewImage = BroadcastResourceManager.GetImage(
                                  SkindatConstants.PreviewLineDashDot);
                            break;
                        default:
                            _previewImage = BroadcastResourceManager.GetImage(
                        SkindatConstants.PreviewHidden);
                            break;
                    }
                }
                else
                {
                    // For other series types only the two histogram kinds have their own image,
                    // and every other type shows the hidden preview.
                    switch (type)
                    {
                        case SeriesTypeEnum.stHistogram:
                            _previewImage = BroadcastResourceManager.GetImage(SkindatConstants.PreviewHistogram);
                            break;
                        case SeriesTypeEnum.stHistogramUpDown:
                            _previewImage =
                                   BroadcastResourceManager.GetImage(
                                   SkindatConstants.PreviewHistogramUpDown);
                            break;
                        default:
                            _previewImage = BroadcastResourceManager.GetImage(
                                SkindatConstants.PreviewHidden);
                            break;
                    }
                }
                // Nothing is drawn when the resource lookup returned null.
                if(_previewImage != null)
                    e.Graphics.DrawImage(_previewImage, e.Bounds);
            }
            else
            {
                // The white fill clears the cell first. It also hides a white line drawn for
                // LinePattern.None.
                e.Graphics.FillRectangle
                (new SolidBrush(Color.White), e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);

                // Default colors are refreshed when a histogram still uses plain stHistogram
                // drawing, or when a non-histogram still holds the zero value of SeriesTypeEnum.
                if ((line.IsHistogram && line.LineDrawing == SeriesTypeEnum.stHistogram) ||
                    (!line.IsHistogram && line.LineDrawing == default(SeriesTypeEnum)))
                {
                    line.UpdateDefaultColor();
                }

                Brush brush = new System.Drawing.SolidBrush(Color.FromArgb(line.LineColor.A,
                    line.LineColor.R, line.LineColor.G,
                    line.LineColor.B));
                Pen pen = new Pen(brush);

                if(line.IsHistogram)
                {
                    // Plain stHistogram draws every bar in the single line color. Other histogram
                    // drawings use separate up and down colors.
                    Brush brushUp = (line.LineDrawing != SeriesTypeEnum.stHistogram) ?
                        new System.Drawing.SolidBrush(Color.FromArgb(line.LineColorUp.A,
                        line.LineColorUp.R, line.LineColorUp.G,
                        line.LineColorUp.B)) :
                        brush;
                    Pen penUp = new Pen(brushUp);
                    penUp.Width = 1;
                    Brush brushDown = (line.LineDrawing != SeriesTypeEnum.stHistogram) ?
                        new System.Drawing.SolidBrush(Color.FromArgb(line.LineColorDown.A,
                        line.LineColorDown.R, line.LineColorDown.G,
                        line.LineColorDown.B)) :
                        brush;
                    Pen penDown = new Pen(brushDown);
                    penDown.Width = 1;

                    // The cell is split into sevenths across and quarters down, with integer
                    // division. For example, 20 by 13 bounds give a span of 2 and a box height of
                    // 3. The outer bars are then 2 wide and 6 tall at left+2 and left+12. The
                    // middle bar is 2 wide and 9 tall at left+6, so it stands taller.
                    int valueSpanBoxWidth = e.Bounds.Width / 7;
                    int valueBoxHeight = e.Bounds.Height / 4;
                    Rectangle upValue = new Rectangle(e.Bounds.Left + valueSpanBoxWidth, e.Bounds.Top + 2 * valueBoxHeight,
                        valueSpanBoxWidth, 2 * valueBoxHeight);
                    Rectangle mediumValue = new Rectangle(e.Bounds.Left + 3 * valueSpanBoxWidth, e.Bounds.Top + valueBoxHeight,
                    valueSpanBoxWidth, 3 * valueBoxHeight);
                    Rectangle downValue = new Rectangle(e.Bounds.Left + 6 * valueSpanBoxWidth, e.Bounds.Top + 2 * valueBoxHeight,
                        valueSpanBoxWidth, 2 * valueBoxHeight);
                    // The two outer bars are outlined and filled in the up color, and the middle
                    // bar in the down color.
                    Rectangle[] boxes = new Rectangle[] { upValue, downValue };
                    e.Graphics.DrawRectangles(penUp, boxes);
                    e.Graphics.FillRectangles(brushUp, boxes);
                    Rectangle[] mediumBoxes = new Rectangle[] { mediumValue };
                    e.Graphics.DrawRectangles(penDown, mediumBoxes);
                    e.Graphics.FillRectangles(brushDown, mediumBoxes);
                }
                else
                {
                    int x = e.Bounds.X;
                    int y = e.Bounds.Y;

                    // The stair glyph uses fixed pixel offsets from the top-left corner and
                    // ignores the bounds size. A step rising to the right is drawn in the upper
                    // color, and a mirrored step in the lower color, ending at x+8 and x+11. The
                    // horizontal line below is still drawn across the cell afterwards.
                    if (line.LineDrawing == SeriesTypeEnum.stStairLowerUp)
                    {
                        Brush upBrush = new System.Drawing.SolidBrush(Color.FromArgb(line.StairColorUpper.A,
                            line.StairColorUpper.R, line.StairColorUpper.G,
                            line.StairColorUpper.B));
                        Pen up = new Pen(upBrush);
                        up.Width = 1;

                        Brush downBrush = new System.Drawing.SolidBrush(Color.FromArgb(line.StairColorLower.A,
                            line.StairColorLower.R, line.StairColorLower.G,
                            line.StairColorLower.B));
                        Pen down = new Pen(downBrush);
                        down.Width = 1;

                        e.Graphics.DrawLine(up, x + 2, y + 10, x + 2, y + 6);
                        e.Graphics.DrawLine(up, x + 2, y + 6, x + 6, y + 6);
                        e.Graphics.DrawLine(up, x + 6, y + 6, x + 6, y + 2);
                        e.Graphics.DrawLine(up, x + 6, y + 2, x + 8, y + 2);

                        e.Graphics.DrawLine(down, x + 17, y + 10, x + 17, y + 6);
                        e.Graphics.DrawLine(down, x + 17, y + 6, x + 13, y + 6);
                        e.Graphics.DrawLine(down, x + 13, y + 6, x + 13, y + 2);
                        e.Graphics.DrawLine(down, x + 13, y + 2, x + 11, y + 2);
                    }

                    // LinePattern.None comes back as DashStyle.Custom, which the next check uses
                    // as its marker.
                    pen.DashStyle = TranslatePattern(line.LineStyle);

                    // The line runs through the vertical middle of the cell. For example, top 0
                    // and height 13 give row 6.
                    int offset = e.Bounds.Top + e.Bounds.Height / 2;

                    // Turning a None line white makes it vanish against the white fill.
                    if (pen.DashStyle == DashStyle.Custom)
                    {
                        pen.Color = Color.White;
                    }

                    // Widths below 1, including zero or negative ones, are raised to 1 so the line
                    // still shows.
                    pen.Width = line.LineWidth < 1 ? 1 : line.LineWidth;
                    e.Graphics.DrawLine(pen, e.Bounds.Left, offset, e.Bounds.Right, offset);
                }
            }
            base.PaintValue(e);
        }

        /// <summary>
        /// Maps the four visible patterns directly to GDI+ dash styles. None maps to Custom, which
        /// PaintValue treats as an invisible line, and any other value falls back to Solid.
        /// </summary>
        private DashStyle TranslatePattern(LinePattern p)
        {
            switch (p)
            {
                case LinePattern.Solid:
                    {
                        return DashStyle.Solid;
                    }
                case LinePattern.Dash:
                    {
                        return DashStyle.Dash;
                    }
                case LinePattern.Dot:
                    {
                        return DashStyle.Dot;
                    }
                case LinePattern.DashDot:
                    {
                        return DashStyle.DashDot;
                    }
                case LinePattern.None:
                    {
                        return DashStyle.Custom;
                    }
                default:
                    {
                        return DashStyle.Solid;
                    }
            }
        }
    }
}
