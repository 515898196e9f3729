/*
 * Draws a horizontal stop line that takes its stroke from a StopLineData holder and repositions
 * itself to the holder's price unless the restriction keeps the plain line. Initialize must run
 * before Draw, because Draw reads the holder.
 */
namespace JalvaDor.LineStudies
{
    using System.ComponentModel;
    using System.Windows.Media;

    using JalvaDor.PaintObjects.Types;

    using StockChartXCommon;

    /// <summary>
    /// StopLine
    /// </summary>
    public class StopLine : HorizontalLine
    {
        StopLineData data;

        public void Initialize(StopLineData dataHolder)
        {
            data = dataHolder;
            // Later stroke changes on the holder are copied onto the line through this handler.
            data.PropertyChanged += OnDataPropertyChanged;
        }

        void OnDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Stroke")
            {
                Stroke = data.Stroke;
            }
        }

        internal override void Draw(RectEx rect, gj args)
        {
            // A zero value from csg draws the plain line and ends drawing.
            if (csg() == 0)
            {
                base.Draw(rect, args);
                return;
            }

            // For example, PriceOnTheDown with Price 95 and csg() at 100 satisfies 95 <= 100, so
            // the unmoved line is drawn.
            if (data.Restriction == Restriction.PriceOnTheDown && data.Price <= csg() || data.Restriction == Restriction.PriceOnTheUp && data.Price >= csg())
            {
                base.Draw(rect, args);
                return;
            }

            csh(data.Price);

            csk();

            // Draws into a rectangle built from crf, crg, crh and cri rather than the one passed
            // in.
            base.Draw(new RectEx(crf, crg, crh, cri), args);
        }

        protected override HorizontalLineDefStudyValue LineDefStudyValueProvider() => new StopLineDefStudyValue
            {
                FontFamily = new FontFamily(cro.FontFace),
                FontSize = cro.FontSize,
                Foreground = cro.FontForeground
            };
    }

    public class StopLineDefStudyValue : HorizontalLineDefStudyValue
    {
        public override void NotifyDataChanged(params object[] values)
        {
            // Ignores the passed values and shows the line study's string form.
            Value = _lineStudy.ToString();
        }

        public double GetY2Value => _lineStudy.Y2Value;
    }
}
