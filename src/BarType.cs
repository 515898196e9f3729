/*
 * Selects which bar price to use, with Close, Open, High and Low pinned to 0 to 3.
 */
namespace JalvaDor
{
    public enum BarType
    {
        Close = 0,
        Open = 1,
        High = 2,
        Low = 3
    }
}
