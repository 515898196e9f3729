/*
 * Lists calendar scale units in ascending size, from second up to year.
 */
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    public enum CalendarScaleTypes
    {
        Second,
        Minute,
        Day,
        Week,
        Month,
        Year
    }
}
