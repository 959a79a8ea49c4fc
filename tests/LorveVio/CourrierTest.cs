using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Office.Tools.Ribbon;
using OfficeHost;
using ZALLELOR.MOFDll;

namespace Tests.LorveVio
{
    /// <summary>
    /// Ce que les tests des onglets Courrier et Digiposte du complément Word partagent : des
    /// paramètres comme les laisse une authentification réussie, un lot de lettres écrit en PDF,
    /// le complément démarré dans le lanceur, et les fenêtres modales auxquelles le test répond.
    /// </summary>
    internal sealed class CourrierTest : IDisposable
    {
        public readonly string Dossier, AEnvoyer, Envoyes, Service;
        public readonly Parametres Global, Courrier, Digiposte;
        public Host Host;
        public global::LorveVio.BelveVikRubban Ruban;

        /// <summary>
        /// Paramètres neufs (le fichier des paramètres est effacé) : l'expéditeur, le compte, les
        /// dossiers d'envoi et la référence interne « Réf : » des deux onglets, sans restriction de droits.
        /// </summary>
        public CourrierTest(string nom)
        {
            TestEnv.Init();
            File.Delete(Path.Combine(Parametres.GetParametrePath(), "Parametres.dll"));
            Global = new Parametres("Word");
            Courrier = new Parametres(@"Word\Courrier");
            Digiposte = new Parametres(@"Word\Digiposte");
            Dossier = TestEnv.NewFolder(nom);
            AEnvoyer = Directory.CreateDirectory(Path.Combine(Dossier, "AEnvoyer")).FullName;
            Envoyes = Directory.CreateDirectory(Path.Combine(Dossier, "Envoyes")).FullName;
            Service = Directory.CreateDirectory(Path.Combine(Dossier, "Service")).FullName;
            Environment.SetEnvironmentVariable("ZENREVIO_SERVICE_DIR", Service);

            Global.SetParametre(ParamName.ServiceZenrevio, "true");
            Global.SetParametre(ParamName.User, "client@societe.example");
            Global.SetParametre(ParamName.Pwd, "secret", true);
            Global.SetParametre(ParamName.UserName, "Client");
            Global.SetParametre(ParamName.ExpSociete, "Société Exemple");
            Global.SetParametre(ParamName.ExpNom, "Durand");
            Global.SetParametre(ParamName.ExpPrenom, "Paul");
            Global.SetParametre(ParamName.ExpAdr1, "1 rue de la Gare");
            Global.SetParametre(ParamName.ExpCP, "44000");
            Global.SetParametre(ParamName.ExpVille, "NANTES");
            Global.SetParametre(ParamName.ExpMail, "paul.durand@societe.example");
            Global.SetParametre(ParamName.ExpMobile, "0601020304");
            foreach (var onglet in new[] { Courrier, Digiposte })
            {
                onglet.SetParametre(ParamName.DossierAEnvoyer, AEnvoyer);
                onglet.SetParametre(ParamName.DossierEnvoyer, Envoyes);
                onglet.SetParametre(ParamName.TypeEnveloppe, "Petit format (DL) - Double fenêtre");
                onglet.SetParametre(ParamName.CodeRefInterne, "Réf :");
                onglet.SetParametre(ParamName.NomEnvoi, "Relances");
            }
            Courrier.SetParametre(ParamName.TypeCourrier, "Economique (J+4)");
        }

        /// <summary>Le complément démarré sur le document, connecté comme après une authentification.</summary>
        public CourrierTest Demarre(string document)
        {
            Host = Host.Start(typeof(global::LorveVio.ThisAddIn).Assembly.Location, document);
            Ruban = (global::LorveVio.BelveVikRubban)Host.Ribbons.Single();
            Ruban.co.Login = "client@societe.example";
            Ruban.co.Password = "secret";
            Ruban.co.UserName = "Client";
            return this;
        }

        public T Controle<T>(string nom) where T : RibbonControl
            => Ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

        public void Clic(string bouton) => Host.Click(Controle<RibbonControl>(bouton));

        public void Dispose() => Host?.Shutdown();

        /// <summary>
        /// Un lot en PDF, une page A4 par lettre : le bloc adresse dans la fenêtre (110 mm du bord
        /// gauche, 50 mm du haut), une ligne par élément de l'adresse, puis les autres lignes plus bas.
        /// </summary>
        public string Lot(string nom, params string[][] lettres)
        {
            string chemin = Path.Combine(Dossier, nom);
            using (var fs = new FileStream(chemin, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                var police = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                foreach (var lettre in lettres)
                {
                    var cb = writer.DirectContent;
                    cb.BeginText();
                    cb.SetFontAndSize(police, 10);
                    for (int i = 0; i < lettre.Length; i++)
                    {
                        bool adresse = !lettre[i].StartsWith(">");
                        float x = Utilities.MillimetersToPoints(adresse ? 110 : 20);
                        float y = Utilities.MillimetersToPoints(adresse ? 50 + 5 * i : 120 + 5 * i);
                        cb.ShowTextAligned(Element.ALIGN_LEFT, lettre[i].TrimStart('>'), x, PageSize.A4.Height - y, 0);
                    }
                    cb.EndText();
                    doc.NewPage();
                }
                doc.Close();
            }
            return chemin;
        }

        /// <summary>Un PDF d'une page qui porte un texte (un fond de page, une annexe, une page au verso).</summary>
        public string Page(string nom, string texte) => Lot(nom, new[] { ">" + texte });

        /// <summary>Le texte de chaque page d'un PDF.</summary>
        public static string[] Textes(string pdf)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                return doc.GetPages().Select(p => p.Text).ToArray();
            }
        }

        /// <summary>Le nombre d'images de chaque page d'un PDF (un fond de page en est une).</summary>
        public static int[] Images(string pdf)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                return doc.GetPages().Select(p => p.GetImages().Count()).ToArray();
            }
        }

        /// <summary>Les envois que le service a enregistrés pour une opération : le contenu de leur request.xml.</summary>
        public string[] Enregistres(string operation)
        {
            string dossier = Path.Combine(Service, operation);
            return Directory.Exists(dossier)
                ? Directory.GetDirectories(dossier).OrderBy(d => d).Select(d => File.ReadAllText(Path.Combine(d, "request.xml"))).ToArray()
                : new string[0];
        }

        /// <summary>Une propriété du document Word ouvert, ou null.</summary>
        public static string Propriete(CourrierTest t, string nom)
            => ((Microsoft.Office.Core.DocumentProperties)t.Host.Word.ActiveDocument.CustomDocumentProperties).Cast<Microsoft.Office.Core.DocumentProperty>()
                .Where(p => p.Name == nom).Select(p => (string)p.Value).FirstOrDefault();

        /// <summary>Une méthode ou un champ, privé compris, déclaré par le type de l'objet ou l'un de ses parents.</summary>
        public static object Appelle(object objet, string methode, params object[] arguments)
            => Membre(objet, t => t.GetMethod(methode, Tous, null, arguments.Select(a => a.GetType()).ToArray(), null)).Invoke(objet, arguments);

        public static object Champ(object objet, string champ) => Membre(objet, t => t.GetField(champ, Tous)).GetValue(objet);

        private const BindingFlags Tous = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

        private static T Membre<T>(object objet, Func<Type, T> cherche) where T : class
        {
            for (Type t = objet.GetType(); t != null; t = t.BaseType)
                if (cherche(t) is T m) return m;
            return null;
        }
    }

    /// <summary>
    /// Répond, pendant qu'un travail tourne, aux fenêtres modales qu'il ouvre, comme l'utilisateur :
    /// une boîte de message reçoit la réponse que donne Reponse (par défaut Oui ou OK) et son texte
    /// est gardé dans Messages ; une autre fenêtre est passée à Formulaire (par défaut fermée). Les
    /// fenêtres d'attente, qui se ferment seules, sont laissées.
    /// </summary>
    internal sealed class Dialogues : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Formulaires = new List<string>();
        public Func<string, DialogResult> Reponse = texte => DialogResult.Yes;
        public Action<Form> Formulaire = f => f.Close();
        private readonly HashSet<Form> vus = new HashSet<Form>();
        private readonly Timer minuterie = new Timer { Interval = 100 };

        public Dialogues()
        {
            minuterie.Tick += (s, e) => Repond();
            minuterie.Start();
        }

        private void Repond()
        {
            List<Form> ouvertes;
            try { ouvertes = Application.OpenForms.Cast<Form>().ToList(); }
            catch (InvalidOperationException) { return; }
            foreach (Form f in ouvertes.Where(f => f.Visible && !vus.Contains(f) && !(f is dlgWait)))
            {
                vus.Add(f);
                if (f.GetType().Name == "MessageBoxForm")
                {
                    string texte = (string)CourrierTest.Champ(f, "msgbox_text");
                    Messages.Add(texte);
                    var boutons = (MessageBoxButtons)CourrierTest.Champ(f, "msgbox_buttons");
                    DialogResult r = Reponse(texte);
                    if (r == DialogResult.Yes && (boutons == MessageBoxButtons.OK || boutons == MessageBoxButtons.OKCancel)) r = DialogResult.OK;
                    string clic = r == DialogResult.OK ? "OkClick" : r + "Click";
                    f.GetType().GetMethod(clic, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                }
                else
                {
                    Formulaires.Add(f.GetType().Name);
                    Formulaire(f);
                }
            }
        }

        /// <summary>Clique le bouton nommé d'une fenêtre.</summary>
        public static void Clique(Form f, string bouton) => ((Button)f.Controls.Find(bouton, true)[0]).PerformClick();

        /// <summary>Dans un sélecteur de fichiers ouvert, tape le chemin et clique Ouvrir ou Enregistrer.</summary>
        public static void Choisit(FileDialog dialogue, string chemin)
        {
            ((ComboBox)CourrierTest.Champ(dialogue, "fileNameComboBox")).Text = chemin;
            CourrierTest.Appelle(dialogue, "OnClickOpenSaveButton", dialogue, EventArgs.Empty);
        }

        public void Dispose() => minuterie.Dispose();
    }
}
