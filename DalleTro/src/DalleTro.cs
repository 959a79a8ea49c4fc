/*
 * Chooses the proxy for outbound web requests. It starts from the system proxy, then tries saved
 * settings, the current user's browser proxy settings and a credentials dialog in turn. The two
 * GetProxyObject overloads build each candidate, either from an address, a port and credentials or
 * by evaluating a PAC script for the target URL. The GetProxyv2 variants and the two Recherche
 * methods chain these builders and call ProxyIsValid after each candidate, taking an empty answer
 * as success and any other text as the failure reason. The working choice is written back through
 * a Parametres store opened on "Excel", which later calls read again, so the methods share state
 * only through that store. When SaveLog is set, each step's timestamped notes go to a log file
 * under the user's documents folder.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using Telerik.WinControls.UI;
using PacProxyUsage;

namespace DalleTro
{
    public partial class DalleTro : IDisposable
    {
        /// <summary>
        /// Pattern of five characters: the first two are 01 to 98, or 2A or 2B, and three digits
        /// follow, so "75001" and "2A004" match while "00123", "99000" and "7500" do not.
        /// </summary>
        private const string ZIP_REGEX = "^(0[1-9]|[1-8][0-9]|9[0-8]|(2A)|(2B))[0-9]{3}$";
        /// <summary>
        /// The character classes in this e-mail pattern list only lowercase letters, so an address
        /// with capitals matches only if the caller adds a case-insensitive option.
        /// </summary>
        private const string EMAIL_REGEX = @"^[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?$";

        public System.Threading.Thread myThread;

        //Dispose methods
        #region Dispose methods
        //Implement IDisposable.
        public void Dispose()
        {
            // Passing true lets the virtual overload release the handle field, and
            // SuppressFinalize tells the runtime that no finalizer run is needed for this
            // instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes a second call return at once, and handle is disposed only when
        /// disposing is true, that is when the call comes from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
        #endregion

        /// <summary>
        /// Returns the MailTemplate string from the project's generated resources.
        /// </summary>
        public string GetMailTemplate()
        {
            return global::DalleTro.Properties.Resources.MailTemplate;
        }

        /// <summary>
        /// Selon les criètres de dèfinir le webProxy
        /// </summary>
        /// <param name="pUserProxy">User proxy</param>
        /// <param name="pPwdProxy">pwd proxy</param>
        /// <param name="pDomainProxy">Domain Proxy</param>
        /// <param name="pAdressProxy">Adresse serveur Proxy</param>
        /// <param name="pPortProxy">port Proxy</param>
        /// <returns></returns>
        public WebProxy GetProxyObject(string pUserProxy, string pPwdProxy, string pDomainProxy, string pAdressProxy, string pPortProxy,string pUrl)
        {
            WebProxy oProxy = null;

            // Any exception here is swallowed, so when a constructor fails (for example an address
            // that cannot become a URI) the caller gets null.
            try
            {
                // TryParse only picks the constructor: "8080" gives host plus port 8080, while ""
                // or "80a" drops the port, so the port can then only come from inside the address
                // string.
                int nPort;
                // Check if Port exist
                if (Int32.TryParse(pPortProxy, out nPort))
                {
                    oProxy = new WebProxy(pAdressProxy, Int32.Parse(pPortProxy));
                }
                else
                {
                    oProxy = new WebProxy(pAdressProxy);
                }

                // A non-empty user name selects explicit credentials with pPwdProxy and
                // pDomainProxy; an empty one ignores both and sends the current security context's
                // default network credentials.
                if (!String.IsNullOrEmpty(pUserProxy))
                {
                    oProxy.UseDefaultCredentials = false;
                    oProxy.Credentials = new NetworkCredential(pUserProxy, pPwdProxy, pDomainProxy);
                }
                else
                {
                    oProxy.UseDefaultCredentials = true;
                    oProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch (Exception)
            {
            }

            return oProxy;
        }

        /// <summary>
        /// Evaluates the PAC script at pFichierPAC for pUrl and builds a proxy from the first proxy
        /// entry of the answer, always with default network credentials. An empty pFichierPAC
        /// returns null with an empty out address. Because oAddressProxy is set before the WebProxy
        /// is built, an address that fails in the constructor reaches the caller next to a null
        /// proxy.
        /// </summary>
        public WebProxy GetProxyObject(string pFichierPAC, string pUrl, out string oAddressProxy)
        {
            WebProxy oProxy = null;
            string sAddressProxy = "";
            oAddressProxy = "";
            try
            {
                // recup total
                if (!String.IsNullOrEmpty(pFichierPAC))
                {
                    sAddressProxy = Proxy.GetProxyForUrlUsingPac(pUrl, pFichierPAC);

                    //sometime AdressProxy is : DIRECT;PROXY 172.16.128.10:8080
                    sAddressProxy = PremierProxyPac(sAddressProxy);

                    // The evaluated address is only handed back: the callers store what passes
                    // their test.
                    oAddressProxy = sAddressProxy;
                    // An answer naming only DIRECT gives a WebProxy without an address, which
                    // sends requests directly.
                    oProxy = String.IsNullOrEmpty(sAddressProxy) ? new WebProxy() : new WebProxy(sAddressProxy);
                    oProxy.UseDefaultCredentials = true;
                    oProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch (Exception)
            {
            }

            return oProxy;
        }

        /// <summary>
        /// The first entry of a PAC answer other than DIRECT, without its keyword: "DIRECT;PROXY
        /// 10.0.0.1:8080" gives "10.0.0.1:8080", and an answer naming no proxy gives "".
        /// </summary>
        private static string PremierProxyPac(string reponsePac)
        {
            // Example "DIRECT; PROXY host:3128;": the entries trim to "DIRECT", "PROXY host:3128"
            // and "", the empty one and DIRECT are skipped, and the first remaining entry is kept.
            string proxy = reponsePac.Split(';').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0 && !s.Equals("DIRECT", StringComparison.OrdinalIgnoreCase)) ?? "";
            // The last space is at index 5 in "PROXY host:3128", so "host:3128" is returned; an
            // entry without a space makes LastIndexOf return -1 and Substring(0) keeps it whole,
            // and "" stays "".
            return proxy.Substring(proxy.LastIndexOf(' ') + 1);
        }
        
        /// <summary>
        /// Resolves a proxy in up to three rounds: saved settings (or the system proxy), then
        /// browser settings, then the credentials dialog. It stops at the first round whose
        /// ProxyIsValid answer is empty and returns the system proxy when the dialog is cancelled
        /// or its values fail.
        /// </summary>
        public IWebProxy GetProxyv2(string Url, string Environnement, bool SaveLog=false)
        {
            string sUserProxy = "";
            string sPwdProxy = "";
            string sDomainProxy = "";
            string sAdressProxy = "";
            string AdressProxy = "";
            string sPortProxy = "";
            string sPacFile = "";
            List<String> listErrors = new List<string>();

            // The system proxy is the starting candidate and stays the result when nothing is
            // saved and the first test passes.
            IWebProxy oProxy = WebRequest.GetSystemWebProxy();

            using (Parametres oParam = new Parametres("Excel"))
            {
                // Saved values are read only when an address or a PAC path is stored, and a stored
                // PAC path takes precedence over the stored address.
                if (!String.IsNullOrEmpty(oParam.GetParametre(ParamName.AdressProxy, "", false)) || !String.IsNullOrEmpty(oParam.GetParametre(ParamName.FichierPac, "", false)))
                {
                    sUserProxy = oParam.GetParametre(ParamName.UserProxy, "", true);
                    sPwdProxy = oParam.GetParametre(ParamName.PwdProxy, "", true);
                    sDomainProxy = oParam.GetParametre(ParamName.DomainProxy);
                    sAdressProxy = oParam.GetParametre(ParamName.AdressProxy);
                    sPortProxy = oParam.GetParametre(ParamName.PortProxy);
                    sPacFile = oParam.GetParametre(ParamName.FichierPac, "", false);
                    if (String.IsNullOrEmpty(sPacFile))
                    {
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres proxy enregistré (" + sAdressProxy + ")");
                        oProxy = this.GetProxyObject(sUserProxy, sPwdProxy, sDomainProxy, sAdressProxy, sPortProxy, Url);
                    }
                    else
                    {
                        oProxy = this.GetProxyObject(sPacFile, Url, out AdressProxy);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres Proxy PAC (" + AdressProxy + ")");
                    }
                }
            }

            string connexion;

            connexion = ProxyIsValid(oProxy, Environnement);

            if (!String.IsNullOrEmpty(connexion))
            {
                listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du 1er test (" + connexion + ")");
                // Browser settings are consulted only after the first test failed; an auto-config
                // URL wins over a manual proxy string.
                PacProxyUsage.Win32Api.WINHTTP_CURRENT_USER_IE_PROXY_CONFIG ProxyConfig = Proxy.GetIEProxySettings();
                string lpszAutoConfigUrl = ProxyConfig.lpszAutoConfigUrl;
                string lpszProxy = ProxyConfig.lpszProxy;

                if (!String.IsNullOrEmpty(lpszAutoConfigUrl))
                {
                    oProxy = this.GetProxyObject(lpszAutoConfigUrl, Url, out AdressProxy);
                    listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Proxy PAC (" + AdressProxy + ")");
                }
                else
                {
                    if (!String.IsNullOrEmpty(lpszProxy))
                    {
                        // The user name is passed empty, so GetProxyObject ignores sPwdProxy and
                        // sDomainProxy and uses default credentials; the saved port is added to
                        // the browser's proxy string.
                        oProxy = this.GetProxyObject("", sPwdProxy, sDomainProxy, lpszProxy, sPortProxy, Url);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Serveur Proxy (" + lpszProxy + ")");
                        // Recorded so the block below saves the browser's proxy address.
                        AdressProxy = lpszProxy;
                    }
                }

                // When the browser offered nothing, AdressProxy may still hold the address from
                // the saved-PAC step, and that value is written. The write happens before the
                // second test.
                if (!String.IsNullOrEmpty(AdressProxy))
                {
                    using (Parametres oParam = new Parametres("Excel"))
                    {
                        oParam.SetParametre(ParamName.AdressProxy, AdressProxy, false);
                    }
                }

                connexion = ProxyIsValid(oProxy, Environnement);
                if (!String.IsNullOrEmpty(connexion))
                {
                    listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du 2nd test (" + connexion + ")");
                    // The dialog is prefilled with the saved values read above, which are all
                    // empty when no address or PAC path was stored.
                    dlgAuthentificationProxy formAuth = new dlgAuthentificationProxy();
                    formAuth.txtServeur.Text = sAdressProxy;
                    formAuth.txtPort.Text = sPortProxy;
                    formAuth.txtUserProxy.Text = sUserProxy;
                    formAuth.txtPwdProxy.Text = sPwdProxy;
                    formAuth.txtDomainProxy.Text = sDomainProxy;
                    formAuth.txtFichierPac.Text = sPacFile;

                    // On OK the PAC field is tried first and server plus port second; each success
                    // saves all six dialog values.
                    if (formAuth.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        //start test Pac or not
                        oProxy = this.GetProxyObject(formAuth.txtFichierPac.Text, Url, out AdressProxy);
                        connexion = ProxyIsValid(oProxy, Environnement);

                        // The user name and password are written with the flag true and the other
                        // four with false, matching how they were read above.
                        if (String.IsNullOrEmpty(connexion))
                        {
                            // SAVE In XML
                            using (Parametres oParam = new Parametres("Excel"))
                            {
                                oParam.SetParametre(ParamName.AdressProxy, formAuth.txtServeur.Text, false);
                                oParam.SetParametre(ParamName.PortProxy, formAuth.txtPort.Text, false);
                                oParam.SetParametre(ParamName.UserProxy, formAuth.txtUserProxy.Text, true);
                                oParam.SetParametre(ParamName.PwdProxy, formAuth.txtPwdProxy.Text, true);
                                oParam.SetParametre(ParamName.DomainProxy, formAuth.txtDomainProxy.Text, false);
                                oParam.SetParametre(ParamName.FichierPac, formAuth.txtFichierPac.Text, false);
                            }
                        }
                        else
                        {
                            //test with Serveur + port
                            oProxy = this.GetProxyObject(formAuth.txtUserProxy.Text, formAuth.txtPwdProxy.Text, formAuth.txtDomainProxy.Text, formAuth.txtServeur.Text, formAuth.txtPort.Text, Url);
                            connexion = ProxyIsValid(oProxy, Environnement);

                            if (string.IsNullOrEmpty(connexion))
                            {
                                // SAVE In XML
                                using (Parametres oParam = new Parametres("Excel"))
                                {
                                    oParam.SetParametre(ParamName.AdressProxy, formAuth.txtServeur.Text, false);
                                    oParam.SetParametre(ParamName.PortProxy, formAuth.txtPort.Text, false);
                                    oParam.SetParametre(ParamName.UserProxy, formAuth.txtUserProxy.Text, true);
                                    oParam.SetParametre(ParamName.PwdProxy, formAuth.txtPwdProxy.Text, true);
                                    oParam.SetParametre(ParamName.DomainProxy, formAuth.txtDomainProxy.Text, false);
                                    oParam.SetParametre(ParamName.FichierPac, formAuth.txtFichierPac.Text, false);
                                }
                            }
                            else
                            {
                                // Both dialog attempts failed: the error box is shown and the
                                // system proxy is returned, with nothing saved.
                                listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du dernier test (" + connexion + ") Proxy = SystemProxy");

                                MessageBox.Show("Erreur lors de la configuration de vos paramètres de connexion !" +
                                    Environment.NewLine + "Vérifiez vos paramètres ou contacter le support Zenrevio au 01 23 45 67 89.",
                                   "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                oProxy = WebRequest.GetSystemWebProxy();
                            }
                        }

                    }
                    else
                    {
                        // Cancelling the dialog returns the system proxy without saving anything.
                        oProxy = WebRequest.GetSystemWebProxy();
                    }

                }
            }

            //SaveToFile
            if (SaveLog && listErrors.Count() > 0)
            {
                string FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZenrevioOffice" + "\\Logs";
                if (!Directory.Exists(FilePath))
                {
                    Directory.CreateDirectory(FilePath);
                }

                // WriteAllLines replaces an existing file of the same name, so two runs within the
                // same second keep only the later log.
                File.WriteAllLines(FilePath + "\\" + "GetProxy_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".log", listErrors.ToArray());
            }

            return oProxy;
        }

        /// <summary>
        /// Rebuilds the proxy from the saved choice without testing it and runs RechercheProxy only
        /// when no address is stored yet.
        /// </summary>
        public IWebProxy GetProxyv2_3(string Url, string Environnement, bool SaveLog = false)
        {
            string sUserProxy = "";
            string sPwdProxy = "";
            string sDomainProxy = "";
            string sAdressProxy = "";
            string AdressProxy = "";
            string sPortProxy = "";
            string sPacFile = "";
            List<String> listErrors = new List<string>();

            IWebProxy oProxy = WebRequest.GetSystemWebProxy();

            using (Parametres oParam = new Parametres("Excel"))
            {
                // An empty stored address means no choice has been recorded, so RechercheProxy
                // tests and stores one.
                if (String.IsNullOrEmpty(oParam.GetParametre(ParamName.AdressProxy, "", false)))
                {
                    this.RechercheProxy(ref oProxy, Environnement, Url, SaveLog);
                }
                else
                {
                    // RechercheProxy stores "Fichier PAC" as the address next to the path when it
                    // picks a PAC script, so a stored path is checked before the address.
                    if (!String.IsNullOrEmpty(oParam.GetParametre(ParamName.FichierPac, "", false)))
                    {
                        sPacFile = oParam.GetParametre(ParamName.FichierPac, "", false);
                        oProxy = this.GetProxyObject(sPacFile, Url, out AdressProxy);
                    }
                    else if (oParam.GetParametre(ParamName.AdressProxy, "Sans PROXY", false) != "Sans PROXY")
                    {
                        sUserProxy = oParam.GetParametre(ParamName.UserProxy, "", false);
                        sPwdProxy = oParam.GetParametre(ParamName.PwdProxy, "", true);
                        sDomainProxy = oParam.GetParametre(ParamName.DomainProxy);
                        sAdressProxy = oParam.GetParametre(ParamName.AdressProxy);
                        sPortProxy = oParam.GetParametre(ParamName.PortProxy);

                        // The saved manual proxy is built and returned as it is; no ProxyIsValid
                        // test happens on this path.
                        oProxy = this.GetProxyObject(sUserProxy, sPwdProxy, sDomainProxy, sAdressProxy, sPortProxy, Url);
                    }
                }
            }

            return oProxy;
        }

        /// <summary>
        /// Tests the system proxy first and runs the full search only when it fails.
        /// </summary>
        public IWebProxy GetProxyv2_3_2(string Url, string Environnement, bool SaveLog = false)
        {
            List<String> listErrors = new List<string>();
            IWebProxy oProxy = WebRequest.GetSystemWebProxy();
			
			// The test runs before the settings store is opened, so the store is not held open
			// during the network check.
			string connexion0 = ProxyIsValid(oProxy, Environnement);
			
            using (Parametres oParam = new Parametres("Excel"))
            {
                if (!String.IsNullOrEmpty(connexion0))
                {
                    this.RechercheProxyV2_3_2(ref oProxy, Environnement, Url, SaveLog);
                }
                else
				{
                    // The system proxy works, so all six saved proxy values are cleared and later
                    // searches start from an empty store.
                    oParam.SetParametre(ParamName.FichierPac, "", false);
                    oParam.SetParametre(ParamName.AdressProxy, "", false);
                    oParam.SetParametre(ParamName.PortProxy, "", false);
                    oParam.SetParametre(ParamName.UserProxy, "", false);
                    oParam.SetParametre(ParamName.PwdProxy, "", false);
                    oParam.SetParametre(ParamName.DomainProxy, "", false);
                }
            }

            return oProxy;
        }
 
        /// <summary>
        /// Tests the given proxy and, if it fails, tries browser settings and then the credentials
        /// dialog, replacing proxy through the ref parameter. It records the outcome in the store:
        /// the PAC path with the "Fichier PAC" marker, an address, "Sans PROXY" when the first test
        /// passes, or an empty address after a final failure or a cancel.
        /// </summary>
        public void RechercheProxy(ref IWebProxy proxy, string Environnement, string Url, bool SaveLog=false)
        {
            List<String> listErrors = new List<string>();
            string sAddressProxy = "";
            string connexion;

            connexion = ProxyIsValid(proxy, Environnement);

            using (Parametres oParam = new Parametres("Excel"))
            {
                if (!String.IsNullOrEmpty(connexion))
                {
                    listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du 1er test (" + connexion + ")");
                    PacProxyUsage.Win32Api.WINHTTP_CURRENT_USER_IE_PROXY_CONFIG ProxyConfig = Proxy.GetIEProxySettings();
                    string lpszAutoConfigUrl = ProxyConfig.lpszAutoConfigUrl;
                    string lpszProxy = ProxyConfig.lpszProxy;

                    // The "http" prefix is checked on a lowercased copy, so a local or share path
                    // is evaluated as a PAC script, while a value beginning with "http" or "HTTP"
                    // goes to the address branch.
                    if (!String.IsNullOrEmpty(lpszAutoConfigUrl) && !lpszAutoConfigUrl.ToLower().StartsWith("http"))
                    {
                        proxy = this.GetProxyObject(lpszAutoConfigUrl, Url, out sAddressProxy);
                        oParam.SetParametre(ParamName.FichierPac, lpszAutoConfigUrl, false);
                        // The "Fichier PAC" marker fills the address slot so that GetProxyv2_3
                        // later sees a non-empty address and follows the PAC branch.
                        oParam.SetParametre(ParamName.AdressProxy, "Fichier PAC", false);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Proxy PAC (" + sAddressProxy + ")");
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(lpszAutoConfigUrl) && lpszAutoConfigUrl.ToLower().StartsWith("http"))
                        {
                            // An auto-config URL beginning with "http" is reused as a plain proxy
                            // address, replacing any manual browser proxy string.
                            lpszProxy = lpszAutoConfigUrl;
                        }

                        if (!String.IsNullOrEmpty(lpszProxy))
                        {
                            // Only the address is used, with default credentials, so the saved
                            // port, user, password and domain are cleared to match.
                            proxy = this.GetProxyObject("", "", "", lpszProxy, "", Url);
                            oParam.SetParametre(ParamName.AdressProxy, lpszProxy, false);
                            oParam.SetParametre(ParamName.PortProxy, "", false);
                            oParam.SetParametre(ParamName.UserProxy, "", false);
                            oParam.SetParametre(ParamName.PwdProxy, "", false);
                            oParam.SetParametre(ParamName.DomainProxy, "", false);
                            listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Serveur Proxy (" + lpszProxy + ")");
                            sAddressProxy = lpszProxy;
                        }
                    }

                    connexion = ProxyIsValid(proxy, Environnement);
                    if (!String.IsNullOrEmpty(connexion))
                    {
                        // Unlike GetProxyv2, the dialog opens empty here.
                        dlgAuthentificationProxy formAuth = new dlgAuthentificationProxy();

                        if (formAuth.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The same "http" rule as for the browser value decides between
                            // evaluating the PAC field and using it as an address.
                            if (!String.IsNullOrEmpty(formAuth.txtFichierPac.Text) && !formAuth.txtFichierPac.Text.ToLower().StartsWith("http"))
                            {
                                //start test Pac or not
                                proxy = this.GetProxyObject(formAuth.txtFichierPac.Text, Url, out sAddressProxy);
                                connexion = ProxyIsValid(proxy, Environnement);
                                // Only the PAC path and the marker are written on success; the
                                // other saved fields keep their earlier values.
                                if (String.IsNullOrEmpty(connexion))
                                {
                                    // SAVE In XML
                                    oParam.SetParametre(ParamName.FichierPac, formAuth.txtFichierPac.Text, false);
                                    oParam.SetParametre(ParamName.AdressProxy, "Fichier PAC", false);
                                }

                            }
                            else
                            {
                                string sAdress = "";
                                // A PAC field beginning with "http" replaces the server field as
                                // the proxy address.
                                if (!String.IsNullOrEmpty(formAuth.txtFichierPac.Text) && formAuth.txtFichierPac.Text.ToLower().StartsWith("http"))
                                {
                                    sAdress = formAuth.txtFichierPac.Text;
                                }
                                else
                                {
                                    sAdress = formAuth.txtServeur.Text;
                                }
                                //test with Serveur + port
                                proxy = this.GetProxyObject(formAuth.txtUserProxy.Text, formAuth.txtPwdProxy.Text, formAuth.txtDomainProxy.Text, sAdress, formAuth.txtPort.Text, Url);
                                connexion = ProxyIsValid(proxy, Environnement);

                                if (string.IsNullOrEmpty(connexion))
                                {
                                    // SAVE In XML
                                    oParam.SetParametre(ParamName.AdressProxy, sAdress, false);
                                    oParam.SetParametre(ParamName.PortProxy, formAuth.txtPort.Text, false);
                                    oParam.SetParametre(ParamName.UserProxy, formAuth.txtUserProxy.Text, false);
                                    oParam.SetParametre(ParamName.PwdProxy, formAuth.txtPwdProxy.Text, true);
                                    oParam.SetParametre(ParamName.DomainProxy, formAuth.txtDomainProxy.Text, false);
                                }
                                else
                                {
                                    listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du dernier test (" + connexion + ") Proxy = SystemProxy");

                                    MessageBox.Show("Erreur lors de la configuration de vos paramètres de connexion !" +
                                        Environment.NewLine + "Vérifiez vos paramètres ou contacter le support Zenrevio au 01 23 45 67 89.",
                                       "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // An empty stored address makes the next GetProxyv2_3 call run
                                    // this search again.
                                    proxy = WebRequest.GetSystemWebProxy();
                                    oParam.SetParametre(ParamName.AdressProxy, "", false);
                                }
                            }

                        }
                        else
                        {
                            // A cancel also returns the system proxy and clears the stored
                            // address, so the search runs again on the next GetProxyv2_3 call.
                            proxy = WebRequest.GetSystemWebProxy();
                            oParam.SetParametre(ParamName.AdressProxy, "", false);
                        }
                    }
                }
                else
                {
                    // The first test passed, so the "Sans PROXY" marker makes GetProxyv2_3 keep
                    // the system proxy without searching next time.
                    oParam.SetParametre(ParamName.AdressProxy, "Sans PROXY", false);
                }

            }

            //SaveToFile
            if (SaveLog && listErrors.Count() > 0)
            {
                string FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZenrevioOffice" + "\\Logs";
                if (!Directory.Exists(FilePath))
                {
                    Directory.CreateDirectory(FilePath);
                }

                File.WriteAllLines(FilePath + "\\" + "GetProxy_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".log", listErrors.ToArray());
            }

        }

        /// <summary>
        /// Tries candidates in a fixed order and records nothing until the dialog step. The order
        /// is the browser PAC script, the browser auto-config URL as an address, the browser manual
        /// proxy, the saved PAC script, the saved PAC path as an address and the saved address with
        /// credentials. Most steps run only while the last ProxyIsValid answer is non-empty, and
        /// each one that runs replaces proxy and retests.
        /// </summary>
        public void RechercheProxyV2_3_2(ref IWebProxy proxy, string Environnement, string Url, bool SaveLog = false)
        {
            List<String> listErrors = new List<string>();
            string sAddressProxy = "";
            string connexion;

            connexion = ProxyIsValid(proxy, Environnement);

            using (Parametres oParam = new Parametres("Excel"))
            {
                if (!String.IsNullOrEmpty(connexion))
                {
                    listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du 1er test (" + connexion + ")");
                    PacProxyUsage.Win32Api.WINHTTP_CURRENT_USER_IE_PROXY_CONFIG ProxyConfig = Proxy.GetIEProxySettings();
                    string lpszAutoConfigUrl = ProxyConfig.lpszAutoConfigUrl;
                    string lpszProxy = ProxyConfig.lpszProxy;

                    // At this point connexion already holds a failure, so the browser PAC script
                    // is always tried when one is set.
                    if (!String.IsNullOrEmpty(lpszAutoConfigUrl))
                    {
                        proxy = this.GetProxyObject(lpszAutoConfigUrl, Url, out sAddressProxy);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Proxy PAC (" + lpszAutoConfigUrl + " => " + sAddressProxy + ")");
                        connexion = ProxyIsValid(proxy, Environnement);
                    }

                    // When PAC evaluation fails, the same auto-config value is tried directly as a
                    // proxy address with default credentials.
                    if (!String.IsNullOrEmpty(connexion) && !String.IsNullOrEmpty(lpszAutoConfigUrl))
                    {
                        proxy = this.GetProxyObject("", "", "", lpszAutoConfigUrl, "", Url);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Serveur Proxy avec @ PAC (" + lpszAutoConfigUrl + ")");
                        connexion = ProxyIsValid(proxy, Environnement);
                    }

                    if (!String.IsNullOrEmpty(connexion) && !String.IsNullOrEmpty(lpszProxy))
                    {
                        proxy = this.GetProxyObject("", "", "", lpszProxy, "", Url);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres IE Serveur Proxy (" + lpszProxy + ")");
                        connexion = ProxyIsValid(proxy, Environnement);
                    }

                    //Recup valeur users
                    string sUserProxy = oParam.GetParametre(ParamName.UserProxy, "", false);
                    // The saved values are read only after the browser steps, inside the same
                    // store instance.
                    string sPwdProxy = oParam.GetParametre(ParamName.PwdProxy, "", true);
                    string sDomainProxy = oParam.GetParametre(ParamName.DomainProxy, "", false);
                    string sAdressProxy = oParam.GetParametre(ParamName.AdressProxy, "", false);
                    string sPortProxy = oParam.GetParametre(ParamName.PortProxy, "", false);
                    string sPacFile = oParam.GetParametre(ParamName.FichierPac, "", false);

                    // This step checks only that a PAC path is saved, not the previous result, so
                    // a saved PAC script replaces even a proxy that just passed, and its own test
                    // decides the later steps.
                    if (!String.IsNullOrEmpty(sPacFile))
                    {
                        proxy = this.GetProxyObject(sPacFile, Url, out sAddressProxy);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres xml Proxy PAC (" + sPacFile + " => " + sAddressProxy + ")");
                        connexion = ProxyIsValid(proxy, Environnement);
                    }

                    if (!String.IsNullOrEmpty(connexion) && !String.IsNullOrEmpty(sPacFile))
                    {
                        proxy = this.GetProxyObject("", "", "", sPacFile, "", Url);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres xml Serveur Proxy avec @ PAC (" + sPacFile + ")");
                        connexion = ProxyIsValid(proxy, Environnement);
                    }

                    // The saved address is the only step here that uses the saved user, password,
                    // domain and port.
                    if (!String.IsNullOrEmpty(connexion) && !String.IsNullOrEmpty(sAdressProxy))
                    {
                        proxy = this.GetProxyObject(sUserProxy, sPwdProxy, sDomainProxy, sAdressProxy, sPortProxy, Url);
                        listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres xml Serveur Proxy avec auth (" + sAdressProxy + ")");
                        connexion = ProxyIsValid(proxy, Environnement);
                    }

                    if (!String.IsNullOrEmpty(connexion))
                    {
                        dlgAuthentificationProxy formAuth = new dlgAuthentificationProxy();
                        if (formAuth.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // SAVE In XML
                            oParam.SetParametre(ParamName.FichierPac, formAuth.txtFichierPac.Text, false);
                            // The dialog values are stored before any test, so they stay stored
                            // even when every attempt below fails.
                            oParam.SetParametre(ParamName.AdressProxy, formAuth.txtServeur.Text, false);
                            oParam.SetParametre(ParamName.PortProxy, formAuth.txtPort.Text, false);
                            oParam.SetParametre(ParamName.UserProxy, formAuth.txtUserProxy.Text, false);
                            oParam.SetParametre(ParamName.PwdProxy, formAuth.txtPwdProxy.Text, true);
                            oParam.SetParametre(ParamName.DomainProxy, formAuth.txtDomainProxy.Text, false);

                            // Inside this branch connexion still holds a failure, so a non-empty
                            // PAC field is always evaluated first.
                            if (!String.IsNullOrEmpty(formAuth.txtFichierPac.Text))
                            {
                                proxy = this.GetProxyObject(formAuth.txtFichierPac.Text, Url, out sAddressProxy);
                                listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres dlgAuth Proxy PAC (" + formAuth.txtFichierPac.Text + " => " + sAddressProxy + ")");
                                connexion = ProxyIsValid(proxy, Environnement);
                            }

                            if (!String.IsNullOrEmpty(connexion) && !String.IsNullOrEmpty(formAuth.txtFichierPac.Text))
                            {
                                proxy = this.GetProxyObject("", "", "", formAuth.txtFichierPac.Text, "", Url);
                                listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres dlgAuth Serveur Proxy avec @ PAC (" + formAuth.txtFichierPac.Text + ")");
                                connexion = ProxyIsValid(proxy, Environnement);
                            }

                            // Last attempt with the dialog's server, port and credentials; the log
                            // line records the saved address read earlier, not the dialog's
                            // server.
                            if (!String.IsNullOrEmpty(connexion))
                            {
                                proxy = this.GetProxyObject(formAuth.txtUserProxy.Text, formAuth.txtPwdProxy.Text, formAuth.txtDomainProxy.Text, formAuth.txtServeur.Text, formAuth.txtPort.Text, Url);
                                connexion = ProxyIsValid(proxy, Environnement);
                                listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Paramètres dlgAuth Serveur Proxy avec auth (" + sAdressProxy + ")");
                            }

                            if (!String.IsNullOrEmpty(connexion))
                            {
                                listErrors.Add(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " : Echec du dernier test (" + connexion + ") Proxy = SystemProxy");

                                MessageBox.Show("Erreur lors de la configuration de vos paramètres de connexion !" +
                                    Environment.NewLine + "Vérifiez vos paramètres ou contacter le support Zenrevio au 01 23 45 67 89.",
                                   "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // Every attempt failed: after the error box the system proxy is
                                // returned, while the dialog values stay saved.
                                proxy = WebRequest.GetSystemWebProxy();
                            }
                        }
                        else
                        {
                            // A cancel returns the system proxy and leaves the store as it was.
                            proxy = WebRequest.GetSystemWebProxy();
                        }
                    }
                }
            }

            //SaveToFile
            if (SaveLog && listErrors.Count() > 0)
            {
                // Logging works as in the other methods: only with SaveLog and at least one entry,
                // and the timestamped name can replace a file from the same second.
                string FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZenrevioOffice" + "\\Logs";
                if (!Directory.Exists(FilePath))
                {
                    Directory.CreateDirectory(FilePath);
                }

                File.WriteAllLines(FilePath + "\\" + "GetProxy_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".log", listErrors.ToArray());
            }

        }
    }
}
