namespace JalvaDor.Commands
{
    public partial class LineStudyUnlockAllCommand
    {
        /// <summary>
        /// Obfuscator leftover called from static constructors; it has nothing to do.
        /// </summary>
        public static void Ⴈ()
        {
        }

        public static void StaticBlock()
        {
            Ⴈ();
        }

        public static void Initialize()
        {
            Ⴈ();
        }
    }
}
