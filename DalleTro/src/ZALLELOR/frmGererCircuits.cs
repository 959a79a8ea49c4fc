// Pièce partagée du produit (ZALLELOR.MOFDll.frmGererCircuits), écrite d'après ses appelants
// (bouton "Gérer" des circuits de validation et paramétrage des circuits de signature, compléments
// Excel et Word) : l'édition du fichier XML des circuits, tables Circuits et Etapes (validation) ou
// Circuits et EtapesSignature (signature), colonnes telles que les compléments les lisent. Les
// circuits de validation passent par DalleTro.CircuitsValidation.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZALLELOR.MOFDll
{
    public class frmGererCircuits : Form
    {
        public string xmlPath = "";
        public DataSet xmlData = new DataSet();
        public bool IsSignature = false;

        // Colonnes lues par les compléments ; "Nom=Valeur" donne la valeur d'une nouvelle étape.
        // NomCircuit reste la 2e colonne des circuits : les compléments la lisent par sa position.
        private static readonly string[] ColonnesCircuits = { "guid", "NomCircuit", "Description", "CreerPar", "CreerLe" };
        private static readonly string[] ColonnesEtapes = { "CircuitId", "Numero", "Type=Pour validation", "Validateur", "MailValidateur", "MobileValidateur",
            "AlerteSMSValidateur=False", "AlerteMailValidateur=False", "Suppleant", "MailSuppleant", "MobileSuppleant", "AlerteSMSSuppleant=False",
            "AlerteMailSuppleant=False", "DelaiRelanceValidateur=0", "DelaiRelanceSuppleant=0", "DernierDelai=0", "ActionHorsDelais=Annuler" };
        private static readonly string[] ColonnesEtapesSignature = { "CircuitId", "Numero", "Action=Envoyer pour signature",
            "Destinataire=Définir par les zones de recherche", "Identification=Code e-mail", "NomPrenom", "Email", "Mobile", "MailSujet",
            "MailCorp", "LibelleValidation", "LibelleRefus", "EnvoiFichier=false" };

        private readonly DalleTro.CircuitsValidation Validation = new DalleTro.CircuitsValidation();
        private DataTable TableCircuits;
        private DataTable TableEtapes;
        private DataView Etapes;
        private string CircuitCourant = "";

        private DataGridView grdCircuits;
        private TextBox txtNomCircuit;
        private TextBox txtDescription;
        private Button btnNouveau;
        private Button btnModifier;
        private Button btnSupprimer;
        private DataGridView grdEtapes;
        private Button btnAjouterEtape;
        private Button btnSupprimerEtape;
        private Button btnEnregistrer;
        private Button btnFermer;

        public frmGererCircuits()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prépare les tables (créées si le fichier n'existe pas encore) et les grilles.
        /// </summary>
        public void InitialiseGrille()
        {
            if (xmlData == null)
                xmlData = new DataSet();
            TableCircuits = Table("Circuits", ColonnesCircuits);
            TableEtapes = IsSignature ? Table("EtapesSignature", ColonnesEtapesSignature) : Table("Etapes", ColonnesEtapes);
            Etapes = new DataView(TableEtapes);
            grdCircuits.DataSource = new DataView(TableCircuits);
            grdEtapes.DataSource = Etapes;
            Text = IsSignature ? "Zenrevio Office - Circuits de signature" : "Zenrevio Office - Circuits de validation";
            Affiche(TableCircuits.Rows.Count > 0 ? Convert.ToString(TableCircuits.Rows[0]["guid"]) : "");
        }

        private DataTable Table(string Nom, string[] Colonnes)
        {
            DataTable Table = xmlData.Tables.Contains(Nom) ? xmlData.Tables[Nom] : xmlData.Tables.Add(Nom);
            // Une valeur vide est écrite "" plutôt qu'omise : la colonne se relit même vide.
            foreach (string[] Colonne in Colonnes.Select(c => c.Split('=')))
            {
                string Defaut = Colonne.Length > 1 ? Colonne[1] : "";
                if (Table.Columns.Contains(Colonne[0]))
                    Table.Columns[Colonne[0]].DefaultValue = Defaut;
                else
                    Table.Columns.Add(new DataColumn(Colonne[0], typeof(string)) { DefaultValue = Defaut });
            }
            return Table;
        }

        /// <summary>
        /// Fichier des circuits, son dossier créé au besoin.
        /// </summary>
        private string Chemin()
        {
            string Chemin = xmlPath.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(Chemin));
            Validation.XmlPath = Chemin;
            return Chemin;
        }

        private void Affiche(string Guid)
        {
            DataRow Circuit = TableCircuits.AsEnumerable().FirstOrDefault(c => c.RowState != DataRowState.Deleted && Convert.ToString(c["guid"]) == Guid);
            CircuitCourant = Circuit != null ? Guid : "";
            txtNomCircuit.Text = Circuit != null ? Convert.ToString(Circuit["NomCircuit"]) : "";
            txtDescription.Text = Circuit != null ? Convert.ToString(Circuit["Description"]) : "";
            Etapes.RowFilter = "CircuitId = '" + CircuitCourant + "'";
            DataGridViewRow Ligne = grdCircuits.Rows.Cast<DataGridViewRow>().FirstOrDefault(l => l.DataBoundItem is DataRowView v && Convert.ToString(v["guid"]) == CircuitCourant);
            if (Ligne != null && Ligne != grdCircuits.CurrentRow && grdCircuits.Columns.Contains("NomCircuit"))
                grdCircuits.CurrentCell = Ligne.Cells["NomCircuit"];
        }

        private void grdCircuits_SelectionChanged(object sender, EventArgs e)
        {
            DataRowView Circuit = grdCircuits.CurrentRow != null ? grdCircuits.CurrentRow.DataBoundItem as DataRowView : null;
            if (Circuit != null)
                Affiche(Convert.ToString(Circuit["guid"]));
        }

        private void grille_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridView Grille = (DataGridView)sender;
            foreach (string Cachee in new[] { "guid", "CircuitId" })
            {
                if (Grille.Columns.Contains(Cachee))
                    Grille.Columns[Cachee].Visible = false;
            }
        }

        private void btnNouveau_Click(object sender, EventArgs e)
        {
            if (txtNomCircuit.Text.Trim() == "")
            {
                MessageBox.Show("Le nom du circuit est obligatoire.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Validation.c = new DalleTro.Circuits { NomCircuit = txtNomCircuit.Text.Trim(), Description = txtDescription.Text, CreerPar = Environment.UserName };
            Chemin();
            Validation.AddCircuit(ref xmlData);
            Affiche(Convert.ToString(TableCircuits.Rows[TableCircuits.Rows.Count - 1]["guid"]));
        }

        private void btnModifier_Click(object sender, EventArgs e)
        {
            if (CircuitCourant == "" || txtNomCircuit.Text.Trim() == "")
                return;
            Validation.c = new DalleTro.Circuits { NomCircuit = txtNomCircuit.Text.Trim(), Description = txtDescription.Text };
            Chemin();
            Validation.UpdateCircuit(ref xmlData, CircuitCourant);
        }

        private void btnSupprimer_Click(object sender, EventArgs e)
        {
            if (CircuitCourant == "")
                return;
            if (IsSignature)
            {
                foreach (DataRow Ligne in TableEtapes.Select("CircuitId = '" + CircuitCourant + "'").Concat(TableCircuits.Select("guid = '" + CircuitCourant + "'")))
                    Ligne.Delete();
                Enregistre();
            }
            else
            {
                // Les lignes supprimées ne se relisent plus : les suppressions en cours sont acquises d'abord.
                xmlData.AcceptChanges();
                Chemin();
                Validation.DeleteCircuit(ref xmlData, CircuitCourant);
                xmlData.AcceptChanges();
            }
            Affiche(TableCircuits.Rows.Count > 0 ? Convert.ToString(TableCircuits.Rows[0]["guid"]) : "");
        }

        private void btnAjouterEtape_Click(object sender, EventArgs e)
        {
            if (CircuitCourant == "")
            {
                MessageBox.Show("Sélectionner ou créer d'abord un circuit.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int Numero = 1 + TableEtapes.Select("CircuitId = '" + CircuitCourant + "'").Select(l => int.TryParse(Convert.ToString(l["Numero"]), out int n) ? n : 0).DefaultIfEmpty(0).Max();
            if (IsSignature)
            {
                DataRow Etape = TableEtapes.NewRow();
                Etape["CircuitId"] = CircuitCourant;
                Etape["Numero"] = Numero.ToString();
                TableEtapes.Rows.Add(Etape);
            }
            else
            {
                Validation.e = new DalleTro.Etapes
                {
                    CircuitId = new Guid(CircuitCourant), Numero = Numero.ToString(), Validateur = "", MailValidateur = "", MobileValidateur = "",
                    Suppleant = "", MailSuppleant = "", MobileSuppleant = "", DelaiRelanceValidateur = "0", DelaiRelanceSuppleant = "0", DernierDelai = "0"
                };
                Validation.AddEtape(ref xmlData);
                // AddEtape range le type sous le nom de l'énumération ; les compléments lisent le libellé.
                TableEtapes.Rows[TableEtapes.Rows.Count - 1]["Type"] = TableEtapes.Columns["Type"].DefaultValue;
            }
        }

        private void btnSupprimerEtape_Click(object sender, EventArgs e)
        {
            DataRowView Etape = grdEtapes.CurrentRow != null ? grdEtapes.CurrentRow.DataBoundItem as DataRowView : null;
            if (Etape != null)
                Etape.Row.Delete();
        }

        private void btnEnregistrer_Click(object sender, EventArgs e)
        {
            Enregistre();
        }

        private void Enregistre()
        {
            string Courant = CircuitCourant;
            grdEtapes.EndEdit();
            BindingContext[Etapes].EndCurrentEdit();
            xmlData.AcceptChanges();
            xmlData.WriteXml(Chemin());
            Affiche(Courant);
        }

        private void InitializeComponent()
        {
            Label lblCircuits = new Label { Text = "Circuits :", Location = new Point(12, 9), Size = new Size(200, 20) };
            grdCircuits = frmEnvois.Grille("grdCircuits", new Point(12, 30), new Size(760, 150));
            grdCircuits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Label lblNomCircuit = new Label { Text = "Nom :", Location = new Point(12, 193), Size = new Size(45, 20) };
            txtNomCircuit = new TextBox { Name = "txtNomCircuit", Location = new Point(60, 190), Size = new Size(180, 20) };
            Label lblDescription = new Label { Text = "Description :", Location = new Point(250, 193), Size = new Size(80, 20) };
            txtDescription = new TextBox { Name = "txtDescription", Location = new Point(332, 190), Size = new Size(180, 20) };
            btnNouveau = new Button { Name = "btnNouveau", Text = "Nouveau", Location = new Point(522, 188), Size = new Size(80, 25) };
            btnModifier = new Button { Name = "btnModifier", Text = "Modifier", Location = new Point(607, 188), Size = new Size(80, 25) };
            btnSupprimer = new Button { Name = "btnSupprimer", Text = "Supprimer", Location = new Point(692, 188), Size = new Size(80, 25) };
            Label lblEtapes = new Label { Text = "Étapes du circuit sélectionné :", Location = new Point(12, 225), Size = new Size(300, 20) };
            grdEtapes = frmEnvois.Grille("grdEtapes", new Point(12, 246), new Size(760, 230));
            grdEtapes.ReadOnly = false;
            grdEtapes.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grdEtapes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grdEtapes.DefaultCellStyle.DataSourceNullValue = "";
            btnAjouterEtape = new Button { Name = "btnAjouterEtape", Text = "Ajouter une étape", Location = new Point(12, 486), Size = new Size(130, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnSupprimerEtape = new Button { Name = "btnSupprimerEtape", Text = "Supprimer l'étape", Location = new Point(148, 486), Size = new Size(130, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnEnregistrer = new Button { Name = "btnEnregistrer", Text = "Enregistrer", Location = new Point(586, 486), Size = new Size(90, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnFermer = new Button { Name = "btnFermer", Text = "Fermer", DialogResult = DialogResult.Cancel, Location = new Point(682, 486), Size = new Size(90, 25), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            grdCircuits.SelectionChanged += grdCircuits_SelectionChanged;
            grdCircuits.DataBindingComplete += grille_DataBindingComplete;
            grdEtapes.DataBindingComplete += grille_DataBindingComplete;
            btnNouveau.Click += btnNouveau_Click;
            btnModifier.Click += btnModifier_Click;
            btnSupprimer.Click += btnSupprimer_Click;
            btnAjouterEtape.Click += btnAjouterEtape_Click;
            btnSupprimerEtape.Click += btnSupprimerEtape_Click;
            btnEnregistrer.Click += btnEnregistrer_Click;
            ClientSize = new Size(784, 521);
            Controls.AddRange(new Control[] { lblCircuits, grdCircuits, lblNomCircuit, txtNomCircuit, lblDescription, txtDescription, btnNouveau, btnModifier, btnSupprimer,
                lblEtapes, grdEtapes, btnAjouterEtape, btnSupprimerEtape, btnEnregistrer, btnFermer });
            CancelButton = btnFermer;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmGererCircuits";
            Text = "Zenrevio Office - Circuits";
        }
    }
}
