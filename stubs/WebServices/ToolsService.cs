// Local stand-in for the maker's web service ToolsService (stubs/WebServices, named in the README).
// No network: each letter, deposit, mail, SMS, circuit or signature scenario is checked, then
// recorded with its files in the local service folder (see Registre.cs) under a new id; the
// tracking call reads that record back. Versions come from <folder>/versions/<plug-in>/<n°>.xml.
// ListeEnvois lists an account's records; ValideEtapeCircuit records a validator's decision on a
// launched circuit: etape.txt in the record holds the Ordre of the last step validated (-1: refused).
// Rights (GetAuthorisation) belong to sign-in and are always refused, like the licence service.
// ValideAcces refuses a proxy set on the service that accepts no connection.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ZALLELOR.WebServicesWrapper.ToolsService
{
    public class ToolsService : IDisposable
    {
        /// <summary>
        /// These settings are only stored and no request is sent. Only Proxy is read, by
        /// ValideAcces. On a web-service client proxy with these members, they apply to every call.
        /// </summary>
        public IWebProxy Proxy { get; set; }
        public ICredentials Credentials { get; set; }
        public bool PreAuthenticate { get; set; }
        public bool UnsafeAuthenticatedConnectionSharing { get; set; }
        public string UserAgent { get; set; }

        public static ToolsService Create()
        {
            return new ToolsService();
        }

        /// <summary>
        /// Reachability check: "Valider" once the service folder can be used and the proxy set on
        /// the service, if any, accepts a connection. The service has no address of its own here:
        /// a distant address stands for it, so that the proxy is asked as it would be.
        /// </summary>
        public RetourEnvoiCourrier ValideAcces()
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            try
            {
                Registre.Dossier();
                Uri Service = new Uri("http://service.example/ToolsService.asmx");
                Uri Passerelle = Proxy == null || Proxy.IsBypassed(Service) ? null : Proxy.GetProxy(Service);
                if (Passerelle != null && Passerelle != Service && !Accepte(Passerelle))
                {
                    Retour.Message = "Erreur : Le proxy " + Passerelle + " n'accepte pas de connexion";
                    return Retour;
                }
                Retour.Message = "Valider";
            }
            catch (Exception ex)
            {
                Retour.Message = "Erreur : Le dossier du service est inaccessible (" + ex.Message + ")";
            }
            return Retour;
        }

        private static bool Accepte(Uri Passerelle)
        {
            using (var Connexion = new System.Net.Sockets.TcpClient())
            {
                try { return Connexion.ConnectAsync(Passerelle.Host, Passerelle.Port).Wait(5000); }
                catch (AggregateException) { return false; }
            }
        }

        /// <summary>Rights of an account: refused, so no right is granted.</summary>
        public string GetAuthorisation(Authentification co)
        {
            return "Erreur : Accès refusé, aucun droit n'est accordé sur ce poste.";
        }

        /// <summary>The newest recorded version above VersionActuelle for this plug-in, or null.</summary>
        public Versions GetVersion(string VersionActuelle, string PlugIn)
        {
            Version actuelle;
            string dossier = Path.Combine(Registre.Dossier(), "versions", Path.GetFileName(PlugIn ?? ""));
            if (!Version.TryParse(VersionActuelle, out actuelle) || !Directory.Exists(dossier))
                return null;
            actuelle = Complete(actuelle);
            string fichier = null;
            foreach (string f in Directory.GetFiles(dossier, "*.xml"))
            {
                Version v;
                if (Version.TryParse(Path.GetFileNameWithoutExtension(f), out v) && Complete(v) > actuelle)
                {
                    actuelle = Complete(v);
                    fichier = f;
                }
            }
            if (fichier == null)
                return null;
            Versions NewVersion;
            using (FileStream s = File.OpenRead(fichier))
            {
                NewVersion = (Versions)new XmlSerializer(typeof(Versions)).Deserialize(s);
            }
            if (NewVersion.DateApplication == null)
                NewVersion.DateApplication = File.GetLastWriteTime(fichier);
            return NewVersion;
        }

        public RetourEnvoiCourrier EnvoiCourrierSansRetourFichierV3(Authentification co, ParametresEnvoi Parametres, EsycomFile[] Annexes)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            int pages = 0;
            Retour.Message = ControleEnvoi(co, Parametres) ?? ComptePages(Parametres.AttachedFiles, Annexes, ref pages);
            if (Retour.Message != null)
                return Retour;

            bool digiposte = IsDigiposte(Parametres);
            string message = (digiposte ? "Dépôt Digiposte pris en compte" : "Courrier pris en compte") + " (" + pages + " page(s))";
            Envoi envoi = new Envoi("EnvoiCourrierSansRetourFichierV3")
                .Parametre("Login", co.Login).Parametre("UserName", co.UserName)
                .Parametre("Parametres", Parametres).Parametre("Annexes", Annexes);
            Enregistre(envoi, message, Parametres.AttachedFiles, Annexes);

            Retour.Affranchissement = digiposte ? "DIGIPOSTE" : (Parametres.ClassePapier == MlvPostageClass.courrier_prioritaire ? "STANDARD" : Parametres.ClassePapier.ToString());
            return Reponse(Retour, envoi, message, pages);
        }

        public RetourEnvoiCourrier EnvoiFichierParMail(string Email, string Sujet, string Corps, EsycomFile Fichier, string NomExpediteur)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            if (!IsEmail(Email))
                Retour.Message = "Erreur : L'adresse e-mail du destinataire est absente ou invalide.";
            else if (Fichier == null || Fichier.FileData == null || Fichier.FileData.Length == 0)
                Retour.Message = "Erreur : Aucun fichier n'est joint à votre envoi.";
            if (Retour.Message != null)
                return Retour;

            int pages = 0;
            try
            {
                pages = Registre.NbPages(Fichier.FileData);
            }
            catch (Exception)
            {
                // A mail may carry any file; only a PDF has pages.
            }
            string message = "E-mail pris en compte pour " + Email;
            Envoi envoi = new Envoi("EnvoiFichierParMail")
                .Parametre("Email", Email).Parametre("Sujet", Sujet).Parametre("Corps", Corps)
                .Parametre("NomExpediteur", NomExpediteur).Parametre("Fichier", Fichier);
            Enregistre(envoi, message, new[] { Fichier }, null);
            return Reponse(Retour, envoi, message, pages);
        }

        public RetourEnvoiCourrier LanceCircuit(Authentification co, ScenarioContralia[] Circuit, ParametresEnvoi Parametres, string CheminFichier, string NomEnvoi)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            int pages = 0;
            Retour.Message = ControleEnvoi(co, Parametres) ?? ControleEtapes(Circuit, "validateur") ?? ComptePages(Parametres.AttachedFiles, null, ref pages);
            if (Retour.Message != null)
                return Retour;

            string message = "Circuit de validation « " + Circuit[0].Designation + " » lancé (" + Circuit.Length + " étape(s), " + pages + " page(s))";
            Envoi envoi = new Envoi("LanceCircuit")
                .Parametre("Login", co.Login).Parametre("UserName", co.UserName)
                .Parametre("Circuit", Circuit).Parametre("Parametres", Parametres)
                .Parametre("CheminFichier", CheminFichier).Parametre("NomEnvoi", NomEnvoi);
            Enregistre(envoi, message, Parametres.AttachedFiles, null);
            return Reponse(Retour, envoi, message, pages);
        }

        public RetourEnvoiCourrier EnvoiZenrevioSMS(Authentification co, ParametresSMS Parametres)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            Retour.Message = ControleCompte(co);
            if (Retour.Message == null && (Parametres == null || !IsMobile(Parametres.MobileDestinataire)))
                Retour.Message = "Erreur : Le numéro de mobile du destinataire est absent ou invalide.";
            if (Retour.Message == null && string.IsNullOrWhiteSpace(Parametres.Message))
                Retour.Message = "Erreur : Le message du SMS est vide.";
            if (Retour.Message != null)
                return Retour;

            string message = "SMS pris en compte pour " + Parametres.MobileDestinataire;
            Envoi envoi = new Envoi("EnvoiZenrevioSMS")
                .Parametre("Login", co.Login).Parametre("UserName", co.UserName)
                .Parametre("Parametres", Parametres);
            envoi.Enregistre(message);
            Retour.MediaId = envoi.Id;
            Retour.RequestID = envoi.Id;
            Retour.Message = message;
            return Retour;
        }

        /// <summary>Status of a recorded send, read back by its id (MediaId or RequestID).</summary>
        public StatutMedia GetStatutCourrierZenrevio(string Reference, Authentification co)
        {
            StatutMedia Statut = new StatutMedia();
            Statut.LastResult = ControleCompte(co);
            if (Statut.LastResult != null)
                return Statut;
            string dossier = Registre.Cherche(Reference);
            if (dossier == null)
                Statut.LastResult = "Erreur : Aucun envoi ne porte la référence « " + Reference + " ».";
            else
                Statut.LastResult = File.ReadAllText(Path.Combine(dossier, "statut.txt"));
            return Statut;
        }

        /// <summary>
        /// Starts a signature scenario. For a face-to-face scenario the answer is
        /// "TransactionId;NumPhase", NumPhase being the Ordre of the step signed in person.
        /// </summary>
        public RetourEnvoiCourrier LanceScenarioV2(Authentification co, ScenarioContralia[] Scenario, EsycomFile Fichier, Signature[] Signatures, string NomEnvoi, string ModeleMail, EsycomFile[] Annexes)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            int pages = 0;
            Retour.Message = ControleCompte(co) ?? ControleEtapes(Scenario, "signataire") ?? ComptePages(new[] { Fichier }, Annexes, ref pages);
            if (Retour.Message == null && Fichier != null)
            {
                // Zones are checked against the signed document alone, not its annexes.
                int pagesDocument = Registre.NbPages(Fichier.FileData);
                foreach (Signature s in Signatures ?? new Signature[0])
                {
                    int page;
                    if (int.TryParse(s.Page, out page) && page > pagesDocument)
                        Retour.Message = "Erreur : La zone de signature " + s.TypeSignature + " est placée page " + page + ", le document n'a que " + pagesDocument + " page(s).";
                }
            }
            if (Retour.Message != null)
                return Retour;

            ScenarioContralia faceAFace = Scenario.Where(s => s.Designation == "Face à face").OrderBy(s => s.TypeDestinataire == "Expéditeur").ThenBy(s => s.Ordre).FirstOrDefault();
            string message = faceAFace != null
                ? "Signature en face à face en attente (phase " + faceAFace.Ordre + ")"
                : "Cycle de signature lancé (" + Scenario.Length + " étape(s), " + pages + " page(s))";
            Envoi envoi = new Envoi("LanceScenarioV2")
                .Parametre("Login", co.Login).Parametre("UserName", co.UserName)
                .Parametre("Scenario", Scenario).Parametre("Signatures", Signatures)
                .Parametre("NomEnvoi", NomEnvoi).Parametre("ModeleMail", ModeleMail)
                .Parametre("Fichier", Fichier).Parametre("Annexes", Annexes);
            Enregistre(envoi, message, new[] { Fichier }, Annexes);
            Reponse(Retour, envoi, message, pages);
            if (faceAFace != null)
                Retour.Message = envoi.Id + ";" + faceAFace.Ordre;
            return Retour;
        }

        /// <summary>
        /// The records of this account, newest first: every operation, or only Operation's. A
        /// launched circuit names the validator whose step is waiting (empty once decided).
        /// </summary>
        public SuiviEnvoi[] ListeEnvois(Authentification co, string Operation)
        {
            if (ControleCompte(co) != null)
                return new SuiviEnvoi[0];
            return Directory.GetDirectories(Registre.Dossier())
                .Where(o => string.IsNullOrEmpty(Operation) || Path.GetFileName(o) == Operation)
                .SelectMany(Directory.GetDirectories)
                .Where(d => File.Exists(Path.Combine(d, "request.xml")))
                .Select(d => new { Dossier = d, Requete = XElement.Load(Path.Combine(d, "request.xml")) })
                .Where(r => Valeur(r.Requete, "Login") == co.Login)
                .OrderByDescending(r => Path.GetFileName(r.Dossier))
                .Select(r => Suivi(r.Dossier, r.Requete))
                .ToArray();
        }

        /// <summary>
        /// The decision of Validateur (an e-mail address) on the step of circuit Id that waits for
        /// him: the step is validated or refused, the next step waits. Answers the new status.
        /// </summary>
        public string ValideEtapeCircuit(Authentification co, string Id, string Validateur, bool Valider)
        {
            string erreur = ControleCompte(co);
            if (erreur != null)
                return erreur;
            string dossier = Registre.Cherche(Id);
            XElement requete = dossier != null && Path.GetFileName(Path.GetDirectoryName(dossier)) == "LanceCircuit"
                ? XElement.Load(Path.Combine(dossier, "request.xml")) : null;
            if (requete == null || Valeur(requete, "Login") != co.Login)
                return "Erreur : Aucun circuit ne porte la référence « " + Id + " ».";
            ScenarioContralia etape = EtapeEnAttente(dossier, requete);
            if (etape == null || etape.Destinataire == null || !string.Equals((etape.Destinataire.DestEmail ?? "").Trim(), (Validateur ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                return "Erreur : Aucune étape de ce circuit n'attend la validation de " + Validateur + ".";

            File.WriteAllText(Path.Combine(dossier, "etape.txt"), (Valider ? etape.Ordre : -1).ToString());
            ScenarioContralia suivante = EtapeEnAttente(dossier, requete);
            string statut = "Étape " + etape.Ordre + (Valider ? " validée" : " refusée") + " par " + Validateur
                + (suivante != null ? ", en attente de " + suivante.Destinataire.DestEmail + " (étape " + suivante.Ordre + ")"
                                    : (Valider ? ", circuit validé" : ", circuit refusé"))
                + " le " + DateTime.Now.ToString("dd/MM/yyyy à HH:mm");
            File.WriteAllText(Path.Combine(dossier, "statut.txt"), statut);
            return statut;
        }

        public void Dispose()
        {
        }

        #region Contrôles et enregistrement
        private static string ControleCompte(Authentification co)
        {
            if (co == null || string.IsNullOrWhiteSpace(co.Login))
                return "Erreur : Identifiants du compte Zenrevio absents, veuillez vous authentifier.";
            return null;
        }

        private static bool IsDigiposte(ParametresEnvoi Parametres)
        {
            return Parametres.TypeCourrier == ComMediaType.Digiposte || Parametres.TypeCourrier == ComMediaType.digiposte;
        }

        /// <summary>Account and recipient of a letter or a Digiposte deposit.</summary>
        private static string ControleEnvoi(Authentification co, ParametresEnvoi Parametres)
        {
            string erreur = ControleCompte(co);
            if (erreur != null)
                return erreur;
            if (Parametres == null || Parametres.Destinataire == null)
                return "Erreur : Aucun destinataire n'est indiqué.";
            DestinataireCourrier d = Parametres.Destinataire;
            if (IsDigiposte(Parametres))
            {
                if (string.IsNullOrWhiteSpace(d.ExternalID))
                    return "Erreur : La clé unique du destinataire est obligatoire pour Digiposte.";
                return null;
            }
            string pays = (d.DestPays ?? "").Trim().ToUpper();
            bool etranger = pays != "" && pays != "FR" && pays != "FRANCE";
            if (string.IsNullOrWhiteSpace(d.DestAdrsLine1) || string.IsNullOrWhiteSpace(d.DestCity) || (string.IsNullOrWhiteSpace(d.DestCP) && !etranger))
                return "Erreur : Les informations d'adresse du destinataire sont incomplètes (nom, code postal et ville).";
            return null;
        }

        /// <summary>Steps of a circuit or scenario: each step that sends a mail needs an address.</summary>
        private static string ControleEtapes(ScenarioContralia[] Etapes, string Role)
        {
            if (Etapes == null || Etapes.Length == 0 || Etapes.Any(e => e == null))
                return "Erreur : Le circuit ne contient aucune étape.";
            foreach (ScenarioContralia e in Etapes)
            {
                if (!string.IsNullOrEmpty(e.MailSujet) && (e.Destinataire == null || !IsEmail(e.Destinataire.DestEmail)))
                    return "Erreur : L'adresse e-mail du " + Role + " de l'étape " + e.Ordre + " est absente ou invalide.";
            }
            return null;
        }

        /// <summary>Every file must be a readable PDF; Pages gets their total.</summary>
        private static string ComptePages(EsycomFile[] Fichiers, EsycomFile[] Annexes, ref int Pages)
        {
            if (Fichiers == null || Fichiers.Length == 0 || Fichiers.Any(f => f == null || f.FileData == null || f.FileData.Length == 0))
                return "Erreur : Aucun fichier n'est joint à votre envoi.";
            foreach (EsycomFile f in Fichiers.Concat((Annexes ?? new EsycomFile[0]).Where(a => a != null)))
            {
                try
                {
                    Pages += Registre.NbPages(f.FileData);
                }
                catch (Exception)
                {
                    return "Erreur : Le fichier « " + f.FileName + " » n'est pas un PDF lisible.";
                }
            }
            return null;
        }

        private static bool IsEmail(string Email)
        {
            Email = (Email ?? "").Trim();
            int a = Email.IndexOf('@');
            return a > 0 && Email.IndexOf('.', a) > a + 1 && !Email.EndsWith(".") && !Email.Contains(" ");
        }

        private static bool IsMobile(string Mobile)
        {
            string chiffres = new string((Mobile ?? "").Where(char.IsDigit).ToArray());
            return chiffres.Length >= 9 && (Mobile ?? "").All(c => char.IsDigit(c) || c == '+' || c == ' ' || c == '.' || c == '-');
        }

        private static void Enregistre(Envoi envoi, string Statut, EsycomFile[] Fichiers, EsycomFile[] Annexes)
        {
            foreach (EsycomFile f in Fichiers.Concat(Annexes ?? new EsycomFile[0]))
            {
                if (f != null)
                    envoi.Fichier(f.FileName, f.FileData);
            }
            envoi.Enregistre(Statut);
        }

        /// <summary>The answer of a recorded send: "id : message", its id and page count.</summary>
        private static RetourEnvoiCourrier Reponse(RetourEnvoiCourrier Retour, Envoi envoi, string Message, int Pages)
        {
            Retour.MediaId = envoi.Id;
            Retour.RequestID = envoi.Id;
            Retour.NbPage = Pages;
            Retour.Message = envoi.Id + " : " + Message;
            Retour.InformationComplementaire = "Envoi enregistré dans " + envoi.Dossier;
            return Retour;
        }

        /// <summary>A record as the tracking lists show it.</summary>
        private static SuiviEnvoi Suivi(string Dossier, XElement Requete)
        {
            XElement dest = (Requete.Element("Parametres") ?? Requete).Descendants("Destinataire").FirstOrDefault();
            ScenarioContralia attente = EtapeEnAttente(Dossier, Requete);
            return new SuiviEnvoi
            {
                Id = Path.GetFileName(Dossier),
                Date = DateTime.Parse((string)Requete.Attribute("Date")),
                UserName = Valeur(Requete, "UserName"),
                NomEnvoi = Valeur(Requete, "NomEnvoi") != "" ? Valeur(Requete, "NomEnvoi") : Valeur(Requete, "CodeVentilation"),
                Destinataire = dest == null ? Valeur(Requete, "MobileDestinataire")
                    : string.Join(" ", new[] { Valeur(dest, "DestAdrsLine1") != "" ? Valeur(dest, "DestAdrsLine1") : Valeur(dest, "DestNom"), Valeur(dest, "DestCP"), Valeur(dest, "DestCity") }.Where(v => v != "")),
                RefInterne = Valeur(Requete, "RefInterne"),
                Fichier = Valeur(Requete, "FileName"),
                Statut = File.ReadAllText(Path.Combine(Dossier, "statut.txt")),
                ValidateurEnAttente = attente != null && attente.Destinataire != null ? attente.Destinataire.DestEmail : ""
            };
        }

        private static string Valeur(XElement Element, string Nom)
        {
            return Element.Descendants(Nom).Select(e => e.Value).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// The step of a launched circuit waiting for its validator: the first step after the last
        /// one validated that is not for information only; null for other records, once the
        /// circuit is refused or every step is validated.
        /// </summary>
        private static ScenarioContralia EtapeEnAttente(string Dossier, XElement Requete)
        {
            XElement circuit = Requete.Element("Circuit") != null ? Requete.Element("Circuit").Elements().FirstOrDefault() : null;
            string fichier = Path.Combine(Dossier, "etape.txt");
            int validee = File.Exists(fichier) ? int.Parse(File.ReadAllText(fichier)) : 0;
            if (circuit == null || validee < 0)
                return null;
            ScenarioContralia[] etapes;
            using (XmlReader reader = circuit.CreateReader())
            {
                etapes = (ScenarioContralia[])new XmlSerializer(typeof(ScenarioContralia[])).Deserialize(reader);
            }
            return etapes.Where(e => e != null && e.Ordre > validee && !string.Equals(e.TypeSignature, "Pour information", StringComparison.OrdinalIgnoreCase))
                         .OrderBy(e => e.Ordre).FirstOrDefault();
        }

        private static Version Complete(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }
        #endregion
    }
}
