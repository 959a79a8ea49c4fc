using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZALLELOR.MOFDll;

namespace Tests
{
    /// <summary>
    /// Answers, while a job runs, the windows it opens (message boxes, file pickers, the program's
    /// forms), as the user does. The answers awaited (Boite, Fichier, Fenetre) are taken in their
    /// order, each before it acts, so that it may open the next window. A window that none awaits
    /// gets the plain answer: a message box its first button (Yes or OK), its text kept in
    /// Inattendus; another window is handed to Formulaire (closed by default). The text of every
    /// message box is kept in Messages; an answer that fails closes its window and is kept in both.
    /// Wait windows, which close on their own, and the windows open before are left alone.
    /// </summary>
    internal sealed class Dialogues : IDisposable
    {
        private readonly List<(Func<Form, bool> Accepte, Action<Form> Agit)> attendus = new List<(Func<Form, bool>, Action<Form>)>();
        private readonly HashSet<Form> traites = new HashSet<Form>();
        private readonly Timer minuterie = new Timer { Interval = 100 };
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Inattendus = new List<string>();
        public readonly List<string> Formulaires = new List<string>();
        public Action<Form> Formulaire = f => f.Close();

        public Dialogues()
        {
            foreach (Form f in Ouvertes().Where(f => !(f is dlgWait) && f.Visible))
                Traite(f);
            minuterie.Tick += (s, e) =>
            {
                foreach (Form f in Ouvertes().Where(f => !(f is dlgWait) && f.Visible && !traites.Contains(f)))
                {
                    Traite(f);
                    string texte = Message(f);
                    if (texte != null)
                        Messages.Add(texte);
                    Action<Form> reponse;
                    if (attendus.Count > 0 && attendus[0].Accepte(f))
                    {
                        reponse = attendus[0].Agit;
                        attendus.RemoveAt(0);
                    }
                    else if (texte != null)
                    {
                        Inattendus.Add(texte);
                        reponse = b => b.Controls.OfType<Button>().First().PerformClick();
                    }
                    else
                    {
                        Formulaires.Add(f.GetType().Name);
                        reponse = Formulaire;
                    }
                    // Acts once this tick is over: the timer does not tick inside its own handler,
                    // and the answer may open the next window.
                    f.BeginInvoke((Action)(() =>
                    {
                        try { reponse(f); }
                        catch (Exception ex)
                        {
                            Messages.Add(f.GetType().Name + " : " + ex.Message);
                            Inattendus.Add(Messages.Last());
                            f.Close();
                        }
                    }));
                }
            };
            minuterie.Start();
        }

        /// <summary>
        /// The open windows. A wait window opens and closes on its own thread: the list may change
        /// while it is read, and is then read again.
        /// </summary>
        private static Form[] Ouvertes()
        {
            while (true)
            {
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>A window answered, or open before, until it hides: shown again (the same file picker), it is a new one to answer.</summary>
        private void Traite(Form f)
        {
            traites.Add(f);
            EventHandler cachee = null;
            cachee = (s, e) =>
            {
                if (f.Visible)
                    return;
                traites.Remove(f);
                f.VisibleChanged -= cachee;
            };
            f.VisibleChanged += cachee;
        }

        /// <summary>The answers awaited that no window has taken yet.</summary>
        public int Restants => attendus.Count;

        /// <summary>A message box containing this text, answered with this button.</summary>
        public Dialogues Boite(string contient, string bouton = "OK")
            => Attend(f => Message(f)?.Contains(contient) == true, f => Bouton(f, bouton));

        /// <summary>The file picker, given this path (null cancels it).</summary>
        public Dialogues Fichier(string chemin)
            => Attend(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm",
                f => { if (chemin == null) Bouton(f, "Cancel"); else Choisit(f, chemin); });

        /// <summary>One of the program's windows, handled by the action.</summary>
        public Dialogues Fenetre<T>(Action<T> action) where T : Form
            => Attend(f => f is T, f => action((T)f));

        private Dialogues Attend(Func<Form, bool> accepte, Action<Form> agit)
        {
            attendus.Add((accepte, agit));
            return this;
        }

        /// <summary>The text of a message box, null for another window.</summary>
        public static string Message(Form f)
            => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm" ? Prive.Champ<string>(f, "msgbox_text") : null;

        /// <summary>Clicks the button of this name.</summary>
        public static void Clique(Control fenetre, string bouton)
            => fenetre.Controls.Find(bouton, true).OfType<Button>().First().PerformClick();

        /// <summary>Clicks the button that reads this text.</summary>
        public static void Bouton(Form f, string texte)
            => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == texte).PerformClick();

        /// <summary>In the open file picker, types the path and confirms; in the folder picker, chooses the folder.</summary>
        public static void Choisit(Form boite, string chemin)
        {
            object dialogue = Prive.Champ<object>(boite, "owner");
            if (dialogue is FolderBrowserDialog dossier)
            {
                dossier.SelectedPath = chemin;
                boite.DialogResult = DialogResult.OK;
                return;
            }
            Prive.Champ<ComboBox>(dialogue, "fileNameComboBox").Text = chemin;
            Prive.Appelle(dialogue, "OnClickOpenSaveButton", null, EventArgs.Empty);
        }

        /// <summary>The rows of a window's grid, each one its cells joined by "|".</summary>
        public static string[] Lignes(Control fenetre, string grille)
            => ((DataGridView)fenetre.Controls.Find(grille, true)[0]).Rows.Cast<DataGridViewRow>().Where(l => !l.IsNewRow)
                .Select(l => string.Join("|", l.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();

        public void Dispose() => minuterie.Dispose();
    }
}
