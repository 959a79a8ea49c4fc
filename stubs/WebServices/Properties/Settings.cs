// Local stand-in for the maker's web services (stubs/WebServices, named in the README): the wrapper
// assembly's settings. DossierService is the folder in which the stand-in records what is sent
// (the variable ZENREVIO_SERVICE_DIR takes precedence; empty means <ApplicationData>/ZenrevioOffice/Service).
// Environnement is the service environment chosen in the add-ins ("PRODUCTION" or "RECETTE"), and
// UrlEsyCom the base address of the signing pages, on this machine.
using System.Configuration;

namespace ZALLELOR.WebServicesWrapper.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DossierService
        {
            get { return (string)this["DossierService"]; }
            set { this["DossierService"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("PRODUCTION")]
        public string Environnement
        {
            get { return (string)this["Environnement"]; }
            set { this["Environnement"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("http://localhost/")]
        public string UrlEsyCom
        {
            get { return (string)this["UrlEsyCom"]; }
            set { this["UrlEsyCom"] = value; }
        }

        /// <summary>Mono's provider saves a setting left unchanged as empty: each is set again first.</summary>
        public override void Save()
        {
            foreach (SettingsProperty Setting in Properties) this[Setting.Name] = this[Setting.Name];
            base.Save();
        }
    }
}
