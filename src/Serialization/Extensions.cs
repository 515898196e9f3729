/*
 * Copies display settings from a saved indicator onto a live Indicator: the colors, forcing flags,
 * stroke style and visibility state.
 */
using System.Windows.Media;
using JalvaDor.Factory;
using JalvaDor.Indicators;

namespace JalvaDor.Serialization
{
   public static class Extensions
   {
      public static void FromSerialized(this Indicator indicator, DataObjects.Indicator source)
      {
         // A color is only replaced when a string was saved; an empty or null string leaves the
         // indicator's current brush in place.
         if (!string.IsNullOrEmpty(source.DownColor))
            indicator.DownColor = BrushFactory.Create(source.DownColor) as SolidColorBrush;

         indicator.ForceLinearChart = source.CanForceLinearChart;
         indicator.ForceOscilatorPaint = source.CanForceOscilatorPaint;
         indicator.ForceLinearChart = source.CanForceLinearChart;

         indicator.StrokePattern = source.StrokePattern;
         indicator.StrokeThickness = source.StrokeThickness;

         if (!string.IsNullOrEmpty(source.UpColor))
            indicator.UpColor = BrushFactory.Create(source.UpColor) as SolidColorBrush;

         indicator.SeriesVisibilityState = source.SeriesVisibilityState;

         // This must follow the copy above: an Unknown state, such as one never assigned, is
         // replaced by the indicator's own SeriesVisibility value.
         if (source.SeriesVisibilityState == SeriesVisibility.Unknown)
            indicator.SeriesVisibilityState = indicator.SeriesVisibility;
      }
   }
}
