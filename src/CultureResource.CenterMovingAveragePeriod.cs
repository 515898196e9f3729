namespace JalvaDor {
    public partial class CultureResource {

        public static string CENTER_MOVING_AVERAGE_PERIOD_DESCRIPTION {
            get {
                string keyString = JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeText(1268036549, typeof(JalvaDor.Commands.CopyChartAsImageCommand), 5);
                string str = ResourceManager.GetString(keyString, resourceCulture);
                // The byte product can reach 65025 as a uint, and mask 91 keeps the stored byte in
                // 0..91. The write runs only after the lookup returns.
                global::JalvaDor.Indicators.StandardDeviation.KeyTable[109] = (byte)((uint)JalvaDor.Indicators.StandardDeviation.KeyTable[109] * (uint)JalvaDor.Indicators.StandardDeviation.KeyTable[273] & 91u);
                return str;
            }
        }
    }
}
