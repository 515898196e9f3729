/*
 * Chooses whether a data collection is indexed without gaps or by timestamp.
 */
namespace JalvaDor
{
    public enum DataColletionIndexType
    {
        NoGaps,
        TimeStamp
    }
}
