/*
 * Picks the web proxy used to reach the remote tools web service, and adds a few code-to-label
 * helpers. GetProxy tries up to three candidates in turn, each checked by ProxyIsValid: the proxy
 * saved in the parameter store, then one built from the current user's Internet Explorer settings,
 * and finally one the user types into dlgAuthentificationProxy. It keeps the first candidate that
 * passes. VerifManuelleProxy and VerifManuelleProxyv2 let the user confirm or re-enter the saved
 * settings, and they write settings back only after a passing test. ProxyIsValid and
 * GetAuthorisation both first rewrite the saved service URL through GetServiceURL, so their
 * environment argument decides which server ToolsService calls.
 */
namespace DalleTro
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Windows.Forms;
    using ZALLELOR.WebServicesWrapper.ToolsService;
    using global::DalleTro.Properties;


    public partial class DalleTro : IDisposable
    {            
        /// <summary>
        /// Returns the first proxy that passes ProxyIsValid against the service for Environnement:
        /// the stored settings, then the IE settings, then the dialog. If every test fails or the
        /// dialog is cancelled, it returns the system proxy. Url is the target address, used to
        /// evaluate a PAC script and to look up NTLM credentials. When SaveLog is true, the steps
        /// taken are written to a log file at the end.
        /// </summary>
        public IWebProxy GetProxy(string Url, string Environnement, bool SaveLog = false)
        {
            // These start empty so that, when nothing is stored, the dialog opens with blank
            // fields and the log shows no address.
            var UserProxy = "";
            var PwdProxy = "";
            var DomainProxy = "";
            var AdressProxy = "";
            var AdressPac = "";
            var PortProxy = "";
            var FichierPac = "";
            // One timestamped line is added per decisive step, such as settings found or a test
            // failed. The list is written to disk only at the end, and only if SaveLog is set.
            var Log = new List<string>();

            IWebProxy Proxy = null;
            // The system proxy is the default candidate. It stays in place when no address is
            // stored or when building the stored WebProxy throws.
            Proxy = WebRequest.GetSystemWebProxy();

            using (var MonParametre = new Parametres("Excel"))
            {
                // Stored settings are read only when an address is saved. Otherwise every field
                // stays empty and the first test runs on the system proxy.
                if (!string.IsNullOrEmpty(MonParametre.GetParametre(ParamName.AdressProxy, "")))
                {
                    // The extra true argument is given only for the user and password keys, both
                    // here and in every SetParametre call for them. Reads and writes of those two
                    // keys must keep it paired.
                    UserProxy = MonParametre.GetParametre(ParamName.UserProxy, "", true);
                    PwdProxy = MonParametre.GetParametre(ParamName.PwdProxy, "", true);
                    DomainProxy = MonParametre.GetParametre(ParamName.DomainProxy, "");
                    AdressProxy = MonParametre.GetParametre(ParamName.AdressProxy, "");
                    PortProxy = MonParametre.GetParametre(ParamName.PortProxy, "");
                    FichierPac = MonParametre.GetParametre(ParamName.FichierPac, "");

                    Log.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres proxy enregistré (" + AdressProxy + ")");

                    #region GetProxy via paramSetting
                    try
                    {
                        WebProxy WebProxy;
                        // A numeric port such as "8080" builds WebProxy(address, 8080). Anything
                        // else, including an empty port, passes the address alone, which must then
                        // carry its own host and any port.
                        if (int.TryParse(PortProxy, out int iPort))
                        {
                            WebProxy = new WebProxy(AdressProxy, int.Parse(PortProxy));
                        }
                        else
                        {
                            WebProxy = new WebProxy(AdressProxy);
                        }

                        // With a user name, an explicit NetworkCredential is built from user,
                        // password and domain. With no user name, the logged-on Windows user's
                        // default network credentials are used instead.
                        if (!string.IsNullOrEmpty(UserProxy))
                        {
                            WebProxy.UseDefaultCredentials = false;
                            WebProxy.Credentials = new NetworkCredential(UserProxy, PwdProxy, DomainProxy);
                        }
                        else
                        {
                            WebProxy.UseDefaultCredentials = true;
                            WebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                        }

                        // Proxy is replaced only if construction got this far. If the WebProxy
                        // constructor throws, for example on an address that is not a valid URI,
                        // the empty catch leaves the system proxy in place.
                        Proxy = WebProxy;
                    }
                    catch (Exception ex)
                    {
                    }
                    #endregion
                }
            }
            //test Proxy via paramSetting
            string test = ProxyIsValid(Proxy, Environnement);

            // ProxyIsValid returns an empty string on success and an error message otherwise, so a
            // non-empty test means the stored or system candidate failed.
            if (!string.IsNullOrEmpty(test))
            {               
                Log.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du 1er test (" + test + ")");

                #region GetAutomaticallySettings App.config
                // GetIEProxySettings returns the current user's IE proxy configuration. Only two
                // of its fields are used: the automatic configuration (PAC) URL and the fixed
                // proxy string.
                PacProxyUsage.Win32Api.WINHTTP_CURRENT_USER_IE_PROXY_CONFIG PROXY_INFO = PacProxyUsage.Proxy.GetIEProxySettings();//WINHTTP classe qui contient les paramétres IEProxy
                string strRegAutoConfigUrl = PROXY_INFO.lpszAutoConfigUrl;//récupère si il est rempli le lien du fichier pac
                string strRegProxy = PROXY_INFO.lpszProxy;//Le lien proxy est renseignée

                #region ProxyServeur
                // A fixed IE proxy takes priority. The PAC URL is evaluated only when no fixed
                // proxy string is set.
                if (!string.IsNullOrEmpty(strRegProxy))
                {
                    AdressPac = strRegProxy;

                    Log.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Serveur Proxy ("+AdressPac+")");
                }
                else if(!string.IsNullOrEmpty(strRegAutoConfigUrl))
                {
                    // A PAC URL that contains "?" is skipped. AdressPac then stays empty, no
                    // IE-based proxy is built, and the second test reruns on the current Proxy.
                    if (!strRegAutoConfigUrl.Contains("?"))
                    {
                        // The PAC script is evaluated for the target Url, so the result is the
                        // proxy the script chooses for that address.
                        AdressPac = PacProxyUsage.Proxy.GetProxyForUrlUsingPac(Url, strRegAutoConfigUrl);

                        Log.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Proxy PAC (" + AdressPac + ")");
                    }
                }
                #endregion

                #region ProxyPAC
                if (!string.IsNullOrEmpty(AdressPac))
                {
                    // A proxy list such as "a:8080;b:8080" keeps only its first entry, "a:8080".
                    // DIRECT entries and the PROXY keyword are skipped.
                    AdressPac = PremierProxyPac(AdressPac);

                    // Only the AdressProxy key is overwritten here. Port, user, password, domain
                    // and PAC file keep their saved values, and a later GetProxy call reads this
                    // address through the stored-settings path.
                    using (var MonParametre = new Parametres("Excel"))
                    {
                        MonParametre.SetParametre(ParamName.AdressProxy, AdressPac);
                    }

                    // When PremierProxyPac returns an empty string, the WebProxy is created with a
                    // null address and the empty address is also saved. Like the other fallbacks,
                    // this candidate uses the default network credentials.
                    var WebProxy = new WebProxy(String.IsNullOrEmpty(AdressPac) ? null : AdressPac)
                    {
                        UseDefaultCredentials = true,
                        Credentials = CredentialCache.DefaultNetworkCredentials
                    };
                    Proxy = WebProxy;
                }
                #endregion

                // An NTLM entry for Url is added to a local CredentialCache from the current
                // proxy's credentials. The try swallows any exception, such as a Url that is not a
                // valid absolute URI.
                CredentialCache CredCache = new CredentialCache();
                // The system proxy candidate may carry no credentials, and this check avoids
                // calling GetCredential on a null reference.
                if (Proxy.Credentials != null)
                {
                    try
                    {
                        CredCache.Add(new Uri(Url), "NTLM", Proxy.Credentials.GetCredential(new Uri(Url), "NTLM"));
                    }
                    catch (Exception ex)
                    { 
                    
                    }
                }
                // The second test runs on the IE candidate or, if the IE settings gave no address,
                // on the same proxy as the first test.
                test = ProxyIsValid(Proxy, Environnement);
                #endregion

                #region ifErrProxyWith dlg
                // The dialog is prefilled with the stored values, which are all empty when no
                // address was stored. Only server, port and the credential fields build the proxy
                // here; the PAC file field is just carried through to storage.
                if (!string.IsNullOrEmpty(test))
                {
                    Log.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du 2nd test (" + test + ")");

                    dlgAuthentificationProxy dlg = new dlgAuthentificationProxy();

                    dlg.txtServeur.Text = AdressProxy;
                    dlg.txtPort.Text = PortProxy;
                    dlg.txtUserProxy.Text = UserProxy;
                    dlg.txtPwdProxy.Text = PwdProxy;
                    dlg.txtDomainProxy.Text = DomainProxy;
                    dlg.txtFichierPac.Text = FichierPac;

                    // On OK, TmpProxy is built with the same port and credential rules as the
                    // stored-settings path.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        WebProxy TmpProxy;
                        if (int.TryParse(dlg.txtPort.Text, out int iPort))
                        {
                            TmpProxy = new WebProxy(dlg.txtServeur.Text, int.Parse(dlg.txtPort.Text));
                        }
                        else
                        {
                            TmpProxy = new WebProxy(dlg.txtServeur.Text);
                        }

                        if (!string.IsNullOrEmpty(dlg.txtUserProxy.Text))
                        {
                            TmpProxy.UseDefaultCredentials = false;
                            TmpProxy.Credentials = new NetworkCredential(dlg.txtUserProxy.Text, dlg.txtPwdProxy.Text, dlg.txtDomainProxy.Text);
                        }
                        else
                        {
                            TmpProxy.UseDefaultCredentials = true;
                            TmpProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                        }

                        try
                        {
                            // As before, an NTLM entry is added for the dialog credentials and any
                            // exception is ignored.
                            CredCache.Add(new Uri(Url), "NTLM", TmpProxy.Credentials.GetCredential(new Uri(Url), "NTLM"));
                        }
                        catch (Exception ex)
                        {

                        }

                        // The dialog candidate is tested on its own, and Proxy is replaced only
                        // when this test passes.
                        test = ProxyIsValid(TmpProxy, Environnement);

                        if (string.IsNullOrEmpty(test))
                        {
                            Proxy = TmpProxy;

                            // All six fields are saved only after a passing test, so failing input
                            // never overwrites the stored settings.
                            using (var MonParametre = new Parametres("Excel"))
                            {
                                MonParametre.SetParametre(ParamName.AdressProxy, dlg.txtServeur.Text);
                                MonParametre.SetParametre(ParamName.PortProxy, dlg.txtPort.Text);
                                MonParametre.SetParametre(ParamName.UserProxy, dlg.txtUserProxy.Text, true);
                                MonParametre.SetParametre(ParamName.PwdProxy, dlg.txtPwdProxy.Text, true);
                                MonParametre.SetParametre(ParamName.DomainProxy, dlg.txtDomainProxy.Text);
                                MonParametre.SetParametre(ParamName.FichierPac, dlg.txtFichierPac.Text);
                            }
                        }
                        else
                        {
                            // After a failed dialog test, the user is shown an error and the
                            // method falls back to the system proxy. The entered values are not
                            // saved.
                            Log.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du dernier test (" + test + ") Proxy = SystemProxy");

                            MessageBox.Show("Erreur lors de la configuration de vos paramètres de connexion !" + Environment.NewLine + "Vérifiez vos paramètres ou contacter le support Zenrevio au 01 23 45 67 89.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Proxy = WebRequest.GetSystemWebProxy();
                        }
                    }
                    else
                    {
                        //Annulé
                        Proxy = WebRequest.GetSystemWebProxy();
                    }
                }
                #endregion
            }

            //Création du log
            if (SaveLog && Log.Count() > 0)
            {
                // The folder sits under the user's Personal (Documents) folder and is created on
                // first use.
                string CheminLog = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZenrevioOffice\\Logs";
                if (!Directory.Exists(CheminLog)) Directory.CreateDirectory(CheminLog);
                // The file name holds the time down to the second. File.WriteAllLines replaces an
                // existing file of the same name, so two calls in the same second keep only the
                // last log.
                File.WriteAllLines(CheminLog+"\\GetProxy_"+DateTime.Now.ToString("yyyyMMddhhmmss")+".log" , Log.ToArray());
                
            }

            return Proxy;
        }

        /// <summary>
        /// Checks the saved configuration and lets the user keep it or re-enter it. It returns true
        /// when the user keeps working settings, or when values entered in the dialog pass a test
        /// and are saved; otherwise it returns false and stores nothing. A saved PAC file is tried
        /// first through GetProxyObject, then the manual server, port and credential settings.
        /// </summary>
        public bool VerifManuelleProxyv2(string Url)
        {
            bool blnSave = false;
            var UserProxy = "";
            var PwdProxy = "";
            var DomainProxy = "";
            var AdressProxy = "";
            var PortProxy = "";
            var FichierPac = "";
            string Message = "";
            // "start" is a non-empty failure marker. It makes sure the manual candidate is still
            // tested when no PAC file is stored.
            string retour = "start";

            IWebProxy Proxy = null;
            Proxy = WebRequest.GetSystemWebProxy();

            // Unlike VerifManuelleProxy, every key is read whether or not an address is stored.
            // The store stays open until the end, so the saves after the dialog use this same
            // instance.
            using (var MonParametre = new Parametres("Excel"))
            {
                UserProxy = MonParametre.GetParametre(ParamName.UserProxy, "",true);
                PwdProxy = MonParametre.GetParametre(ParamName.PwdProxy, "", true);
                DomainProxy = MonParametre.GetParametre(ParamName.DomainProxy, "");
                AdressProxy = MonParametre.GetParametre(ParamName.AdressProxy, "");
                PortProxy = MonParametre.GetParametre(ParamName.PortProxy, "");
                FichierPac = MonParametre.GetParametre(ParamName.FichierPac, "");

                if (!string.IsNullOrEmpty(FichierPac))
                {
                    //Test le config enregistrer dans le logiciel PDF
                    Proxy = GetProxyObject(FichierPac, Url, out Message);
                    // The PAC-based candidate comes from the GetProxyObject overload that takes
                    // the PAC file and the target Url.
                    retour = ProxyIsValid(Proxy,Url);

                }
                // The manual settings are tried only when no PAC file is set or the PAC candidate
                // failed.
                if (!string.IsNullOrEmpty(retour))
                {
                    //Test  le config manuel
                    Proxy = GetProxyObject(UserProxy, PwdProxy, DomainProxy, AdressProxy, PortProxy, Url);
                    retour = ProxyIsValid(Proxy, Url);

                }

                // When either candidate passes, the user chooses. Yes returns true straight away,
                // without showing the dialog or saving anything.
                if (string.IsNullOrEmpty(retour))
                {
                    //Questions sur la config actuel
                    blnSave = (MessageBox.Show("Les paramètres de connexion actuels sont fonctionnels. souhaitez-vous les conserver?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                }
                // The dialog is shown when both tests failed or the user declined the working
                // settings.
                if (!blnSave)
                {
                    //Affichage paramètre config

                    dlgAuthentificationProxy dlg = new dlgAuthentificationProxy();

                    dlg.txtServeur.Text = AdressProxy;
                    dlg.txtPort.Text = PortProxy;
                    dlg.txtUserProxy.Text = UserProxy;
                    dlg.txtPwdProxy.Text = PwdProxy;
                    dlg.txtDomainProxy.Text = DomainProxy;
                    dlg.txtFichierPac.Text = FichierPac;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // retour is reset so the earlier result cannot carry over. Without this, a
                        // dialog with no PAC file would skip the manual test whenever the saved
                        // settings had passed.
                        retour = "start";
                        if (!string.IsNullOrEmpty(dlg.txtFichierPac.Text))
                        {
                            //Test le config enregistrer dans le logiciel PDF
                            Proxy = GetProxyObject(dlg.txtFichierPac.Text, Url, out Message);
                            retour = ProxyIsValid(Proxy, Url);
                        }

                        // The dialog follows the same order as the saved settings: PAC file first,
                        // then the manual server, port and credentials.
                        if (!string.IsNullOrEmpty(retour))
                        {
                            //Test  le config manuel
                            Proxy = GetProxyObject(dlg.txtUserProxy.Text, dlg.txtPwdProxy.Text, dlg.txtDomainProxy.Text, dlg.txtServeur.Text, dlg.txtPort.Text, Url);
                            retour = ProxyIsValid(Proxy, Url);
                        }

                        // Settings are saved only when one of the dialog candidates passes.
                        // Otherwise the method returns false with no message shown and nothing
                        // changed.
                        if (string.IsNullOrEmpty(retour))
                        {
                            //Sauvegarde du config
                            MonParametre.SetParametre(ParamName.AdressProxy, dlg.txtServeur.Text);
                            MonParametre.SetParametre(ParamName.PortProxy, dlg.txtPort.Text);
                            MonParametre.SetParametre(ParamName.UserProxy, dlg.txtUserProxy.Text,true);
                            MonParametre.SetParametre(ParamName.PwdProxy, dlg.txtPwdProxy.Text,true);
                            MonParametre.SetParametre(ParamName.DomainProxy, dlg.txtDomainProxy.Text);
                            MonParametre.SetParametre(ParamName.FichierPac, dlg.txtFichierPac.Text);
                            blnSave = true;
                        }
                    }
                }
            }

            return blnSave;
        }

        /// <summary>
        /// Older form of the manual check. It builds the stored proxy inline, like the first step
        /// of GetProxy, without a PAC step. It asks whether to keep working settings, and otherwise
        /// tests and saves the dialog values, returning true when settings were kept or saved.
        /// </summary>
        public bool VerifManuelleProxy(string Url)
        {
            bool blnSave = false;
            var UserProxy = "";
            var PwdProxy = "";
            var DomainProxy = "";
            var AdressProxy = "";
            var PortProxy = "";
            var FichierPac = "";

            IWebProxy Proxy = null;
            Proxy = WebRequest.GetSystemWebProxy();

            using (var MonParametre = new Parametres("Excel"))
            {
                // Stored values are read only when an address is saved. Otherwise the system proxy
                // is tested and the dialog opens with empty fields.
                if (!string.IsNullOrEmpty(MonParametre.GetParametre(ParamName.AdressProxy, "")))
                {
                    UserProxy = MonParametre.GetParametre(ParamName.UserProxy, "", true);
                    PwdProxy = MonParametre.GetParametre(ParamName.PwdProxy, "", true);
                    DomainProxy = MonParametre.GetParametre(ParamName.DomainProxy, "");
                    AdressProxy = MonParametre.GetParametre(ParamName.AdressProxy, "");
                    PortProxy = MonParametre.GetParametre(ParamName.PortProxy, "");
                    FichierPac = MonParametre.GetParametre(ParamName.FichierPac, "");

                    try
                    {
                        WebProxy WebProxy;
                        if (int.TryParse(PortProxy, out int iPort))
                        {
                            WebProxy = new WebProxy(AdressProxy, int.Parse(PortProxy));
                        }
                        else
                        {
                            WebProxy = new WebProxy(AdressProxy);
                        }

                        if (!string.IsNullOrEmpty(UserProxy))
                        {
                            WebProxy.UseDefaultCredentials = false;
                            WebProxy.Credentials = new NetworkCredential(UserProxy, PwdProxy, DomainProxy);
                        }
                        else
                        {
                            WebProxy.UseDefaultCredentials = true;
                            WebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                        }

                        Proxy = WebProxy;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // The NTLM cache entry is attempted inside a try, so a null Credentials on the system
            // proxy or a bad Url is ignored rather than thrown.
            CredentialCache CredCache = new CredentialCache();
            try
            {
                CredCache.Add(new Uri(Url), "NTLM", Proxy.Credentials.GetCredential(new Uri(Url), ""));
            }
            catch (Exception ex)
            {

            }

            // The result decides the flow: empty means the current proxy works and the user is
            // asked, non-empty goes straight to the dialog.
            var test = ProxyIsValid(Proxy, Url);

            if (string.IsNullOrEmpty(test))
            {
                // Answering Yes returns true without saving, since the stored settings are already
                // the ones that passed.
                blnSave = (MessageBox.Show("Les paramètres de connexion actuels sont fonctionnels. souhaitez-vous les conserver?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
            }

            if (!blnSave)
            {
                dlgAuthentificationProxy dlg = new dlgAuthentificationProxy();

                dlg.txtServeur.Text = AdressProxy;
                dlg.txtPort.Text = PortProxy;
                dlg.txtUserProxy.Text = UserProxy;
                dlg.txtPwdProxy.Text = PwdProxy;
                dlg.txtDomainProxy.Text = DomainProxy;
                dlg.txtFichierPac.Text = FichierPac;

                // On OK, the dialog proxy is built with the same port and credential rules as the
                // stored one. Cancel leaves blnSave false.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    WebProxy TmpProxy;
                    if (int.TryParse(dlg.txtPort.Text, out int iPort))
                    {
                        TmpProxy = new WebProxy(dlg.txtServeur.Text, int.Parse(dlg.txtPort.Text));
                    }
                    else
                    {
                        TmpProxy = new WebProxy(dlg.txtServeur.Text);
                    }



                    if (!string.IsNullOrEmpty(dlg.txtUserProxy.Text))
                    {
                        TmpProxy.UseDefaultCredentials = false;
                        TmpProxy.Credentials = new NetworkCredential(dlg.txtUserProxy.Text, dlg.txtPwdProxy.Text, dlg.txtDomainProxy.Text);
                    }
                    else
                    {
                        TmpProxy.UseDefaultCredentials = true;
                        TmpProxy.Credentials = CredentialCache.DefaultNetworkCredentials;

                    }

                    try
                    {
                        CredCache.Add(new Uri(Url), "NTLM", TmpProxy.Credentials.GetCredential(new Uri(Url), ""));
                    }
                    catch (Exception ex)
                    {

                    }

                    test = ProxyIsValid(TmpProxy, Url);

                    // All six dialog fields are stored only after the test passes. A failing entry
                    // returns false with no message shown.
                    if (string.IsNullOrEmpty(test))
                    {
                        using (var MonParametre = new Parametres("Excel"))
                        {
                            MonParametre.SetParametre(ParamName.AdressProxy, dlg.txtServeur.Text);
                            MonParametre.SetParametre(ParamName.PortProxy, dlg.txtPort.Text);
                            MonParametre.SetParametre(ParamName.UserProxy, dlg.txtUserProxy.Text, true);
                            MonParametre.SetParametre(ParamName.PwdProxy, dlg.txtPwdProxy.Text, true);
                            MonParametre.SetParametre(ParamName.DomainProxy, dlg.txtDomainProxy.Text);
                            MonParametre.SetParametre(ParamName.FichierPac, dlg.txtFichierPac.Text);
                        }
                        blnSave = true;
                    }

                }
            }

            return blnSave;
        }

        /// <summary>
        /// Test si le proxy récupéré fonctionne
        /// </summary>
        /// <param name="proxy"></param>
        /// <param name="Environnement"></param>
        /// <returns>string.empty ou le message en erreur</returns>
        private string ProxyIsValid(IWebProxy proxy,string Environnement)
        {
            // An empty ret means success, and any other value is the reason for failure shown to
            // callers and in GetProxy's log.
            string ret = "";
            try
            {
                // A separate DalleTro instance is created only to call GetServiceURL and is
                // disposed right away.
                using (var mytool = new DalleTro())
                {
                    //Element Service
                    Settings.Default.DalleTro_ToolsServices_ToolsService = mytool.GetServiceURL("ToolsService.asmx", Environnement);//Test environnement seul!
                }
                // The environment's service URL is saved to the settings before the ToolsService
                // client is created. GetAuthorisation keeps the same order.
                Settings.Default.Save();
                using (var ts = new ToolsService())
                {
                    //Rajout 2019-06-19
                    ts.Proxy = proxy;
                    // PreAuthenticate sends credentials with the first request, and
                    // UnsafeAuthenticatedConnectionSharing lets authenticated connections be
                    // reused. The proxy's credentials are also offered to the service itself.
                    ts.PreAuthenticate = true;
                    ts.UnsafeAuthenticatedConnectionSharing = true;
                    ts.Credentials = proxy.Credentials;
                    //End

                    var Retour = ts.ValideAcces();
                    // Only the exact reply "Valider" counts as success. Any other message gives
                    // the fixed access error.
                    if (Retour.Message != "Valider")
                    {
                        ret= "Erreur : Accès impossible !" ;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception becomes the returned message, including network, proxy,
                // authentication and null-reference errors. Callers therefore see each of them as
                // a failed test.
                ret = ex.Message;
            }

            return ret;
        }

        /// <summary>
        /// Maps the environment name to the service address. "RECETTE" selects the acceptance host,
        /// "DEBUG" a local development address on port 2515, and anything else, including null or
        /// lower case, the production host.
        /// </summary>
        public string GetServiceURL(string Service, string Environment)
        {
            string ret = "";
            if (Environment == "RECETTE")
            {
                ret = "https://recette.service.example/"+ Service;
            }
            else
            {
                ret = "https://www.service.example/" + Service;
            }
            // Pour les tests en mode Debug
            if (Environment == "DEBUG")
            {
                ret = "http://localhost:2515/" + Service;
            }
            return ret;
        }

        /// <summary>
        /// Traduction affranchissement Zenrevio to Français
        /// </summary>
        /// <param name="CodeAffranchissement"></param>
        /// <returns></returns>
        public string TraduireAffranchissement(string CodeAffranchissement)
        {
            // The result is a French label for a postage code. Unknown codes are returned as
            // given.
            string ret = "";
            // Null or empty input returns an empty string and never reaches the switch.
            if (string.IsNullOrEmpty(CodeAffranchissement))
            {
                return "";
            }
            else
            {
                // Matching ignores case, so "ecopli" and "ECOPLI" both give "Ecopli (J+4)". ECOPLI
                // and SLOW map to the same label.
                switch (CodeAffranchissement.ToUpper())
                {
                    case "ECOPLI_GRAND_COMPTE":
                        ret = "Ecopli grand compte (J+4)";
                        break;
                    case "ECOPLI":
                        ret = "Ecopli (J+4)";
                        break;
                    case "SLOW":
                        ret = "Ecopli (J+4)";
                        break;
                    case "LETTRE_GRAND_COMPTE":
                        ret = "Lettre grand compte (J+2)";
                        break;
                    case "LRE":
                        ret = "Lettre recommandée";
                        break;
                    case "LRE_AR":
                        ret = "Lettre recommandée avec AR";
                        break;
                    case "RECOMMANDE_AR":
                        ret = "LR copro";
                        break;
                    case "STANDARD":
                        ret = "Lettre prioritaire (J+1)";
                        break;
                    case "DIGIPOSTE":
                        ret = "Digiposte";
                        break;
                    case "LSM":
                        ret = "Lettre suivie";
                        break;
                    case "FACTUREDEMAT":
                        ret = "Zenrevio Facture";
                        break;
                    default:
                        // An unknown code comes back unchanged, with the caller's original casing,
                        // not the upper-cased form.
                        ret = CodeAffranchissement;
                        break;
                }
                return ret;

            }
        }

        /// <summary>
        /// Permet de renvoyer si la Chaine est à nulle alors renvoie Valeur passé en paramétre
        /// </summary>
        /// <param name="Texte"></param>
        /// <returns></returns>
        public string IsNull(string Texte,string RemplacePar)
        {
            // Only null or empty counts as missing, so a whitespace-only string is returned
            // unchanged. For example, IsNull(null, "-") gives "-".
            if (string.IsNullOrEmpty( Texte )){
                Texte = RemplacePar;
            }
            return Texte;
        }

        /// <summary>
        /// Sends Login and Password to the service for Environnement through the given proxy and
        /// returns the service's reply string. Any exception gives an empty string, so callers
        /// cannot tell a failed call from an empty reply.
        /// </summary>
        public string GetAuthorisation(string Login, string Password, string Environnement, IWebProxy Proxy)
        {
            string ret = "";

            // The service URL is updated outside the try, the same way ProxyIsValid does, so only
            // errors from the service call itself are caught.
            using (var MonParametre = new DalleTro())
            {
                //Element Service
                Settings.Default.DalleTro_ToolsServices_ToolsService = MonParametre.GetServiceURL("ToolsService.asmx", Environnement);
            }
            Settings.Default.Save();

            try
            {
                using (var ts = new ToolsService())
                {
                    Authentification Authent = new Authentification();
                    Authent.Login = Login;
                    Authent.Password = Password;

                    // The client is set up exactly as in ProxyIsValid. A null Proxy throws at
                    // Proxy.Credentials, and the catch turns that into an empty result.
                    ts.Proxy = Proxy;
                    ts.PreAuthenticate = true;
                    ts.UnsafeAuthenticatedConnectionSharing = true;
                    ts.Credentials = Proxy.Credentials;
                    ret = ts.GetAuthorisation(Authent);
                }
            }
            catch (Exception ex)
            {
                ret = "";
            }


            return ret;
        }

        /// <summary>
        /// Renvoie le nom du pays correspondant au code pays
        /// </summary>
        /// <param name="CodePays"></param>
        /// <returns></returns>
        public string NomPays(string CodePays)
        {
            // The code must match an upper-case two-letter key exactly. A lower-case code such as
            // "de" gets no match and falls to the default, and a null code also reaches the
            // default.
            switch (CodePays)
            {
                case "AF":
                    return "AFGHANISTAN";
                case "ZA":
                    return "AFRIQUE DU SUD";
                case "AL":
                    return "ALBANIE";
                case "DZ":
                    return "ALGÉRIE";
                case "DE":
                    return "ALLEMAGNE";
                case "AD":
                    return "ANDORRE";
                case "AO":
                    return "ANGOLA";
                case "AI":
                    return "ANGUILLA";
                case "AQ":
                    return "ANTARCTIQUE";
                case "AG":
                    return "ANTIGUA ET BARBUDA";
                case "AN":
                    return "ANTILLES NÉERLANDAISES";
                case "SA":
                    return "ARABIE SAOUDITE";
                case "AR":
                    return "ARGENTINE";
                case "AM":
                    return "ARMÉNIE";
                case "AW":
                    return "ARUBA";
                case "AU":
                    return "AUSTRALIE";
                case "AT":
                    return "AUTRICHE";
                case "AZ":
                    return "AZERBAIDJAN";
                case "BS":
                    return "BAHAMAS";
                case "BH":
                    return "BAHREIN";
                case "BD":
                    return "BANGLADESH";
                case "BB":
                    return "BARBADE";
                case "BY":
                    return "BÉLARUS";
                case "BE":
                    return "BELGIQUE";
                case "BZ":
                    return "BELIZE";
                case "BJ":
                    return "BÉNIN";
                case "BM":
                    return "BERMUDES";
                case "BT":
                    return "BHOUTAN";
                case "BO":
                    return "BOLIVIE";
                case "BA":
                    return "BOSNIE-HERZÉGOVINE";
                case "BW":
                    return "BOTSWANA";
                case "BV":
                    return "BOUVET";
                case "BR":
                    return "BRÉSIL";
                case "BN":
                    return "BRUNEI DARUSSALAM";
                case "BG":
                    return "BULGARIE";
                case "BF":
                    return "BURKINA FASO";
                case "BI":
                    return "BURUNDI";
                case "KY":
                    return "CAÏMANS";
                case "KH":
                    return "CAMBODGE";
                case "CM":
                    return "CAMEROUN";
                case "CA":
                    return "CANADA";
                case "CV":
                    return "CAP-VERT";
                case "CF":
                    return "CENTRAFRIQUE";
                case "CL":
                    return "CHILI";
                case "CN":
                    return "CHINE";
                case "CX":
                    return "CHRISTMAS";
                case "CY":
                    return "CHYPRE";
                case "CC":
                    return "COCOS";
                case "CO":
                    return "COLOMBIE";
                case "KM":
                    return "COMORES";
                case "CG":
                    return "CONGO";
                case "CD":
                    return "CONGO, LA RÉPUBLIQUE DÉMOCRATIQUE DU";
                case "CK":
                    return "COOK";
                case "KR":
                    return "CORÉE";
                case "KP":
                    return "CORÉE POPULAIRE";
                case "CR":
                    return "COSTA RICA";
                case "CI":
                    return "CÔTE D'IVOIRE";
                case "HR":
                    return "CROATIE";
                case "CU":
                    return "CUBA";
                case "DK":
                    return "DANEMARK";
                case "DJ":
                    return "DJIBOUTI";
                case "DM":
                    return "DOMINIQUE";
                case "EG":
                    return "EGYPTE";
                case "SV":
                    return "EL SALVADOR";
                case "AE":
                    return "EMIRATS ARABES UNIS";
                case "EC":
                    return "EQUATEUR";
                case "ER":
                    return "ERYTHRÉE";
                case "ES":
                    return "ESPAGNE";
                case "EE":
                    return "ESTONIE";
                case "US":
                    return "ETATS-UNIS";
                case "ET":
                    return "ETHIOPIE";
                case "FK":
                    return "FALKLAND";
                case "FO":
                    return "FÉROÉ";
                case "FJ":
                    return "FIDJI";
                case "FI":
                    return "FINLANDE";
                case "FR":
                    return "FRANCE";
                case "GA":
                    return "GABON";
                case "GM":
                    return "GAMBIE";
                case "GE":
                    return "GÉORGIE";
                case "GS":
                    return "GÉORGIE DU SUD ET LES ILES SANDWICH DU SUD";
                case "GH":
                    return "GHANA";
                case "GI":
                    return "GIBRALTAR";
                case "GR":
                    return "GRÈCE";
                case "GD":
                    return "GRENADE";
                case "GL":
                    return "GROENLAND";
                case "GP":
                    return "GUADELOUPE";
                case "GU":
                    return "GUAM";
                case "GT":
                    return "GUATEMALA";
                case "GN":
                    return "GUINÉE";
                case "GW":
                    return "GUINÉE-BISSAU";
                case "GQ":
                    return "GUINÉE ÉQUATORIALE";
                case "GY":
                    return "GUYANA";
                case "GF":
                    return "GUYANE FRANÇAISE";
                case "HT":
                    return "HAÏTI";
                case "HM":
                    return "HEARD ET MC DONALD";
                case "HN":
                    return "HONDURAS";
                case "HK":
                    return "HONG-KONG";
                case "HU":
                    return "HONGRIE";
                case "UM":
                    return "ILES MINEURES DES ETATS-UNIS";
                case "VG":
                    return "ILES VIERGES BRITANNIQUES";
                case "VI":
                    return "ILES VIERGES DES ETATS-UNIS";
                case "IN":
                    return "INDE";
                case "ID":
                    return "INDONÉSIE";
                case "IR":
                    return "IRAN";
                case "IQ":
                    return "IRAQ";
                case "IE":
                    return "IRLANDE";
                case "IS":
                    return "ISLANDE";
                case "IL":
                    return "ISRAËL";
                case "IT":
                    return "ITALIE";
                case "JM":
                    return "JAMAÏQUE";
                case "JP":
                    return "JAPON";
                case "JO":
                    return "JORDANIE";
                case "KZ":
                    return "KAZAKHSTAN";
                case "KE":
                    return "KENYA";
                case "KG":
                    return "KIRGHIZISTAN";
                case "KI":
                    return "KIRIBATI";
                case "KW":
                    return "KOWEÏT";
                case "LA":
                    return "LAOS";
                case "LS":
                    return "LESOTHO";
                case "LV":
                    return "LETTONIE";
                case "LB":
                    return "LIBAN";
                case "LR":
                    return "LIBÉRIA";
                case "LY":
                    return "LIBYE";
                case "LI":
                    return "LIECHTENSTEIN";
                case "LT":
                    return "LITUANIE";
                case "LU":
                    return "LUXEMBOURG";
                case "MO":
                    return "MACAO";
                case "MK":
                    return "MACÉDOINE, L'EX-RÉPUBLIQUE YOUGOSLAVE DE";
                case "MG":
                    return "MADAGASCAR";
                case "MY":
                    return "MALAISIE";
                case "MW":
                    return "MALAWI";
                case "MV":
                    return "MALDIVES";
                case "ML":
                    return "MALI";
                case "MT":
                    return "MALTE";
                case "MP":
                    return "MARIANNES SEPTENTRIONALES";
                case "MA":
                    return "MAROC";
                case "MH":
                    return "MARSHALL";
                case "MQ":
                    return "MARTINIQUE";
                case "MU":
                    return "MAURICE";
                case "MR":
                    return "MAURITANIE";
                case "YT":
                    return "MAYOTTE";
                case "MX":
                    return "MEXIQUE";
                case "FM":
                    return "MICRONÉSIE";
                case "MD":
                    return "MOLDAVIE";
                case "MC":
                    return "MONACO";
                case "MN":
                    return "MONGOLIE";
                case "MS":
                    return "MONTSERRAT";
                case "MZ":
                    return "MOZAMBIQUE";
                case "MM":
                    return "MYANMAR";
                case "NA":
                    return "NAMIBIE";
                case "NR":
                    return "NAURU";
                case "NP":
                    return "NÉPAL";
                case "NI":
                    return "NICARAGUA";
                case "NE":
                    return "NIGER";
                case "NG":
                    return "NIGÉRIA";
                case "NU":
                    return "NIOUÉ";
                case "NF":
                    return "NORFOLK";
                case "NO":
                    return "NORVÈGE";
                case "NC":
                    return "NOUVELLE-CALÉDONIE";
                case "NZ":
                    return "NOUVELLE-ZÉLANDE";
                case "IO":
                    return "OCÉAN INDIEN";
                case "OM":
                    return "OMAN";
                case "UG":
                    return "OUGANDA";
                case "UZ":
                    return "OUZBEKISTAN";
                case "PK":
                    return "PAKISTAN";
                case "PW":
                    return "PALAU";
                case "PS":
                    return "PALESTINIEN OCCUPÉ, TERRITOIRE";
                case "PA":
                    return "PANAMA";
                case "PG":
                    return "PAPOUASIE-NOUVELLE-GUINÉE";
                case "PY":
                    return "PARAGUAY";
                case "NL":
                    return "PAYS-BAS";
                case "PE":
                    return "PÉROU";
                case "PH":
                    return "PHILIPPINES";
                case "PN":
                    return "PITCAIRN";
                case "PL":
                    return "POLOGNE";
                case "PF":
                    return "POLYNÉSIE FRANÇAISE";
                case "PR":
                    return "PORTO RICO";
                case "PT":
                    return "PORTUGAL";
                case "QA":
                    return "QATAR";
                case "SK":
                    return "RÉPUBLIQUE SLOVAQUE";
                case "CZ":
                    return "RÉPUBLIQUE TCHÈQUE";
                case "DO":
                    return "RÉPUBLIQUE DOMINICAINE";
                case "RE":
                    return "RÉUNION";
                case "RO":
                    return "ROUMANIE";
                case "GB":
                    return "ROYAUME-UNI";
                case "RU":
                    return "RUSSIE";
                case "RW":
                    return "RWANDA";
                case "EH":
                    return "SAHARA OCCIDENTAL";
                case "KN":
                    return "SAINT-KITTS-ET-NEVIS";
                case "SM":
                    return "SAINT-MARIN";
                case "PM":
                    return "SAINT-PIERRE-ET-MIQUELON";
                case "VC":
                    return "SAINT-VINCENT-ET-LES-GRENADINES";
                case "SH":
                    return "SAINTE-HÉLÈNE";
                case "LC":
                    return "SAINTE-LUCIE";
                case "SB":
                    return "SALOMON";
                case "WS":
                    return "SAMOA";
                case "AS":
                    return "SAMOA AMÉRICAINES";
                case "ST":
                    return "SAO TOMÉ-ET-PRINCIPE";
                case "SN":
                    return "SÉNÉGAL";
                case "CS":
                    return "SERBIE-ET-MONTÉNÉGRO";
                case "SC":
                    return "SEYCHELLES";
                case "SL":
                    return "SIERRA LEONE";
                case "SG":
                    return "SINGAPOUR";
                case "SI":
                    return "SLOVÉNIE";
                case "SO":
                    return "SOMALIE";
                case "SD":
                    return "SOUDAN";
                case "LK":
                    return "SRI LANKA";
                case "SE":
                    return "SUÈDE";
                case "CH":
                    return "SUISSE";
                case "SR":
                    return "SURINAME";
                case "SJ":
                    return "SVALBARD ET ÎLE JAN MAYEN";
                case "SZ":
                    return "SWAZILAND";
                case "SY":
                    return "SYRIE";
                case "TJ":
                    return "TADJIKISTAN";
                case "TW":
                    return "TAÏWAN";
                case "TZ":
                    return "TANZANIE";
                case "TD":
                    return "TCHAD";
                case "TF":
                    return "TERRES AUSTRALES FRANÇAISES";
                case "TH":
                    return "THAÏLANDE";
                case "TL":
                    return "TIMOR-LESTE";
                case "TG":
                    return "TOGO";
                case "TK":
                    return "TOKÉLAOU";
                case "TO":
                    return "TONGA";
                case "TT":
                    return "TRINITÉ-ET-TOBAGO";
                case "TN":
                    return "TUNISIE";
                case "TM":
                    return "TURKMÉNISTAN";
                case "TC":
                    return "TURKS ET CAIQUES";
                case "TR":
                    return "TURQUIE";
                case "TV":
                    return "TUVALU";
                case "UA":
                    return "UKRAINE";
                case "UY":
                    return "URUGUAY";
                case "VU":
                    return "VANUATU";
                case "VA":
                    return "VATICAN";
                case "VE":
                    return "VENEZUELA";
                case "VN":
                    return "VIET NAM";
                case "WF":
                    return "WALLIS ET FUTUNA";
                case "YE":
                    return "YÉMEN";
                case "ZM":
                    return "ZAMBIE";
                case "ZW":
                    return "ZIMBABWE";
                // Any unmatched code, including null, empty or unknown, is reported as "FRANCE",
                // so the result never tells the caller the code was unknown.
                default:
                    return "FRANCE";
            }
        }

        /// <summary>
        /// Turns an archiving option label into a number of months, each "n an(s)" label giving n ×
        /// 12. Unknown labels return the caller's Default. A null OptionArchivage throws, because
        /// the string is trimmed before the switch.
        /// </summary>
        public int ArchivageEnMois(string OptionArchivage, int Default)
        {

            // The label is trimmed and lower-cased first, so " 5 Ans " becomes "5 ans" and returns
            // 60.
            switch (OptionArchivage.TrimEnd().ToLower().Trim())
            {
                case "aucun":
                    // "aucun" maps to 0 months, which is distinct from Default, the value used for
                    // unrecognised labels.
                    return 0;
                case "1 an":
                    return 12;
                case "5 ans":
                    return 60;
                case "3 ans":
                    return 36;
                case "6 ans":
                    return 72;
                case "10 ans":
                    return 120;
                case "11 ans":
                    return 132;
                case "50 ans":
                    return 600;
                default:
                    // Unrecognised labels return Default unchanged. For example, "2 ans" is not
                    // listed and returns whatever the caller passed.
                    return Default;
            }
        }
    }
}
