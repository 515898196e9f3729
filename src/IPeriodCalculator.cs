/*
 * Declares one method that takes a record count and an end date and returns a DateTime.
 */
using System;

namespace JalvaDor
{
    public interface IPeriodCalculator
    {
        DateTime MoveBack(int records, DateTime endDate);
    }
}
