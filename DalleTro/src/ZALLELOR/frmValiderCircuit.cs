// Pièce partagée du produit (ZALLELOR.MOFDll.frmValiderCircuit), écrite d'après ses appelants
// (bouton "Valider" des circuits de validation, compléments Excel et Word) : les documents dont
// une étape attend ce validateur (son adresse e-mail), qu'il valide ou refuse auprès du service.
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.MOFDll
{
    public class frmValiderCircuit : Form
    {
        public Authentification co = new Authentification();
        public string Validateur = "";

        private DataGridView grdCircuits;
        private Button btnValider;
        private Button btnRefuser;
        private Label lblResultat;

        public frmValiderCircuit()
        {
            InitializeComponent();
        }

        private void Charge(object sender, EventArgs e)
        {
            grdCircuits.Rows.Clear();
            foreach (SuiviEnvoi Ligne in frmEnvois.ListeEnvois(co, "LanceCircuit"))
            {
                string Attente = (Ligne.ValidateurEnAttente ?? "").Trim();
                if (Attente != "" && string.Equals(Attente, (Validateur ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                    grdCircuits.Rows[grdCircuits.Rows.Add(Ligne.Date.ToString("dd/MM/yyyy HH:mm"), Ligne.UserName, Ligne.NomEnvoi, Ligne.Fichier, Ligne.Destinataire, Ligne.Statut)].Tag = Ligne.Id;
            }
            btnValider.Enabled = btnRefuser.Enabled = grdCircuits.Rows.Count > 0;
        }

        private void Decide(bool Valider)
        {
            if (grdCircuits.CurrentRow == null)
                return;
            using (ToolsService Service = ToolsService.Create())
            {
                lblResultat.Text = Service.ValideEtapeCircuit(co, (string)grdCircuits.CurrentRow.Tag, Validateur, Valider);
            }
            Charge(this, EventArgs.Empty);
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            Decide(true);
        }

        private void btnRefuser_Click(object sender, EventArgs e)
        {
            Decide(false);
        }

        private void InitializeComponent()
        {
            grdCircuits = frmEnvois.Grille("grdCircuits", new Point(12, 12), new Size(936, 400), "Date", "Utilisateur", "Nom de l'envoi", "Fichier", "Destinataire", "Statut");
            lblResultat = new Label { Name = "lblResultat", Location = new Point(12, 422), Size = new Size(620, 40), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            btnValider = new Button { Name = "btnValider", Text = "Valider", Location = new Point(742, 430), Size = new Size(100, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnRefuser = new Button { Name = "btnRefuser", Text = "Refuser", Location = new Point(848, 430), Size = new Size(100, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnValider.Click += btnValider_Click;
            btnRefuser.Click += btnRefuser_Click;
            ClientSize = new Size(960, 470);
            Controls.AddRange(new Control[] { grdCircuits, lblResultat, btnValider, btnRefuser });
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmValiderCircuit";
            Text = "Zenrevio Office - Documents à valider";
            Load += Charge;
        }
    }
}
