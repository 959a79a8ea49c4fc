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

namespace Tests.BrideVio
{
    /// <summary>
    /// The Excel add-in started in the launcher from the signed-in state (what a successful sign-in
    /// saves), its ribbon controls by name, and the web-service stand-in's folder.
    /// </summary>
    internal sealed class Excel002 : IDisposable
    {
        public readonly Host Host;
        public readonly string Service;
        public readonly RibbonBase Ruban;

        public Excel002(string classeur)
        {
            Service = TestEnv.NewFolder("service");
            Environment.SetEnvironmentVariable("ZENREVIO_SERVICE_DIR", Service);
            Host = Host.Start(typeof(global::BrideVio.ThisAddIn).Assembly.Location, classeur);
            Ruban = Host.Ribbons.Single();
        }

        /// <summary>The settings a successful sign-in and a first setup leave, in a new settings store.</summary>
        public static void Connecte(string options = "")
        {
            TestEnv.Init();
            File.Delete(Path.Combine(Parametres.GetParametrePath(), "Parametres.dll"));
            var global = new Parametres("Excel");
            global.SetParametre(ParamName.User, "client1");
            global.SetParametre(ParamName.Pwd, "secret", true);
            global.SetParametre(ParamName.UserName, "Paul Martin");
            global.SetParametre(ParamName.ServiceZenrevio, "true");
            global.SetParametre(ParamName.ServiceContralia, "true");
            global.SetParametre(ParamName.Options, options);
            global.SetParametre(ParamName.ExpSociete, "ACME");
            global.SetParametre(ParamName.ExpNom, "Martin");
            global.SetParametre(ParamName.ExpPrenom, "Paul");
            global.SetParametre(ParamName.ExpMail, "paul.martin@acme.example");
            global.SetParametre(ParamName.ExpMobile, "0600000000");
            global.SetParametre(ParamName.ExpAdr1, "1 rue de la Paix");
            global.SetParametre(ParamName.ExpCP, "75002");
            global.SetParametre(ParamName.ExpVille, "PARIS");
            global.SetParametre(ParamName.Circuit, "Aucun");
            global.SetParametre(ParamName.DossierCircuit, "");
        }

        /// <summary>Folders of one tab's settings: files to send, sent files.</summary>
        public static Parametres Dossiers(string section, out string aEnvoyer, out string envoyes)
        {
            var p = new Parametres(section);
            aEnvoyer = TestEnv.NewFolder("a-envoyer");
            envoyes = TestEnv.NewFolder("envoyes");
            p.SetParametre(ParamName.DossierAEnvoyer, aEnvoyer);
            p.SetParametre(ParamName.DossierEnvoyer, envoyes);
            p.SetParametre(ParamName.EnregistrerFichierEnvoyer, "true");
            p.SetParametre(ParamName.NotificationMail, "notif@acme.example");
            p.SetParametre(ParamName.ImageSignature, "");
            return p;
        }

        public T Controle<T>(string nom) where T : RibbonControl
            => Ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

        public global::BrideVio.BelveVikRubban Rubban => (global::BrideVio.BelveVikRubban)Ruban;

        public dynamic Feuille => Host.Excel.ActiveSheet;

        public string Texte(int ligne, int colonne) => Feuille.Cells[ligne, colonne].Text;

        /// <summary>The records the stand-in kept for one operation (request.xml + files).</summary>
        public string[] Envois(string operation)
        {
            string dossier = Path.Combine(Service, operation);
            return Directory.Exists(dossier) ? Directory.GetDirectories(dossier) : new string[0];
        }

        /// <summary>Calls a private member of the ribbon, as its own handlers do.</summary>
        public object Appelle(string methode, params object[] arguments)
        {
            MethodInfo m = typeof(global::BrideVio.BelveVikRubban).GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return m.Invoke(Rubban, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The browser stand-in (stubs/browser) on PATH, as the README's start command puts it;
        /// the file where it notes what it was asked to open.
        /// </summary>
        public static string Navigateur()
        {
            string navigateur = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "browser"));
            if (!Environment.GetEnvironmentVariable("PATH").Contains(navigateur))
                Environment.SetEnvironmentVariable("PATH", navigateur + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            string journal = Path.Combine(TestEnv.NewFolder("navigateur"), "ouverts.txt");
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", journal);
            return journal;
        }

        /// <summary>What the browser was asked to open (it runs on its own: waits for it).</summary>
        public static string Ouvert(string journal)
        {
            for (int i = 0; i < 100 && !File.Exists(journal); i++)
                System.Threading.Thread.Sleep(100);
            return File.ReadAllLines(journal).Single();
        }

        /// <summary>The add-in closes; the settings store is removed so that no other test sees this one's.</summary>
        public void Dispose()
        {
            Host.Shutdown();
            File.Delete(Path.Combine(Parametres.GetParametrePath(), "Parametres.dll"));
        }
    }

    /// <summary>
    /// Answers, in order, the dialogs a job opens: each answer waits for an open window it can
    /// handle (a message box, the file picker, one of the program's forms) and is used once, before
    /// it acts (an answer may open the next dialog). Message boxes answered are kept with their text.
    /// </summary>
    internal sealed class Reponses : IDisposable
    {
        private readonly Queue<Func<Form, Action>> attendues = new Queue<Func<Form, Action>>();
        private readonly Timer minuterie = new Timer { Interval = 100 };
        public readonly List<string> Messages = new List<string>();
        private HashSet<Form> vues = new HashSet<Form>();
        private readonly Dictionary<Form, int> attente = new Dictionary<Form, int>();
        public readonly List<string> Inattendus = new List<string>();

        public Reponses()
        {
            minuterie.Tick += (s, e) =>
            {
                // A window is answered once it has been open for a whole tick, when its own
                // message loop runs.
                var ouvertes = Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList();
                var pretes = ouvertes.Where(vues.Contains).ToList();
                vues = new HashSet<Form>(ouvertes);
                // A message box that no answer expects is closed after 3 s, so that a broken job
                // fails its test instead of hanging it.
                foreach (Form f in ouvertes.Where(f => Message(f) != ""))
                {
                    attente[f] = attente.TryGetValue(f, out int n) ? n + 1 : 1;
                    if (attente[f] == 30 && (attendues.Count == 0 || attendues.Peek()(f) == null))
                    {
                        Inattendus.Add(Message(f));
                        f.BeginInvoke((Action)(() => f.Controls.OfType<Button>().Last().PerformClick()));
                    }
                }
                if (attendues.Count == 0)
                    return;
                foreach (Form f in pretes)
                {
                    Action reponse = attendues.Peek()(f);
                    if (reponse != null)
                    {
                        // Run after this tick: the answer may open a modal box that the next
                        // answers handle, and the timer does not tick inside its own handler.
                        attendues.Dequeue();
                        f.BeginInvoke(reponse);
                        return;
                    }
                }
            };
            minuterie.Start();
        }

        public Reponses Puis(Func<Form, Action> reponse)
        {
            attendues.Enqueue(reponse);
            return this;
        }

        public int Restantes => attendues.Count;

        /// <summary>The message box's text ("" for another window).</summary>
        public static string Message(Form f)
            => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm"
                ? (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f) : "";

        /// <summary>A message box containing this text, answered with this button (OK, Yes, No...).</summary>
        public Func<Form, Action> Boite(string contient, string bouton = "OK")
            => f =>
            {
                string texte = Message(f);
                if (texte == "" || !texte.Contains(contient))
                    return null;
                return () =>
                {
                    Messages.Add(texte);
                    f.Controls.OfType<Button>().First(b => b.Text == bouton).PerformClick();
                };
            };

        /// <summary>The file picker, given this path.</summary>
        public static Func<Form, Action> Fichier(string chemin)
            => f =>
            {
                if (f.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm")
                    return null;
                return () =>
                {
                    Tous(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = chemin;
                    Tous(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                };
            };

        /// <summary>The file picker, cancelled.</summary>
        public static Func<Form, Action> Annule()
            => f => f.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm" ? null
                : (Action)(() => Tous(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Cancel").PerformClick());

        /// <summary>One of the program's forms, handled by the action.</summary>
        public static Func<Form, Action> Fenetre<T>(Action<T> action) where T : Form
            => f => f is T forme ? () => action(forme) : (Action)null;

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

        public void Dispose()
        {
            minuterie.Dispose();
        }
    }

    /// <summary>Small PDFs written with iTextSharp: one A4 page per array of "x;y;text" (mm from the top-left).</summary>
    internal static class Pdf
    {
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
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(chemin))
                return doc.GetPages().Select(p => p.Text).ToArray();
        }

        public static string[] Textes(byte[] pdf)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
                return doc.GetPages().Select(p => p.Text).ToArray();
        }
    }
}
