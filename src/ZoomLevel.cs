/*
 * Holds the horizontal geometry for one chart zoom step: the full slot per bar, the candle body
 * inside it, and derived gap and half-widths.
 */
using System.Runtime.CompilerServices;

namespace JalvaDor
{
    public class ZoomLevel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZoomLevel(double barWidth, double candleWidth)
        {
            BarWidth = barWidth;
            CandleWidth = candleWidth;
            // The derived values are computed once here; for example barWidth 10 and candleWidth 7
            // give SpaceWidth 3, HalfCandle 3.5 and HalfSpace 1.5. No check is made, so a candle
            // wider than the bar gives a negative space, and later setter calls do not recompute
            // the others.
            SpaceWidth = barWidth - candleWidth;
            HalfCandle = CandleWidth/2;
            HalfSpace = SpaceWidth/2;
        }

        public double BarWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double CandleWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double HalfCandle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double SpaceWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double HalfSpace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
