// Pièce partagée du produit (ZALLELOR.MOFDll.frmSuiviCircuit), écrite d'après ses appelants (bouton
// "Suivre" des circuits de validation, compléments Excel et Word) : les circuits de validation
// lancés par le compte, avec l'étape où chacun en est, tels que le service les a enregistrés.
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.MOFDll
{
    public class frmSuiviCircuit : Form
    {
        public Authentification co = new Authentification();

        private DataGridView grdCircuits;
        private Button btnActualiser;

        public frmSuiviCircuit()
        {
            InitializeComponent();
        }

        private void Charge(object sender, EventArgs e)
        {
            grdCircuits.Rows.Clear();
            foreach (SuiviEnvoi Ligne in frmEnvois.ListeEnvois(co, "LanceCircuit"))
                grdCircuits.Rows.Add(Ligne.Date.ToString("dd/MM/yyyy HH:mm"), Ligne.UserName, Ligne.NomEnvoi, Ligne.Fichier, Ligne.Destinataire, Ligne.ValidateurEnAttente, Ligne.Statut);
        }

        private void InitializeComponent()
        {
            grdCircuits = frmEnvois.Grille("grdCircuits", new Point(12, 12), new Size(936, 420), "Date", "Utilisateur", "Nom de l'envoi", "Fichier", "Destinataire", "En attente de", "Statut");
            btnActualiser = new Button { Name = "btnActualiser", Text = "Actualiser", Location = new Point(848, 442), Size = new Size(100, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnActualiser.Click += Charge;
            ClientSize = new Size(960, 477);
            Controls.AddRange(new Control[] { grdCircuits, btnActualiser });
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmSuiviCircuit";
            Text = "Zenrevio Office - Suivi des circuits de validation";
            Load += Charge;
        }
    }
}
