using System.CodeDom.Compiler;

namespace JalvaDor.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings) System.Configuration.SettingsBase.Synchronized(new Settings());

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        [System.Configuration.UserScopedSetting]
        public string _x_
        {
            get { return (string) this[ႤႨ.Ⴍ.Ⴗ(1943943704)]; }
            set { this[ႤႨ.Ⴅ.Ⴗ(1943943686)] = value; }
        }
    }
}
