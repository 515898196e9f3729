/*
 * Lists bad-tick handling modes, from None through Instruction, Collect, Notify and Transmit.
 */
namespace JalvaDor
{
    public enum BadTickMode
    {
        None,
        Instruction,
        Collect,
        Notify,
        Transmit
    }
}
