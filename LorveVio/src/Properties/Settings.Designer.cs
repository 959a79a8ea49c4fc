namespace LorveVio.Properties
{
    /// <summary>
    /// Paramètres du complément : les codes des deux méthodes de lecture du PDF que DalleTro
    /// connaît, la méthode avancée et la méthode simple.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PDFTOOLS")]
        public string SeachAdvancedMethod
        {
            get { return ((string)(this["SeachAdvancedMethod"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Simple")]
        public string SearchSimpleMethod
        {
            get { return ((string)(this["SearchSimpleMethod"])); }
        }
    }
}
