/*
 * Two states, Enabled (0) and Disabled (1), so default(ListenerType) is Enabled.
 */
namespace JalvaDor {
    public enum ListenerType {
        Enabled,
        Disabled
    }
}
