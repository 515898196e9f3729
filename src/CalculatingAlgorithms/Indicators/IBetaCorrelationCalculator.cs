/*
 * Contract for a calculator that combines a main and a second series over a number of periods,
 * keeping results in date order and raising OnUpdate.
 */
using System;
using System.Collections.Generic;
namespace JalvaDor.CalculatingAlgorithms.Indicators {
    public interface IBetaCorrelationCalculator {
        bool IsCalculated { get; }
        int Periods { get; set; }
        Series MainSeries { get; set; }
        Series SecondSeries { get; set; }
        SortedDictionary<DateTime, double> Result { get; }
        void Clear();
        void Calculate();
        void Update(DateTime date);
        event EventHandler OnUpdate;
    }
}
