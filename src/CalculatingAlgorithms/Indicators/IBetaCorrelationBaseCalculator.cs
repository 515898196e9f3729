using System;
using System.Collections.Generic;
namespace JalvaDor.CalculatingAlgorithms.Indicators {
    /// <summary>
    /// Interfaz de la calculadora de Beta y Correlación
    /// </summary>
    public interface IBetaCorrelationBaseCalculator {
        /// <summary>
        /// Series are sorted by date, so Result follows the same date order.
        /// </summary>
        SortedDictionary<DateTime, double> SeriesA { get; }
        SortedDictionary<DateTime, double> SeriesB { get; }
        SortedDictionary<DateTime, double> Result { get; }
        void Clear();
        void Calculate();
        /// <summary>
        /// Update recalculates at one date, after the series have been filled.
        /// </summary>
        void Update(DateTime date);
    }
}
