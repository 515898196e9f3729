using System.Drawing.Design;

namespace JalvaDor
{
    /// <summary>
    /// The property grid's editor of a scale's label values.
    /// </summary>
    public class ScaleUIEditor : UITypeEditor
    {
    }
}
