/*
 * Adds no members to SinglePointText, so a symbol is styled and drawn exactly like text.
 */
namespace JalvaDor.PaintObjects
{
    public class SinglePointSymbol : SinglePointText
    {
    }
}
