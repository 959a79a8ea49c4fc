namespace DalleTro.Properties
{
    /// <summary>
    /// Paramètres de l'application : l'adresse du service ToolsService, propre à l'utilisateur.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.service.example/ToolsService.asmx")]
        public string DalleTro_ToolsServices_ToolsService
        {
            get { return ((string)(this["DalleTro_ToolsServices_ToolsService"])); }
            set { this["DalleTro_ToolsServices_ToolsService"] = value; }
        }
    }
}
