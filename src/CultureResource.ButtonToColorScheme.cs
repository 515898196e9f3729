namespace JalvaDor {
    public partial class CultureResource {

        /// <summary>
        /// Every getter in this part passes the result of a DecodeText call with fixed arguments to
        /// ResourceManager.GetString as the key. Changing any argument looks up a different entry.
        /// </summary>
        public static string BUTTON_OK_HOTKEY {
            get {
                // If the resource set exists but has no entry for the key, GetString returns null
                // instead of throwing, so callers of these properties can receive null.
                return ResourceManager.GetString(global::JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7845039, 18, 8L, 8), resourceCulture);
            }
        }
        
        public static string BUTTON_OK_WPF {
            get {
                // When resourceCulture is null, GetString uses the current UI culture and its
                // fallbacks.
                return ResourceManager.GetString(UneditableConverter.DecodeText('F', 18, 241192980, 5), resourceCulture);
            }
        }
        
        public static string BUTTON_REMOVE {
            get {
                return ResourceManager.GetString(global::JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943354619, 0, 5), resourceCulture);
            }
        }
        
        public static string BUTTON_RESTORE_SETTINGS {
            get {
                return ResourceManager.GetString(InternalUtils.DecodeText('ï', null, 2, 1637811840), resourceCulture);
            }
        }
        
        public static string BUTTON_SEND {
            get {
                return ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109717, 8, 13), resourceCulture);
            }
        }
        
        public static string BUTTON_SEND_HOTKEY {
            get {
                return ResourceManager.GetString(global::JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943355275, 3, 8), resourceCulture);
            }
        }
        
        public static string BUTTON_YES_HOTKEY {
            get {
                return ResourceManager.GetString(RowDefinitions.DecodeText(null, 6, null, 1703828965), resourceCulture);
            }
        }
        
        public static string CALC_TYPE_BETA {
            get {
                return ResourceManager.GetString(RequestContext.DecodeText(0, 10, 2060750300), resourceCulture);
            }
        }
        
        public static string CALC_TYPE_CORRELATION {
            get {
                return ResourceManager.GetString(JalvaDor.PriceStyles.Candles.DecodeText(841159783, 8, 12L), resourceCulture);
            }
        }
        
        public static string CALCULATION_METHOD {
            get {
                return ResourceManager.GetString(global::JalvaDor.Commands.ShowHideTableValuesCommand.DecodeText(3, null, 208740762), resourceCulture);
            }
        }
        
        public static string CALCULATION_METHOD_KELTNER_DESCRIPTION {
            get {
                // The lookup runs before the table write below, so if GetString throws,
                // ElderThermometer.KeyTable stays as it was.
                string keyString = global::JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7845074, 22, 11L, 0);
                string str = ResourceManager.GetString(keyString, resourceCulture);
                // ANDing the element with another element and 97 can only clear bits, so the
                // result stays in 0..97. Later reads leave it unchanged as long as element 334
                // does not change. Indices 186 and 334 must both lie inside the table.
                global::JalvaDor.Indicators.ElderThermometer.KeyTable[186] = (byte)((uint)JalvaDor.Indicators.ElderThermometer.KeyTable[186] & (uint)JalvaDor.Indicators.ElderThermometer.KeyTable[334] & 97u);
                return str;
            }
        }
        
        public static string CENTER_MOVING_AVERAGE_PERIOD {
            get {
                return ResourceManager.GetString(UneditableConverter.DecodeText('\u001E', 4, 241192996, 5), resourceCulture);
            }
        }
        
        public static string CENTER_MOVING_AVERAGE_TYPE {
            get {
                return ResourceManager.GetString(InternalUtils.DecodeText('\u001C', null, 3, 1637812575), resourceCulture);
            }
        }
        
        public static string CENTER_MOVING_AVERAGE_TYPE_DESCRIPTION {
            get {
                string str = ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109707, 0, 29), resourceCulture);
                // Every read copies TemplateMenuCommand.KeyTable[93] into
                // ResetZoomCommand.KeyTable[245] with no mask.
                global::JalvaDor.Commands.ResetZoomCommand.KeyTable[245] = JalvaDor.Commands.TemplateMenuCommand.KeyTable[93];
                return str;
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_LABEL {
            get {
                return ResourceManager.GetString(global::JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943355303, 0, 8), resourceCulture);
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_MOVING_AVERAGE_DESCRIPTION {
            get {
                return ResourceManager.GetString(RowDefinitions.DecodeText(null, 8, null, 1703828991), resourceCulture);
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_MOVING_AVERAGE_LABEL {
            get {
                return ResourceManager.GetString(RequestContext.DecodeText(2, 30, 2060750287), resourceCulture);
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_MOVING_AVERAGE_LONG_PERIOD_DESCRIPTION {
            get {
                return ResourceManager.GetString(JalvaDor.PriceStyles.Candles.DecodeText(841159760, 7, 9L), resourceCulture);
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_MOVING_AVERAGE_LONG_PERIOD_LABEL {
            get {
                return ResourceManager.GetString(global::JalvaDor.Commands.ShowHideTableValuesCommand.DecodeText(6, null, 208740746), resourceCulture);
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_MOVING_AVERAGE_SHORT_PERIOD_DESCRIPTION {
            get {
                return ResourceManager.GetString(global::JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7845107, 26, 7L, 8), resourceCulture);
            }
        }
        
        public static string CHAIKIN_OSCILLATOR_MOVING_AVERAGE_SHORT_PERIOD_LABEL {
            get {
                return ResourceManager.GetString(UneditableConverter.DecodeText('Á', 0, 241193157, 7), resourceCulture);
            }
        }
        
        public static string CHAIKINAD_LABEL {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeText(1268036502, typeof(PercentageOrLog), 3), resourceCulture);
            }
        }
        
        public static string CHAIKINMONEYFLOW_LABEL {
            get {
                string str = ResourceManager.GetString(InternalUtils.DecodeText('H', null, 1, 1637812536), resourceCulture);
                // This copies the same source element that CENTER_MOVING_AVERAGE_TYPE_DESCRIPTION
                // copies. Both targets hold equal values after both getters run, provided the
                // source is not rewritten in between.
                global::JalvaDor.Commands.ResetZoomCommand.KeyTable[70] = JalvaDor.Commands.TemplateMenuCommand.KeyTable[93];
                return str;
            }
        }
        
        public static string CHANNEL_CENTRAL_LINE_CONFIG_CHECKBOX {
            get {
                string str = ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109649, 3, 14), resourceCulture);
                // The subtraction is done on uint and can wrap below zero. The mask keeps the
                // stored char in 0..114; for example, 5 - 9 wraps to 0xFFFFFFFC, and 0xFFFFFFFC &
                // 114 = 112.
                NormalizationDateEditor.KeyTable[156] = (char)((uint)NormalizationDateEditor.KeyTable[156] - (uint)NormalizationDateEditor.KeyTable[385] & 114u);
                return str;
            }
        }
        
        public static string CHANNEL_CENTRAL_LINE_CONFIG_TITLE {
            get {
                string str = ResourceManager.GetString(JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943355357, 5, 5), resourceCulture);
                // This uses the same AND pattern with mask 126: bits can only clear, and the value
                // stays in 0..126. It settles after one read while element 141 is unchanged.
                global::JalvaDor.Indicators.ElderThermometer.KeyTable[455] = (byte)((uint)JalvaDor.Indicators.ElderThermometer.KeyTable[455] & (uint)JalvaDor.Indicators.ElderThermometer.KeyTable[141] & 126u);
                return str;
            }
        }
        
        public static string CHANNEL_HIDE_CENTRAL_LINE_MENU {
            get {
                return ResourceManager.GetString(RowDefinitions.DecodeText(null, 0, null, 1703828519), resourceCulture);
            }
        }
        
        public static string CHANNEL_MULTIPLIER_DESCRIPTION {
            get {
                string str = ResourceManager.GetString(RequestContext.DecodeText(2, 27, 2060749849), resourceCulture);
                // XOR is not idempotent, so each read of this caption can flip the element again.
                // Mask 137 keeps only bits 0, 3 and 7, so the result is one of 0, 1, 8, 9, 128,
                // 129, 136 or 137.
                global::JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[222] = (byte)(((uint)JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[222] ^ (uint)JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[88]) & 137u);
                return str;
            }
        }
        
        public static string CHANNEL_MULTIPLIER_LABEL {
            get {
                return ResourceManager.GetString(JalvaDor.PriceStyles.Candles.DecodeText(841159827, 8, 7L), resourceCulture);
            }
        }
        
        public static string CHANNEL_SHOW_CENTRAL_LINE_MENU {
            get {
                return ResourceManager.GetString(global::JalvaDor.Commands.ShowHideTableValuesCommand.DecodeText(1, null, 208740823), resourceCulture);
            }
        }
        
        public static string CHECKBOX_FORMULA_DISABLE_TOOLTIP {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7844916, 23, 0L, 8), resourceCulture);
            }
        }
        
        public static string CHECKBOX_FORMULA_ENABLE {
            get {
                return ResourceManager.GetString(UneditableConverter.DecodeText('ç', 1, 241193210, 1), resourceCulture);
            }
        }
        
        public static string CHECKBOX_FORMULA_ENABLE_TOOLTIP {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeText(1268036480, typeof(ValidationRuleFactory.ds), 3), resourceCulture);
            }
        }
        
        public static string CHK_SHOW_CONFIG_DIALOG_ALWAYS {
            get {
                return ResourceManager.GetString(InternalUtils.DecodeText('f', null, 4, 1637812514), resourceCulture);
            }
        }
        
        public static string CHOPPINESS_INDEX_LABEL {
            get {
                string str = ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109691, 0, 17), resourceCulture);
                // AND with mask 174 only clears bits, keeping the byte in 0..174. Index 307 must
                // lie inside ExtendableCanvas.KeyTable.
                global::JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[100] = (byte)((uint)JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[100] & (uint)JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[307] & 174u);
                return str;
            }
        }
        
        public static string CLOSE_SHORT {
            get {
                return ResourceManager.GetString(global::JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943355367, 3, 1), resourceCulture);
            }
        }
        
        public static string COLOR_DIALOG_OLD_NEW_COLOR {
            get {
                return ResourceManager.GetString(RowDefinitions.DecodeText(null, 4, null, 1703828572), resourceCulture);
            }
        }
        
        public static string COLOR_DIALOG_TITLE {
            get {
                return ResourceManager.GetString(RequestContext.DecodeText(1, 6, 2060749881), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_BACKGROUND_SCALE {
            get {
                return ResourceManager.GetString(JalvaDor.PriceStyles.Candles.DecodeText(841159816, 8, 14L), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_BACKGROUND_TOOLBAR_LABELS {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.ShowHideTableValuesCommand.DecodeText(1, null, 208740852), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_CHART {
            get {
                string str = ResourceManager.GetString(JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7844956, 24, 1L, 7), resourceCulture);
                // This writes into TemplateMenuCommand.KeyTable, which other getters here copy
                // from, but at index 312 rather than 93, 197 or 233. The OR result masked with 171
                // stays in 0..171.
                global::JalvaDor.Commands.TemplateMenuCommand.KeyTable[312] = (byte)(((uint)JalvaDor.Commands.TemplateMenuCommand.KeyTable[312] | (uint)JalvaDor.Indicators.DetrendedPriceOscillator.KeyTable[33]) & 171u);
                return str;
            }
        }
        
        public static string COLOR_SCHEME_CHART_BACKGROUND {
            get {
                return ResourceManager.GetString(UneditableConverter.DecodeText('º', 18, 241193105, 0), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_CHART_BACKGROUND_ZEBRA {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeText(1268036515, typeof(JalvaDor.CalculatingAlgorithms.MovingAverages.MovingAverageFactory), 2), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_CHART_LINE {
            get {
                return ResourceManager.GetString(InternalUtils.DecodeText('\u00AD', null, 3, 1637812485), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_FANS {
            get {
                return ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109585, 3, 1), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_FIBONACCI {
            get {
                return ResourceManager.GetString(global::JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943355369, 3, 7), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_FIGURES {
            get {
                string str = ResourceManager.GetString(RowDefinitions.DecodeText(null, 6, null, 1703828579), resourceCulture);
                // Every read copies TemplateMenuCommand.KeyTable[233] into
                // ExtendableCanvas.KeyTable[387] with no mask.
                global::JalvaDor.PaintObjects.ExtendableCanvas.KeyTable[387] = JalvaDor.Commands.TemplateMenuCommand.KeyTable[233];
                return str;
            }
        }
        
        public static string COLOR_SCHEME_FILL_AREA {
            get {
                return ResourceManager.GetString(RequestContext.DecodeText(1, 26, 2060749868), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_GRID_HORIZONTAL {
            get {
                return ResourceManager.GetString(JalvaDor.PriceStyles.Candles.DecodeText(841159906, 2, 14L), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_GRID_LAST_CLOSE {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.ShowHideTableValuesCommand.DecodeText(6, null, 208740874), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_GRID_VERTICAL {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7844977, 17, 5L, 5), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_GROUP {
            get {
                return ResourceManager.GetString(UneditableConverter.DecodeText('.', 26, 241193142, 7), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_INSPECTOR_TEXT {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeText(1268036474, typeof(JalvaDor.Serialization.DataObjects.TrendLineCross), 1), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_LABEL {
            get {
                return ResourceManager.GetString(InternalUtils.DecodeText('ã', null, 8, 1637812708), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_LINE_SCALE {
            get {
                string str = ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109574, 0, 29), resourceCulture);
                // OR can set bits taken from StandardDeviation.KeyTable, and mask 245 then clears
                // bits 1 and 3, so the char stays in 0..245.
                global::JalvaDor.PriceStyles.Linear.KeyTable[59] = (char)(((uint)JalvaDor.PriceStyles.Linear.KeyTable[59] | (uint)JalvaDor.Indicators.StandardDeviation.KeyTable[172]) & 245u);
                return str;
            }
        }
        
        public static string COLOR_SCHEME_LINES {
            get {
                string str = ResourceManager.GetString(global::JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943354893, 0, 5), resourceCulture);
                // The sum of two chars cannot overflow uint. Masking with 223 clears bit 5 and
                // every bit above 7, so the char stays in 0..223.
                global::JalvaDor.Commands.NoGapsViewModeCommand.KeyTable[168] = (char)((uint)JalvaDor.Commands.NoGapsViewModeCommand.KeyTable[168] + (uint)JalvaDor.PriceStyles.Linear.KeyTable[108] & 223u);
                return str;
            }
        }
        
        public static string COLOR_SCHEME_LOWER_STAIR {
            get {
                string str = ResourceManager.GetString(RowDefinitions.DecodeText(null, 2, null, 1703828622), resourceCulture);
                // XOR with mask 39 keeps only bits 0, 1, 2 and 5, and repeated reads can toggle
                // the element back and forth.
                TabFibonacci.KeyTable[532] = (char)(((uint)TabFibonacci.KeyTable[532] ^ (uint)TabFibonacci.KeyTable[399]) & 39u);
                return str;
            }
        }
        
        public static string COLOR_SCHEME_MOVING_AVERAGES {
            get {
                string str = ResourceManager.GetString(RequestContext.DecodeText(1, 21, 2060749899), resourceCulture);
                // Every read copies TemplateMenuCommand.KeyTable[197] into
                // ChartVirtualPoint.KeyTable[107] with no mask.
                global::JalvaDor.LineStudies.ChartVirtualPoint.KeyTable[107] = JalvaDor.Commands.TemplateMenuCommand.KeyTable[197];
                return str;
            }
        }
        
        public static string COLOR_SCHEME_NEGATIVE_BAR {
            get {
                string str = ResourceManager.GetString(JalvaDor.PriceStyles.Candles.DecodeText(841159881, 8, 7L), resourceCulture);
                // The byte sum can reach 510, and mask 247 brings it back within a byte before the
                // cast. For example, 200 + 100 = 300, and 300 & 247 = 36.
                global::JalvaDor.LineStudies.ChartVirtualPoint.KeyTable[210] = (byte)((uint)JalvaDor.LineStudies.ChartVirtualPoint.KeyTable[210] + (uint)JalvaDor.LineStudies.ChartVirtualPoint.KeyTable[169] & 247u);
                return str;
            }
        }
        
        public static string COLOR_SCHEME_NEGATIVE_CANDLE {
            get {
                string str = ResourceManager.GetString(global::JalvaDor.Commands.ShowHideTableValuesCommand.DecodeText(3, null, 208740910), resourceCulture);
                // This mixes ChartVirtualPoint.KeyTable with TabFibonacci.KeyTable. The uint
                // difference can wrap, and mask 60 keeps only bits 2 to 5, so the result is a
                // multiple of 4 in 0..60.
                global::JalvaDor.LineStudies.ChartVirtualPoint.KeyTable[239] = (byte)((uint)JalvaDor.LineStudies.ChartVirtualPoint.KeyTable[239] - (uint)TabFibonacci.KeyTable[486] & 60u);
                return str;
            }
        }
        
        public static string COLOR_SCHEME_NEGATIVE_HISTOGRAM {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.RelatedNewsMenuCommand.DecodeText(7844974, 21, 5L, 7), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_PARABOLIC {
            get {
                return ResourceManager.GetString(UneditableConverter.DecodeText('û', 2, 241193283, 7), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_PIVOT {
            get {
                return ResourceManager.GetString(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeText(1268036380, typeof(SeriesVisibility), 1), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_PIVOTR1 {
            get {
                return ResourceManager.GetString(InternalUtils.DecodeText('H', null, 3, 1637812690), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_PIVOTR2 {
            get {
                return ResourceManager.GetString(ColorExtensions.DecodeText(null, 724109603, 3, 28), resourceCulture);
            }
        }
        
        public static string COLOR_SCHEME_PIVOTR3 {
            get {
                return ResourceManager.GetString(JalvaDor.Markers.MarkerCollection.DecodeText(null, 1943354936, 0, 3), resourceCulture);
            }
        }
    }
}
