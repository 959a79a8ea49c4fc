namespace BrideVio.Properties
{
    /// <summary>
    /// Paramètres de l'application : les méthodes de lecture des PDF (avancée et simple) que le
    /// complément enregistre et compare dans le paramètre Methode.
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
