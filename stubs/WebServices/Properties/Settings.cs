// Local stand-in for the maker's web services (stubs/WebServices, named in the README): the wrapper
// assembly's settings. DossierService is the folder in which the stand-in records what is sent
// (the variable ZENREVIO_SERVICE_DIR takes precedence; empty means <ApplicationData>/ZenrevioOffice/Service).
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
    }
}
