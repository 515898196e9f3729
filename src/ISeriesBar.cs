/*
 * Extends a tick with typical and weighted prices and quantity, contract and volume totals; it is
 * also cloneable and has a Check method.
 */
using System;

namespace JalvaDor
{
    public interface ISeriesBar : ITick, ICloneable
    {
        double TypicalPrice { get; set; }

        double WeightedClose { get; set; }

        double TotalQuantity { get; set; }

        double TotalTradeContracts { get; set; }

        double TotalVolume { get; set; }

        void Check();
    }
}
