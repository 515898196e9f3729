using System.Collections.Generic;

namespace JalvaDor.Scale
{
    /// <summary>
    /// What a scale engine worked out for a panel: its bounds, the values of its labels, the step
    /// between labels and the height of one step in pixels.
    /// </summary>
    internal sealed class CalculationResult
    {
        public IList<double> Scale { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }

        public double Step { get; set; }

        public double StepHeight { get; set; }
    }
}
