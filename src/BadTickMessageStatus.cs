/*
 * Two-state result for a bad-tick message: success or error.
 */
namespace JalvaDor
{
    public enum BadTickMessageStatus
    {
        Success,
        Error
    }
}
