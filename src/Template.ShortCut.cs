namespace JalvaDor
{
    public partial class Template
    {
        public enum ShortCutEnum
        {
            /// <summary>
            /// Ctrl_9 = 9 sets the numbering for the rest: Ctrl_1 through Ctrl_8 are 0 to 7, Ctrl_9
            /// is 9, Ctrl_0 is 10 and None is 11. These values are what the settings store for
            /// ShortCut, so reordering or renumbering changes how saved shortcuts are read back.
            /// </summary>
            Ctrl_1, Ctrl_2, Ctrl_3, Ctrl_4, Ctrl_5, Ctrl_6, Ctrl_7, Ctrl_8, Ctrl_9 = 9, Ctrl_0, None
        }
    }
}
