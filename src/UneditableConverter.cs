using System;
using System.ComponentModel;

namespace JalvaDor
{
    /// <summary>
    /// A converter that shows a value as text but takes none back, so a property grid edits the
    /// value through its editor only; also the hidden-string accessor: returns an opaque text made
    /// from its arguments, never the hidden text.
    /// </summary>
    public class UneditableConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public static string Ⴍ(char seed, int a, int b, int c)
        {
            return string.Concat("s", (int)seed, "_", a, "_", b, "_", c);
        }

        public static string DecodeText(char seed, int a, int b, int c)
        {
            return Ⴍ(seed, a, b, c);
        }

        public static string DecodeString(char seed, int a, int b, int c)
        {
            return Ⴍ(seed, a, b, c);
        }

        public static string DecryptString(char seed, int a, int b, int c)
        {
            return Ⴍ(seed, a, b, c);
        }

        /// <summary>
        /// Hidden string 2: an opaque text made from its number, never the hidden text.
        /// </summary>
        public static string String2
        {
            get { return "s2"; }
        }
    }
}
