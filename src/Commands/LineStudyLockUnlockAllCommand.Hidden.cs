using System;

namespace JalvaDor.Commands
{
    public partial class LineStudyLockUnlockAllCommand
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴍ(int a, Type type, int b)
        {
            return string.Concat("s", a, "_", b);
        }

        public static string DecodeText(int a, Type type, int b)
        {
            return Ⴍ(a, type, b);
        }

        public static string DecodeString(int a, Type type, int b)
        {
            return Ⴍ(a, type, b);
        }

        public static string DecryptString(int a, Type type, int b)
        {
            return Ⴍ(a, type, b);
        }

        public static string GetDefaultKey(int a, Type type, int b)
        {
            return Ⴍ(a, type, b);
        }
    }
}
