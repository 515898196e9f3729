namespace JalvaDor
{
    public partial class RequestContext
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴓ(int a, int b, int c)
        {
            return string.Concat("s", a, "_", b, "_", c);
        }

        /// <summary>
        /// Hidden string 5: an opaque text made from its number, never the hidden text.
        /// </summary>
        public static string String5
        {
            get { return "s5"; }
        }

        public static string DecodeText(int a, int b, int c)
        {
            return Ⴓ(a, b, c);
        }

        public static string DecodeString(int a, int b, int c)
        {
            return Ⴓ(a, b, c);
        }
    }

    public static class MainPanelTabsUpdater
    {
        public static string Test(int a, int b, int c)
        {
            return RequestContext.Ⴓ(a, b, c);
        }
    }
}

namespace JalvaDor.Framework.ViewModels
{
    public static class RequestContext
    {
        public static string Ⴓ(int a, int b, int c)
        {
            return JalvaDor.RequestContext.Ⴓ(a, b, c);
        }
    }
}
