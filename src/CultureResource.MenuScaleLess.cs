namespace JalvaDor {
    public partial class CultureResource {
        public static string MENU_SCALE_LESS {
            get {
				// The typeof argument only feeds key computation here. Changing the type passed
				// changes the computed key.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038253, typeof(TabLineStudy), 4), resourceCulture, 893, '̏');
            }
        }
    }
}
