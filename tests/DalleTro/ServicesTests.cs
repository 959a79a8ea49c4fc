/*
 * Tests the DalleTro helper's text conversions, address-zone strings, per-section settings, proxy
 * choice and version notices against the test doubles. Each test builds its inputs first: stored
 * settings, a listening socket, or a version file in the service folder. It then calls the helper
 * and checks the returned values or what was written back to the settings. Dialogs the helper
 * opens are answered by handlers registered through Dialogues before the call that shows them.
 * Settings written in one using block are read again through a fresh Parametres instance, so the
 * checks go through the stored values.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using Xunit;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Dll = global::DalleTro.DalleTro;

namespace Tests.DalleTro
{
    /// <summary>Labels and zone strings, settings, proxy, version notice.</summary>
    public class ServicesTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the doubles are prepared again before
        /// each one.
        /// </summary>
        public ServicesTests() { Doublures.Prepare(); }

        [Fact]
        public void Les_libelles_et_regles_de_nommage_sont_traduits()
        {
            using (var dll = new Dll())
            {
                Assert.Equal("Lettre recommandée avec AR", dll.TraduireAffranchissement("lre_ar"));
                Assert.Equal("Zenrevio Facture", dll.TraduireAffranchissement("FactureDemat"));
                // An unknown code comes back unchanged rather than empty.
                Assert.Equal("INCONNU", dll.TraduireAffranchissement("INCONNU"));
                Assert.Equal("BELGIQUE", dll.NomPays("BE"));
                // The country lookup ignores the surrounding spaces and the letter case of the
                // name.
                Assert.Equal("BE", dll.CodePays(" Belgique "));
                // The spaces and the capital letter are ignored, and five years gives 5 × 12 = 60
                // months.
                Assert.Equal(60, dll.ArchivageEnMois(" 5 Ans ", 0));
                // The test expects the fallback 7, not 24, so this text is not turned into months.
                Assert.Equal(7, dll.ArchivageEnMois("2 ans", 7));
                Assert.Contains("@BODY", dll.GetMailTemplate());
            }
            // The expected value matches the four characters starting at zero-based position 2 of
            // ABC12345: C, 1, 2, 3.
            Assert.Equal("C123", Dll.GetRechercheNomFichier("Nom(2;4;;)", "ABC12345.pdf"));
            // With -1 for both numbers, the expected 1234 is the text between the underscore and
            // the dot.
            Assert.Equal("1234", Dll.GetRechercheNomFichier("Nom(-1;-1;_;.)", "AB_1234.pdf"));
        }

        [Fact]
        public void Une_zone_adresse_vide_prend_les_dimensions_par_defaut_et_se_relit()
        {
            using (var dll = new Dll())
            {
                // Four empty dimensions are replaced by the defaults 100:40:50:100.
                Assert.Equal("Zone adresse(100:40:50:100)", dll.EncodeZone("Zone adresse", "", "", "", ""));
                // Only empty input that is all empty gets the defaults; here the given 1 and 2 are
                // kept and the last two stay blank.
                Assert.Equal("Zone e-mail(1:2::)", dll.EncodeZone("Zone e-mail", "1", "2", "", ""));
                // Decoding accepts a space between the name and the parenthesis and returns the
                // four parts as strings.
                Assert.Equal(new[] { "10", "20", "30", "40" }, dll.DecodeZone("Zone adresse (10:20:30:40)"));
            }
        }

        [Fact]
        public void Les_parametres_sont_ranges_par_section_et_les_secrets_chiffres()
        {
            using (var excel = new Parametres("Excel"))
            using (var courrier = new Parametres(@"Excel\Courrier"))
            {
                // The third argument stores the value encrypted in the Excel section.
                excel.SetParametre(ParamName.PwdProxy, "s3cret", true);
                courrier.SetParametre(ParamName.EnvoiAutomatique, "true");

                Assert.Equal("s3cret", excel.GetParametre(ParamName.PwdProxy, "", true));
                // Read without the decrypt flag, the stored text differs from the plain secret.
                Assert.NotEqual("s3cret", excel.GetParametre(ParamName.PwdProxy));
                Assert.True(courrier.GetBooleanParametre(ParamName.EnvoiAutomatique));
                // The true value was stored only under Excel\Courrier, so the parent Excel section
                // does not see it.
                Assert.False(excel.GetBooleanParametre(ParamName.EnvoiAutomatique));
                // A setting that was never stored returns the given default.
                Assert.Equal("defaut", excel.GetParametre(ParamName.User, "defaut"));

                var export = Path.Combine(TestEnv.NewFolder("export"), "p.xml");
                courrier.ExtractToFile(export);
                // The value is changed after the export so that the reload has to bring back true.
                courrier.SetParametre(ParamName.EnvoiAutomatique, "false");
                courrier.ExtractAllParamFromFile(Path.Combine(export, "Courrier"));
                Assert.True(courrier.GetBooleanParametre(ParamName.EnvoiAutomatique));
            }
        }

        [Fact]
        public void Le_proxy_enregistre_est_repris_tant_qu_il_accepte_la_connexion()
        {
            // Port 0 lets the system choose a free port, so the stored proxy points at a socket
            // that really accepts connections.
            var passerelle = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            passerelle.Start();
            string port = ((IPEndPoint)passerelle.LocalEndpoint).Port.ToString();
            using (var p = new Parametres("Excel"))
            {
                p.SetParametre(ParamName.AdressProxy, "127.0.0.1");
                p.SetParametre(ParamName.PortProxy, port);
                p.SetParametre(ParamName.UserProxy, "jean", true);
            }
            using (var dll = new Dll())
            {
                var proxy = dll.GetProxy("https://recette.service.example/ToolsService.asmx", "RECETTE") as WebProxy;
                Assert.NotNull(proxy);
                Assert.Equal(new Uri("http://127.0.0.1:" + port), proxy.Address);
                Assert.Equal("jean", ((NetworkCredential)proxy.Credentials).UserName);

                // Closed, the proxy is refused: the user is asked, with the stored values.
                passerelle.Stop();
                string serveur = null;
                IWebProxy refuse;
                // The handler records the server field the proxy dialog shows and closes the
                // dialog, so GetProxy returns without user input.
                using (new Dialogues().Fenetre<global::DalleTro.dlgAuthentificationProxy>(f => { serveur = f.txtServeur.Text; f.Close(); }))
                    refuse = dll.GetProxy("https://recette.service.example/ToolsService.asmx", "RECETTE");
                Assert.Equal("127.0.0.1", serveur);
                // The stopped listener refuses the connection, so the proxy returned is no longer
                // the stored address.
                Assert.NotEqual(new Uri("http://127.0.0.1:" + port), (refuse as WebProxy)?.Address);

                // The system proxy passes the test, so the stored settings are cleared.
                Assert.NotNull(dll.GetProxyv2_3_2("https://recette.service.example/ToolsService.asmx", "RECETTE"));
            }
            // A new Parametres instance reads the stored value again, after GetProxyv2_3_2 has
            // run.
            using (var p = new Parametres("Excel"))
            {
                Assert.Equal("", p.GetParametre(ParamName.AdressProxy));
            }
        }

        [Fact]
        public void La_version_enregistree_par_le_service_est_annoncee_et_la_mise_a_jour_programmee()
        {
            var dossier = Path.Combine(Doublures.Service, "versions", "Office");
            Directory.CreateDirectory(dossier);
            string installeur = Doublures.Installeur(out string marque);
            // The file name carries the published version, which GetVersionning compares with the
            // version it is given.
            using (var f = File.Create(Path.Combine(dossier, "2.0.0.0.xml")))
            {
                new XmlSerializer(typeof(Versions)).Serialize(f, new Versions { Message = "Version 2 disponible", NiveauAlerte = 3, LienTelechargement = installeur });
            }
            using (var dll = new Dll())
            {
                Assert.Null(dll.GetVersionning("2.0.0.0", "RECETTE", false));
                var v = dll.GetVersionning("1.5.0.0", "RECETTE", false);
                Assert.Equal("Version 2 disponible", v.Message);

                // The notice is stored in the Versions section, with both flags off, before the
                // popup reads it.
                using (var p = new Parametres("Versions"))
                {
                    p.SetParametre(ParamName.VersionMessage, v.Message);
                    p.SetParametre(ParamName.VersionNiveau, v.NiveauAlerte.ToString());
                    p.SetParametre(ParamName.VersionNew, v.LienTelechargement);
                    p.SetParametre(ParamName.VersionAfficherDansExcel, "false");
                    p.SetParametre(ParamName.VersionMajProgrammee, "false");
                }
                string message = null;
                // The handler reads the message shown and presses the update button.
                using (var d = new Dialogues().Fenetre<global::DalleTro.dlgVersion>(f => { message = f.lblMessage.Text; Dialogues.Bouton(f, "Mettre à jour"); }))
                    dll.AffichePopupVersion("Excel");

                Assert.Equal("Version 2 disponible", message);
                using (var p = new Parametres("Versions"))
                {
                    Assert.True(p.GetBooleanParametre(ParamName.VersionMajProgrammee));
                    Assert.True(p.GetBooleanParametre(ParamName.VersionAfficherDansExcel));
                }

                // Accepting the update runs the installer, then forgets the pending version.
                using (new Dialogues().Boite("Version 2 disponible", "Yes"))
                    dll.TelechargeVersion("Excel");
                // The marker file appears only if the installer named in the version file was run.
                Assert.True(File.Exists(marque));
                using (var p = new Parametres("Versions"))
                {
                    Assert.Equal("", p.GetParametre(ParamName.VersionNew));
                }
            }
        }
    }
}
