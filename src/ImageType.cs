namespace JalvaDor
{
    /// <summary>
    /// The keys of the commands' toolbar images, which name the commands that show them.
    /// </summary>
    public static class ImageType
    {
        public const string REL_NEWS_24 = "REL_NEWS_24";
    }
}
