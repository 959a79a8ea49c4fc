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

namespace Tests.BrideVio.Courrier
{
    /// <summary>
    /// The Excel add-in started in the launcher on a workbook, from the state a successful sign-in
    /// and a first setup of the Courrier tab leave; its ribbon controls by name; the web-service
    /// stand-in's folder.
    /// </summary>
    internal sealed class Classeur : IDisposable
    {
        public readonly Host Host;
        public readonly RibbonBase Ruban;
        public static string Service, AEnvoyer, Envoyes, Navigateur;

        /// <summary>The settings a sign-in (account, services, sender) and a first setup leave.</summary>
        public static Parametres Connecte()
        {
            TestEnv.Init();
            File.Delete(Path.Combine(Parametres.GetParametrePath(), "Parametres.dll"));
            var global = new Parametres("Excel");
            foreach (var p in new Dictionary<string, string>
            {
                [ParamName.User] = "client1", [ParamName.UserName] = "Paul Martin", [ParamName.ServiceZenrevio] = "true",
                [ParamName.ServiceContralia] = "false", [ParamName.Options] = "", [ParamName.IsAdmin] = "false",
                [ParamName.Droits] = "", [ParamName.DossierCircuit] = "", [ParamName.Circuit] = "Aucun",
                [ParamName.ExpSociete] = "ACME", [ParamName.ExpNom] = "Martin", [ParamName.ExpPrenom] = "Paul",
                [ParamName.ExpMail] = "paul.martin@acme.example", [ParamName.ExpAdr1] = "1 rue de la Paix",
                [ParamName.ExpCP] = "75002", [ParamName.ExpVille] = "PARIS",
            })
                global.SetParametre(p.Key, p.Value);
            global.SetParametre(ParamName.Pwd, "secret", true);

            var courrier = new Parametres(@"Excel\Courrier");
            AEnvoyer = TestEnv.NewFolder("a-envoyer");
            Envoyes = TestEnv.NewFolder("envoyes");
            foreach (var p in new Dictionary<string, string>
            {
                [ParamName.DossierAEnvoyer] = AEnvoyer, [ParamName.DossierEnvoyer] = Envoyes, [ParamName.EnregistrerFichierEnvoyer] = "true",
                [ParamName.NotificationMail] = "notif@acme.example", [ParamName.AfficheOption] = "true",
                [ParamName.TypeCourrier] = "Courant (J+3)", [ParamName.TypeEnveloppe] = "Petit format (DL) - Double fenêtre",
                [ParamName.UseFlyLeaf] = "false", [ParamName.ImpCouleur] = "false", [ParamName.ImpRectoVerso] = "false",
                [ParamName.ArchivageStandard] = "Aucun", [ParamName.GestionARElectronique] = "false", [ParamName.ImageSignature] = "",
                [ParamName.RuptureType] = "ADRESSEMOF", [ParamName.NomEnvoi] = "relances",
            })
                courrier.SetParametre(p.Key, p.Value);
            Service = TestEnv.NewFolder("service");
            Environment.SetEnvironmentVariable("ZENREVIO_SERVICE_DIR", Service);
            // The browser and viewer stand-ins (stubs/browser) on PATH, as the README's start command has them.
            Navigateur = Path.Combine(TestEnv.NewFolder("navigateur"), "navigateur.log");
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", Navigateur);
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "browser"));
            if (!Environment.GetEnvironmentVariable("PATH").Split(Path.PathSeparator).Contains(stub))
                Environment.SetEnvironmentVariable("PATH", stub + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            return courrier;
        }

        /// <summary>Starts the add-in on a CSV workbook holding these lines.</summary>
        public Classeur(params string[] lignes)
        {
            string chemin = Path.Combine(TestEnv.NewFolder("classeur"), "courriers.csv");
            File.WriteAllLines(chemin, lignes);
            Host = Host.Start(typeof(global::BrideVio.ThisAddIn).Assembly.Location, chemin);
            Ruban = Host.Ribbons.Single();
        }

        /// <summary>The titles of an "Envoi ..." sheet, as the import writes them on row 2.</summary>
        public const string Titres = "A envoyer;Nb Pages;Réf du courrier;Adresse Ligne 1;Adresse Ligne 2;Adresse Ligne 3;Adresse Ligne 4;Adresse Ligne 5;CP;Ville;Pays;Resultat;Affranchissement;Fichier";

        /// <summary>A ready row of an "Envoi ..." sheet for a letter in the folder of letters to send.</summary>
        public static string Ligne(string reference, string nom, string rue, string cp, string ville, string fichier)
            => "O;1;" + reference + ";" + nom + ";" + rue + ";;;;" + cp + ";" + ville + ";;Zenrevio : votre envoi est prêt à partir.;;" + fichier;

        public global::BrideVio.BelveVikRubban Rubban => (global::BrideVio.BelveVikRubban)Ruban;
        public global::BrideVio.ThisAddIn AddIn => (global::BrideVio.ThisAddIn)Host.AddIn;

        public T Controle<T>(string nom) where T : RibbonControl
            => Ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

        public RibbonGroup Groupe(string nom) => Ruban.Tabs.SelectMany(t => t.Groups).Single(g => g.Name == nom);

        public void Clic(string bouton) => Host.Click(Controle<RibbonControl>(bouton));

        public void Saisit(string liste, string texte) => Host.Enter(Controle<RibbonComboBox>(liste), texte);

        public dynamic Feuille => Host.Excel.ActiveSheet;

        public string Texte(int ligne, int colonne) => Feuille.Cells[ligne, colonne].Text;

        /// <summary>The records the service stand-in kept for one operation.</summary>
        public static string[] Envois(string operation)
        {
            string dossier = Path.Combine(Service, operation);
            return Directory.Exists(dossier) ? Directory.GetDirectories(dossier) : new string[0];
        }

        public static string Requete(string envoi) => File.ReadAllText(Path.Combine(envoi, "request.xml"));

        /// <summary>What the browser or viewer stand-in was asked to open (it runs on its own, so it is awaited).</summary>
        public static string[] Ouverts()
        {
            for (int i = 0; i < 100 && !File.Exists(Navigateur); i++)
                System.Threading.Thread.Sleep(50);
            return File.Exists(Navigateur) ? File.ReadAllLines(Navigateur) : new string[0];
        }

        public void Dispose() => Host.Shutdown();
    }

    /// <summary>
    /// Answers, in their order, the dialogs a job opens (message boxes, file pickers, the program's
    /// forms). An answer is taken off the list before it acts, so that it may open the next dialog.
    /// A message box that is not the one awaited is closed and kept in Inattendus, so that a test
    /// fails instead of hanging.
    /// </summary>
    internal sealed class Dialogues : IDisposable
    {
        private readonly List<(Func<Form, bool> Accepte, Action<Form> Agit)> attendus = new List<(Func<Form, bool>, Action<Form>)>();
        private readonly Timer minuterie = new Timer { Interval = 100 };
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Inattendus = new List<string>();
        private readonly HashSet<Form> traites = new HashSet<Form>();

        public Dialogues()
        {
            minuterie.Tick += (s, e) =>
            {
                // A dialog shown again (the same file picker) is a new one to answer.
                traites.RemoveWhere(f => !f.Visible);
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !traites.Contains(f)).Reverse().ToList())
                {
                    if (attendus.Count > 0 && attendus[0].Accepte(f))
                    {
                        var reponse = attendus[0];
                        attendus.RemoveAt(0);
                        traites.Add(f);
                        // Acts once this tick is over: the timer does not tick again while its
                        // handler runs, and the action may open the next dialog.
                        f.BeginInvoke((Action)(() => reponse.Agit(f)));
                        return;
                    }
                    if (Message(f) != null)
                    {
                        Inattendus.Add(Message(f));
                        traites.Add(f);
                        f.BeginInvoke((Action)(() => f.Controls.OfType<Button>().First().PerformClick()));
                        return;
                    }
                }
            };
            minuterie.Start();
        }

        public int Restants => attendus.Count;

        /// <summary>Text of a message box, null for another window.</summary>
        public static string Message(Form f)
            => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm"
                ? (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f) : null;

        /// <summary>A message box containing this text, answered with this button.</summary>
        public Dialogues Boite(string contient, string bouton = "OK")
        {
            attendus.Add((f => Message(f)?.Contains(contient) == true, f =>
            {
                Messages.Add(Message(f));
                f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == bouton).PerformClick();
            }));
            return this;
        }

        /// <summary>The open or save file picker, given this path, confirmed with this button.</summary>
        public Dialogues Fichier(string chemin, string bouton = "Open")
        {
            attendus.Add((f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", f =>
            {
                Tous(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = chemin;
                Tous(f).OfType<Button>().First(b => b.Text.Replace("&", "") == bouton).PerformClick();
            }));
            return this;
        }

        /// <summary>One of the program's forms, handled by the action.</summary>
        public Dialogues Fenetre<T>(Action<T> action) where T : Form
        {
            attendus.Add((f => f is T, f => action((T)f)));
            return this;
        }

        public static IEnumerable<Control> Tous(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Tous(x))
                    yield return y;
            }
        }

        public static T Champ<T>(object objet, string nom)
            => (T)objet.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objet);

        public static void Clique(Control forme, string bouton)
            => Tous(forme).OfType<Button>().First(b => b.Name == bouton).PerformClick();

        public void Dispose() => minuterie.Dispose();
    }

    /// <summary>Small PDFs written with iTextSharp, and their text read back with PdfPig.</summary>
    internal static class Pdf
    {
        /// <summary>A letter page: the recipient's lines in the address window, then a body line.</summary>
        public static string[] Lettre(params string[] adresse)
            => adresse.Select((l, i) => "110;" + (50 + 5 * i) + ";" + l).Concat(new[] { "20;120;Madame, Monsieur," }).ToArray();

        /// <summary>One A4 page per array of "x;y;text" (millimetres from the top-left corner).</summary>
        public static string Ecrit(string chemin, params string[][] pages)
        {
            using (var fs = new FileStream(chemin, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                var bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                foreach (var page in pages)
                {
                    var cb = writer.DirectContent;
                    cb.BeginText();
                    cb.SetFontAndSize(bf, 10);
                    foreach (var ligne in page)
                    {
                        var p = ligne.Split(new[] { ';' }, 3);
                        cb.ShowTextAligned(Element.ALIGN_LEFT, p[2], Utilities.MillimetersToPoints(float.Parse(p[0])),
                            PageSize.A4.Height - Utilities.MillimetersToPoints(float.Parse(p[1])), 0);
                    }
                    cb.EndText();
                    writer.PageEmpty = false;
                    doc.NewPage();
                }
                doc.Close();
            }
            return chemin;
        }

        public static string[] Textes(string chemin)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(chemin)))
                return doc.GetPages().Select(p => p.Text).ToArray();
        }
    }
}
