// Pièce partagée du produit (ZALLELOR.MOFDll.frmDocumentsContralia), écrite d'après ses appelants
// (onglet "Signature électronique" des compléments Excel et Word) : l'état des cycles de signature
// lancés par le compte, tels que le service les a enregistrés.
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace ZALLELOR.MOFDll
{
    /// <summary>
    /// Load and the Actualiser click both run Charge. Charge asks frmEnvois.ListeEnvois for the
    /// "LanceScenarioV2" entries and writes one grid row per entry, in the column order built by
    /// frmEnvois.Grille.
    /// </summary>
    public class frmDocumentsContralia : Form
    {
        /// <summary>
        /// Charge hands co to ListeEnvois on Load, so it must be set before the form is shown.
        /// </summary>
        public Authentification co = new Authentification();

        private DataGridView grdDocuments;
        private Button btnActualiser;

        public frmDocumentsContralia()
        {
            InitializeComponent();
        }

        private void Charge(object sender, EventArgs e)
        {
            // Clearing first keeps a refresh from appending duplicate rows.
            grdDocuments.Rows.Clear();
            foreach (SuiviEnvoi Ligne in frmEnvois.ListeEnvois(co, "LanceScenarioV2"))
                grdDocuments.Rows.Add(Ligne.Date.ToString("dd/MM/yyyy HH:mm"), Ligne.UserName, Ligne.NomEnvoi, Ligne.Fichier, Ligne.Destinataire, Ligne.Statut);
        }

        private void InitializeComponent()
        {
            grdDocuments = frmEnvois.Grille("grdDocuments", new Point(12, 12), new Size(936, 420), "Date", "Utilisateur", "Nom de l'envoi", "Document", "Signataire", "Statut");
            btnActualiser = new Button { Name = "btnActualiser", Text = "Actualiser", Location = new Point(848, 442), Size = new Size(100, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnActualiser.Click += Charge;
            ClientSize = new Size(960, 477);
            Controls.AddRange(new Control[] { grdDocuments, btnActualiser });
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmDocumentsContralia";
            Text = "Zenrevio Office - Documents en signature";
            Load += Charge;
        }
    }
}
