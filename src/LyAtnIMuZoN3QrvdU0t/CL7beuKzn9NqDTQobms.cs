namespace LyAtnIMuZoN3QrvdU0t
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its argument, never the hidden text.
    /// </summary>
    public static class CL7beuKzn9NqDTQobms
    {
        public static string bvIaXX5iuW(int a)
        {
            return string.Concat("s", a);
        }
    }
}
