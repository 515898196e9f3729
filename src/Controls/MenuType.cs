/*
 * Three menu entry kinds: command, separator and UI command.
 */
namespace JalvaDor.Controls {
    public enum MenuType {
        Command,
        Separator,
        UICommand
    }
}
