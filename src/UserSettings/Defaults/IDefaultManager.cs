/*
 * Holds default settings for indicators keyed by IndicatorType and for line studies keyed by
 * StudyType, with a Load method and a Loaded event.
 */
using System;
namespace JalvaDor.UserSettings.Defaults {
    public interface IDefaultManager {
        DefaultSettings<IndicatorType, JalvaDor.Serialization.DataObjects.Indicator> Indicators { get; set; }
        DefaultSettings<StudyType, JalvaDor.Serialization.DataObjects.LineStudy> LineStudies { get; set; }
        void Load();
        event EventHandler Loaded;
    }
}
