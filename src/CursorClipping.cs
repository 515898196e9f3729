using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Input;
namespace JalvaDor
{
    public static class CursorClipping
    {
        /// <summary>
        /// Both overloads bind the same native entry point: one passes a rectangle, the other a
        /// null pointer.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ClipCursor")]
        [SuppressUnmanagedCodeSecurity]
        private static extern void ClipCursor(ref Rectangle rect);

        [DllImport("user32.dll", EntryPoint = "ClipCursor")]
        [SuppressUnmanagedCodeSecurity]
        private static extern void ClipCursor(IntPtr rect);

        /// <summary>
        /// Clip cursor to specific rectangle
        /// </summary>
        /// <param name="rect"><see cref="Rect"/> to eep cursor inside</param>
        public static void Clip(Rect rect)
        {
            // The cursor argument is never read, so clipping is system-wide.
            Clip(null, rect);
        }

        /// <summary>
        /// Clip cursor to specific rectangle
        /// You have to dispose each time yourself
        /// </summary>
        /// <param name="cursor"><see cref="Cursor"/> to clip</param>
        /// <param name="rect"><see cref="Rect"/> to eep cursor inside</param>
        public static void Clip(this Cursor cursor, Rect rect)
        {
            // Rect.Empty signals release of the clip rather than a rectangle to confine to.
            if (rect == Rect.Empty)
            {
                // A null pointer lets the pointer move across the whole screen again.
                ClipCursor(IntPtr.Zero);
                return;
            }

            // The native rectangle holds left, top, right, bottom, so the last two slots take
            // edges, not sizes. Example: X 10, Y 20, width 100, height 50 gives 10, 20, 110, 70.
            // Casts truncate fractions.
            Rectangle r = new Rectangle((int)rect.Left, (int)rect.Top, (int)(rect.Width + rect.X),
                (int)(rect.Height + rect.Y));
            ClipCursor(ref r);
        }


        /// <summary>
        /// Clear cursor clipping
        /// </summary>
        public static void ClearClip()
        {
            Clip((Cursor)null, Rect.Empty);
        }

        /// <summary>
        /// Clear cursor clipping
        /// </summary>
        /// <param name="cursor"><see cref="Cursor"/> to clip</param>
        public static void ClearClip(this Cursor cursor)
        {
            Clip(cursor, Rect.Empty);
        }
    }
}
