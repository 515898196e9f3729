/*
 * Internal contract for a Y-scale engine. It converts between pixels and values for a given scale
 * minimum, maximum and height, tries to resize or scroll the scale, and calculates the scale.
 */
namespace JalvaDor.Scale {
    internal interface IScaleEngine {
        bool CanApply { get; }
        bool TryResizeYScale(ScaleResizeInfo info, out double minChanged, out double maxChanged);
        double GetYValue(double pixelValue, double scaleMin, double scaleMax, double height);
        double GetYPixel(double value, double scaleMin, double scaleMax, double height);
        bool TryScrollY(bool isUp);
        CalculationResult CalculateScale(ScaleCalculationInfo info);
        double PrepareValueForFormatting(double value);
    }
}
