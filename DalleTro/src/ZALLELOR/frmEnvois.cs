// Pièce partagée du produit (ZALLELOR.MOFDll.frmEnvois), écrite d'après ses appelants (bouton
// "Statut" des compléments Excel et Word) : le suivi des courriers envoyés, tels que le service les
// a enregistrés pour le compte, filtrés par utilisateur et nom d'envoi ; un double-clic ouvre la
// copie conservée dans le dossier des envois.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.MOFDll
{
    public class frmEnvois : Form
    {
        private const string C_TOUS = "Tous les utilisateurs";
        private readonly Authentification co = new Authentification();
        private string DossierEnvoyer = "";

        private ComboBox cboUtilisateur;
        private TextBox txtNomEnvoi;
        private Button btnRechercher;
        private DataGridView grdEnvois;

        public frmEnvois()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ouvre le suivi des envois du compte Login, sur l'utilisateur UserName et le nom d'envoi NomEnvoi.
        /// </summary>
        public void OuvreRecherche(string[] UserNames, string[] UserIds, string DossierEnvoyer, string Login, string Pwd, string NomEnvoi, string UserName)
        {
            this.DossierEnvoyer = DossierEnvoyer ?? "";
            co.Login = Login;
            co.Password = Pwd;
            co.UserName = UserName;
            cboUtilisateur.Items.Clear();
            cboUtilisateur.Items.Add(C_TOUS);
            foreach (string Nom in (UserNames ?? new string[0]).Concat(new[] { UserName }).Where(n => !string.IsNullOrEmpty(n)).Distinct())
                cboUtilisateur.Items.Add(Nom);
            cboUtilisateur.Text = string.IsNullOrEmpty(UserName) ? C_TOUS : UserName;
            txtNomEnvoi.Text = NomEnvoi;
            Recherche();
            ShowDialog();
        }

        private void Recherche()
        {
            grdEnvois.Rows.Clear();
            string Nom = txtNomEnvoi.Text.Trim().ToLower();
            foreach (SuiviEnvoi Ligne in ListeEnvois(co, "EnvoiCourrierSansRetourFichierV3"))
            {
                if ((cboUtilisateur.Text == C_TOUS || Ligne.UserName == cboUtilisateur.Text) && (Nom == "" || (Ligne.NomEnvoi ?? "").ToLower().Contains(Nom)))
                    grdEnvois.Rows.Add(Ligne.Date.ToString("dd/MM/yyyy HH:mm"), Ligne.UserName, Ligne.NomEnvoi, Ligne.Destinataire, Ligne.RefInterne, Ligne.Fichier, Ligne.Statut);
            }
        }

        /// <summary>
        /// Envois enregistrés par le service pour ce compte (tous si Operation est vide).
        /// </summary>
        internal static SuiviEnvoi[] ListeEnvois(Authentification co, string Operation)
        {
            using (ToolsService Service = ToolsService.Create())
            {
                return Service.ListeEnvois(co, Operation);
            }
        }

        private void btnRechercher_Click(object sender, EventArgs e)
        {
            Recherche();
        }

        private void grdEnvois_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            string Fichier = Path.Combine(DossierEnvoyer, Convert.ToString(grdEnvois.Rows[e.RowIndex].Cells["colFichier"].Value));
            if (File.Exists(Fichier))
                Process.Start("iexplore", "\"" + Fichier + "\"");
            else
                MessageBox.Show("Le fichier envoyé n'a pas été conservé dans le dossier des envois.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void InitializeComponent()
        {
            Label lblUtilisateur = new Label { Text = "Utilisateur :", Location = new Point(12, 15), Size = new Size(80, 20) };
            cboUtilisateur = new ComboBox { Name = "cboUtilisateur", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(95, 12), Size = new Size(200, 21) };
            Label lblNomEnvoi = new Label { Text = "Nom de l'envoi :", Location = new Point(310, 15), Size = new Size(100, 20) };
            txtNomEnvoi = new TextBox { Name = "txtNomEnvoi", Location = new Point(412, 12), Size = new Size(220, 20) };
            btnRechercher = new Button { Name = "btnRechercher", Text = "Rechercher", Location = new Point(645, 10), Size = new Size(100, 25) };
            grdEnvois = Grille("grdEnvois", new Point(12, 45), new Size(936, 420), "Date", "Utilisateur", "Nom de l'envoi", "Destinataire", "Référence", "Fichier", "Statut");
            btnRechercher.Click += btnRechercher_Click;
            grdEnvois.CellDoubleClick += grdEnvois_CellDoubleClick;
            ClientSize = new Size(960, 477);
            Controls.AddRange(new Control[] { lblUtilisateur, cboUtilisateur, lblNomEnvoi, txtNomEnvoi, btnRechercher, grdEnvois });
            AcceptButton = btnRechercher;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmEnvois";
            Text = "Zenrevio Office - Suivi des envois";
        }

        /// <summary>
        /// Grille en lecture seule d'une colonne par titre (colonne nommée "col" + titre sans espace ni apostrophe).
        /// </summary>
        internal static DataGridView Grille(string Nom, Point Position, Size Taille, params string[] Titres)
        {
            DataGridView Grille = new DataGridView
            {
                Name = Nom,
                Location = Position,
                Size = Taille,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            foreach (string Titre in Titres)
                Grille.Columns.Add("col" + Titre.Replace(" ", "").Replace("'", ""), Titre);
            return Grille;
        }
    }
}
