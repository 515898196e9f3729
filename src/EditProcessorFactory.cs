using System.Windows.Forms;
using System.Reflection;

namespace JalvaDor
{
    using JalvaDor.Extensions;

    /// <summary>
    /// A factory class to create most common property editor for TextBox.
    /// </summary>
    internal sealed class EditProcessorFactory
    {
        /// <summary>
        /// Limits the maximum text length 
        /// </summary>
        /// <param name="length">Maximum number of text characters.</param>
        /// <returns>The edit processor.</returns>
        public static EditPropertyProcessor MaxStringLength(int length)
        {
            return new EditPropertyProcessor(
                (editControl, propDescriptor, changedProps) =>
                {
                    TextBox tb = editControl as TextBox;
                    if (tb != null)
                    {
                        // The original MaxLength is recorded against its property so it can be
                        // restored after editing.
                        changedProps[tb.GetType().GetProperty("MaxLength")] = tb.MaxLength;
                        // Applies the limit only to TextBox controls; other edit controls are left
                        // unchanged.
                        tb.MaxLength = length;
                    }
                });
        }
    }
}
