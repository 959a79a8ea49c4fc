/*
 * Lets the user mark, on a PDF shown in a Telerik viewer at A4 size, where a recipient's address
 * or name, grouping code, reference, e-mail, mobile or SIRET and the document break criterion are
 * found. The user either drags a frame on the page or copies selected text. A frame is stored in
 * its text box as "Zone … (left:top:height:width)" in millimetres. DessineCadre rebuilds the frame
 * lists from those texts and PdfViewer_Paint draws them. The TextChanged and selection handlers
 * call RempliCadre, which reopens the PDF and shows the value the DalleTro helper extracts. Load
 * snapshots the fields, and closing restores them unless btnValider_Click set Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZALLELOR.WebServicesWrapper.ToolsService;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Telerik.WinControls.UI;
using static ZALLELOR.WebServicesWrapper.ToolsService.EsyPdf;
using Rectangle = System.Drawing.Rectangle;

namespace DalleTro
{
    public partial class frmZone : Form
    {
        /// <summary>
        /// Split button whose definition is in progress. Its Name decides which text box Tracer,
        /// CopierColler and PdfViewer_MouseUp write to, so it must be set before any of them runs.
        /// btnDefinir_Click and btnDefinirAdresse_Click set it.
        /// </summary>
        private RadSplitButton ActiveRecherche;
        /// <summary>
        /// PDF shown in the viewer and reopened with a new PdfReader on every RempliCadre call. In
        /// IUM mode a TmpIUM.pdf file name is put in its place for the helper's
        /// LocalOriginePDFPath.
        /// </summary>
        public string PdfPath = "";
        /// <summary>
        /// In signature mode the address box holds the recipient's name and can be typed into, the
        /// reference panels are hidden and the e-mail and mobile panels are shown.
        /// </summary>
        public bool IsSignature = false;
        /// <summary>
        /// For an invoice the e-mail panels are shown and the reference is labelled as the invoice
        /// number. That label wins over the Digiposte one.
        /// </summary>
        public bool IsFacture = false;
        public bool IsDigiposte = false;
        /// <summary>
        /// Snapshot fields, filled in frmZoneAdresse_Load. frmZoneAdresse_FormClosing writes them
        /// back when Save is false. AffecteRegroupementSurRupture also puts the break ones back
        /// when the grouping is cleared.
        /// </summary>
        private string _CancelRegroupement;
        private string _CancelRefInterne;
        private string _CancelEmail;
        private string _CancelMobile;
        private string _CancelAdresse;
        private string _CancelRuptureTypeValue;
        private string _CancelRuptureNbPages;
        private string _CancelRuptureTermeCherche;
        private string _CancelRuptureZoneTerme;
        private string _CancelRuptureChgmtValeur;
        private string _CancelRuptureLngChgmtValeur;
        private string _CancelRuptureCritere;
        /// <summary>
        /// Outside signature mode, turns the e-mail label into an identifier label.
        /// </summary>
        public bool CarnetAdresse = false;
        /// <summary>
        /// 1-based page shown after loading, reached by PageNum - 1 PageDown calls. PageNum 3 gives
        /// two calls, and 1 or less stays on the first page.
        /// </summary>
        public int PageNum = 1;
        /// <summary>
        /// Drives the visibility of the advanced search panel in Load.
        /// </summary>
        public bool AfficherMethode = true;
        /// <summary>
        /// Either "Simple" or "IUM", taken from chkMethode. It is passed to every search call in
        /// RempliCadre.
        /// </summary>
        public string Methode = "Simple";
        /// <summary>
        /// Break type code selected in cboTypeRupture when the form loads. It must be one of the
        /// codes listed in Load.
        /// </summary>
        public string TypeRypture = "ADRESSE";
        public bool IsNewVersion = false;
        /// <summary>
        /// When false, the grouping setting drives the break settings through
        /// AffecteRegroupementSurRupture. When true, that method does nothing.
        /// </summary>
        public bool IsDocumentPrincipal = true;
        /// <summary>
        /// Only when both IsBulletin and IsMultiSIRET are true, outside signature mode, are the
        /// mobile panels shown and relabelled as SIRET.
        /// </summary>
        public bool IsMultiSIRET = false;
        public bool IsBulletin = false;

        /// <summary>
        /// Noms que les compléments donnent à txtMobile et txtLngMobile : le terme du mobile, ou
        /// celui du SIRET pour un bulletin de paie Digiposte multi-SIRET.
        /// </summary>
        public TextBox txtMobileSIRET { get { return txtMobile; } }
        /// <summary>
        /// Exposes txtLngMobile, the length or search-mode code that goes with the term in
        /// txtMobile.
        /// </summary>
        public TextBox txtLngMobileSIRET { get { return txtLngMobile; } }

        //Créations Tracé
        Point startPos;
        /// <summary>
        /// With startPos, the two corners of the frame being dragged, in viewer client coordinates.
        /// getRectangle orders them.
        /// </summary>
        Point currentPos;
        /// <summary>
        /// True only between MouseDown and MouseUp of a drag. Paint uses it to draw the live frame.
        /// MouseUp uses it to tell a drawn zone from a copied selection, since copy mode never
        /// attaches MouseDown.
        /// </summary>
        bool drawing;
        /// <summary>
        /// Pen picked by Tracer for the field being defined. Its colours match those DessineCadre
        /// gives each text box, so a frame keeps its colour when the lists are rebuilt.
        /// </summary>
        Pen TracageEnCours;

        //Gesion du tracage plusieurs rectangles
        public List<Rectangle> rectangles = new List<Rectangle>();
        /// <summary>
        /// Pen for the rectangle at the same index in rectangles. Paint reads both lists by one
        /// index, so every add or clear must touch both.
        /// </summary>
        public List<Pen> Typerectangles = new List<Pen>();

        /// <summary>
        /// Set only by btnValider_Click just before Close. While it is false, closing the form by
        /// any other route restores the snapshot values.
        /// </summary>
        bool Save = false;

        /// <summary>
        /// The viewer is sized to an A4 page converted from millimetres to points. 210 mm becomes
        /// 595 and 297 mm becomes 842, giving a 615 × 842 viewer in a form 887 high. Later
        /// conversions therefore take one viewer pixel as one PDF point.
        /// </summary>
        public frmZone()
        {
            InitializeComponent();
            int largeur, Hauteur;
            largeur = (int)Math.Round(Utilities.MillimetersToPoints(210), 0);
            Hauteur = (int)Math.Round(Utilities.MillimetersToPoints(297), 0);
            PdfViewer.Height = Hauteur;
            PdfViewer.Width = largeur + 20;
            Height = Hauteur + 45;
            Width = largeur + pnlGauche.Width + 45;
        }

        /// <summary>
        /// Orders the two corners so a drag in any direction gives a positive size. Start (200,150)
        /// and current (120,180) give x 120, y 150, width 80, height 30.
        /// </summary>
        Rectangle getRectangle()
        {
            Rectangle rect = new Rectangle(
              Math.Min(startPos.X, currentPos.X),
              Math.Min(startPos.Y, currentPos.Y),
              Math.Abs(startPos.X - currentPos.X),
              Math.Abs(startPos.Y - currentPos.Y));
            return rect;
        }

        private void frmZoneAdresse_Load(object sender, EventArgs e)
        {
            using (var Outils = new DalleTro())
            {
                Outils.Info(this);
            }

            pnlRechercheAvancee.Visible = AfficherMethode;
            // Methode follows the checkbox state the form opens with. chkMethode_Click keeps it in
            // step afterwards.
            if (chkMethode.Checked)
            {
                Methode = "IUM";
            }
            else
            {
                Methode = "Simple";
            }

            var s1 = new List<Rupture>
            {
                new Rupture {code = "ADRESSE", displayName = "Adresse changeante"},
                new Rupture {code = "CHGMT_VALEUR", displayName = "Autre donnée changeante (ex. n° client)"},
                new Rupture {code = "TERME", displayName = "Terme trouvé"},
                new Rupture {code = "PAGE", displayName = "Nombre de pages fixe"},
                new Rupture {code = "AUCUNE", displayName = "Pas de rupture"}
            };
            // Each Rupture pairs a stored code with its display text. SelectedValue then picks the
            // entry whose code equals TypeRypture.
            cboTypeRupture.DataSource = s1;
            cboTypeRupture.DisplayMember = "displayName";
            cboTypeRupture.ValueMember = "code";
            cboTypeRupture.SelectedValue = TypeRypture;

            // Drawing handlers are detached so that a mouse drag does nothing until Tracer
            // attaches them. Removing a handler that was never attached has no effect.
            PdfViewer.MouseDown -= PdfViewer_MouseDown;
            PdfViewer.MouseUp -= PdfViewer_MouseUp;
            PdfViewer.MouseMove -= PdfViewer_MouseMove;

            // Every menu item goes to btnDefinir_Click, which copies selected text for items whose
            // name starts with "mnuId" and draws a zone for the "mnuVal" ones. The address
            // grouping item has its own handler.
            mnuIdNomPrenom.Click += btnDefinir_Click;
            mnuValNomPrenom.Click += btnDefinir_Click;
            mnuIdRegroupement.Click += btnDefinir_Click;
            mnuIdRefInterne.Click += btnDefinir_Click;
            mnuValRefInterne.Click += btnDefinir_Click;
            mnuIdEmail.Click += btnDefinir_Click;
            mnuValEmail.Click += btnDefinir_Click;
            mnuIdPortable.Click += btnDefinir_Click;
            mnuValPortable.Click += btnDefinir_Click;
            mnuRegroupeAdresse.Click += MnuRegroupeAdresse_Click;
            mnuIdChgmtValeur.Click += btnDefinir_Click;
            mnuValChgmtValeur.Click += btnDefinir_Click;

            btnDefinirAdresse.Visible = !IsSignature;
            btnDefinirNomPrenom.Visible = IsSignature;

            // Snapshots used to undo changes on cancel. A box that already holds a zone is
            // disabled so the zone can only be redrawn or deleted, not edited by hand. The test
            // looks for "zone" anywhere in the lowercased text.
            _CancelRegroupement = txtRegroupement.Text;
            _CancelRefInterne = txtRefInterne.Text;
            _CancelEmail = txtEmail.Text;
            _CancelMobile = txtMobile.Text;
            _CancelAdresse = txtAdresse.Text;
            txtRegroupement.Enabled = !_CancelRegroupement.ToLower().Contains("zone");
            txtRefInterne.Enabled = !_CancelRefInterne.ToLower().Contains("zone");
            txtEmail.Enabled = !_CancelEmail.ToLower().Contains("zone");
            txtMobile.Enabled = !_CancelMobile.ToLower().Contains("zone");

            // The break settings are snapshotted after the combo has been bound and set, so they
            // hold the values as they stand at that point.
            _CancelRuptureTypeValue = cboTypeRupture.SelectedValue as string;
            _CancelRuptureNbPages = tbNbPages.Text;
            _CancelRuptureTermeCherche = tbTermeCherche.Text;
            _CancelRuptureZoneTerme = tbZoneTerme.Text;
            _CancelRuptureChgmtValeur = tbValeurChercheeChgmtValeur.Text;
            _CancelRuptureLngChgmtValeur = tbLngChgmtValeur.Text;
            _CancelRuptureCritere = txtCritereRupture.Text;
            tbValeurChercheeChgmtValeur.Enabled = !tbValeurChercheeChgmtValeur.Text.ToLower().Contains("zone");

            // DessineCadre builds the frames from the zone texts before the first repaint, and
            // text selection is then the default mode. DoEvents lets the viewer handle pending
            // messages before the page loop below.
            PdfViewer.LoadDocument(PdfPath);
            DessineCadre();
            PdfViewer.Refresh();
            PdfViewer.ViewerMode = FixedDocumentViewerMode.TextSelection;
            Application.DoEvents();

            if (IsSignature)
            {
                lblAdresse.Text = "Nom du destinataire* :";
                txtAdresse.Enabled = true;
                pnlReference.Visible = false;
                pnlResultReference.Visible = false;
                pnlNbCaractereRef.Visible = false;

                pnlEmail.Visible = true;
                pnlPortable.Visible = true;
                pnlResultEmail.Visible = true;
                pnlResultPortable.Visible = true;
            }
            else
            {
                // Outside signature mode the address box is disabled and is filled only by drawing
                // a zone or by copying a selection.
                lblAdresse.Text = "Adresse* :";
                lblEmail.Text = CarnetAdresse ? "Identifiant* :" : "E-mail* :";
                txtAdresse.Enabled = false;

                pnlEmail.Visible = IsFacture ? true : false;
                pnlResultEmail.Visible = IsFacture ? true : false;

                pnlReference.Visible = true;
                pnlResultReference.Visible = true;
                lblReference.Text = IsDigiposte ? "Matricule* :" : "Référence du courrier :";
                lblReference.Text = IsFacture ? "N° de facture* :" : lblReference.Text;

                // Passed true here whatever txtRegroupement holds. For a non-principal document
                // the break settings therefore come from the grouping field and the break controls
                // are locked from the start.
                AffecteRegroupementSurRupture(true);

                pnlPortable.Visible = false;
                pnlResultPortable.Visible = false;
                pnlNbCaractereMobile.Visible = false;

                if (IsBulletin && IsMultiSIRET)
                {
                    lblPortable.Text = lblResultPortable.Text = "SIRET* :";
                    pnlPortable.Visible = true;
                    pnlResultPortable.Visible = true;
                }

            }

            // The result labels copy the final field labels, including the signature or invoice
            // variants set above.
            lblResultEmail.Text = lblEmail.Text;
            lblresultReference.Text = lblReference.Text;
            lblResultAdresse.Text = lblAdresse.Text;

            // Moves to PageNum with PageNum - 1 PageDown calls. PdfViewer_DocumentLoaded runs the
            // same loop.
            var i = 1;
            while (PageNum > i)
            {
                PdfViewer.PageDown();
                i++;
            }
        }

        /// <summary>
        /// Groups by address. RempliCadre shows no grouping result for this exact text.
        /// AffecteRegroupementSurRupture maps "adresse" to the ADRESSE break type. The box is
        /// disabled so the value is not typed over.
        /// </summary>
        private void MnuRegroupeAdresse_Click(object sender, EventArgs e)
        {
            txtRegroupement.Text = "Adresse";
            txtRegroupement.Enabled = false;
        }

        private void btnDefinir_Click(object sender, EventArgs e)
        {
            // The clicked menu item's owner is the split button element. The root handler of its
            // drop-down is the RadSplitButton control whose Name later selects the target field.
            var _Item = sender as RadMenuItem;
            var _SplitButton = _Item.Owner as RadSplitButtonElement;
            ActiveRecherche = _SplitButton.DropDownMenu.RootTreeHandler as RadSplitButton;

            // Lowercased, so any casing of the "mnuId" prefix chooses copy mode. Every other item
            // draws a zone.
            if (_Item.Name.ToLower().StartsWith("mnuid"))
            {
                CopierColler();
            }
            else
            {
                Tracer();
            }
        }

        /// <summary>
        /// Parses with the current culture and the default float styles. Callers first pass text
        /// through FormatNumber so that both '.' and ',' are read as the decimal separator.
        /// </summary>
        public bool IsNumeric(string s)
        {
            float MyVar;
            if (float.TryParse(s, out MyVar))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Turns both ',' and '.' into the culture's currency decimal separator. With a ','
        /// separator, "10.5" becomes "10,5" and parses. "1.234,5" becomes "1,234,5", which fails
        /// and is replaced by defaut. defaut gets the same replacement but is not checked, so
        /// callers pass numeric defaults.
        /// </summary>
        public string FormatNumber(string Number, string defaut)
        {
            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            var Separateur = oldCI.NumberFormat.CurrencyDecimalSeparator;

            Number = Number.Replace(",", Separateur).Replace(".", Separateur);
            if (!IsNumeric(Number))
            {
                Number = defaut.Replace(",", Separateur).Replace(".", Separateur);
            }

            return Number;
        }

        /// <summary>
        /// Zone names are matched lowercased, so "ZoneTerme" reaches the zoneterme case. Any name
        /// not listed, such as "adresse", runs the address search. A new reader is opened per call
        /// and closed after the switch, and any exception ends in the message box below.
        /// </summary>
        void RempliCadre(string zone)
        {
            try
            {
                using (var Outils = new DalleTro())
                {
                    if (Methode == "IUM")
                    {
                        Outils.LocalOriginePDFPath = PdfPath.Replace(Path.GetFileName(PdfPath), "TmpIUM.pdf");
                    }

                    var Origin = new PdfReader(PdfPath);

                    // Length or search-mode code: 0 is up to the first space, -1 the first two
                    // words and -2 the first word of the line below. Another value is the one
                    // typed with the "sur" option. int.TryParse leaves 0 when the text is not an
                    // integer, which gives first-space mode.
                    var Lg = 0;
                    switch (zone.ToLower())
                    {
                        case "regroupement":
                            // A field reading "Aucun" in any casing means the data is not defined,
                            // so its result box is emptied instead of searched.
                            if (Outils.IsNull(txtRegroupement.Text, "aucun").ToLower() != "aucun")
                            {
                                if (!string.IsNullOrEmpty(txtLngRefGroupe.Text))
                                {
                                    int.TryParse(txtLngRefGroupe.Text, out Lg);
                                }

                                // "Adresse" means grouping by address, so there is no term to
                                // search and the result stays empty.
                                if (txtRegroupement.Text != "Adresse")
                                    txtResultRegroupement.Text = Outils.ChercheCodeRegroupementDansPdf(ref Origin,
                                        txtRegroupement.Text, Lg, 1, Methode);
                                else
                                    txtResultRegroupement.Text = "";
                            }
                            else
                            {
                                txtResultRegroupement.Text = "";
                            }

                            break;
                        case "reference":
                            if (Outils.IsNull(txtRefInterne.Text, "aucun").ToLower() != "aucun")
                            {
                                if (!string.IsNullOrEmpty(txtLngRefInterne.Text))
                                {
                                    int.TryParse(txtLngRefInterne.Text, out Lg);
                                }

                                txtResultReference.Text = Outils.ChercheCodeRegroupementDansPdf(ref Origin,
                                    txtRefInterne.Text, Lg, 1, Methode);
                            }
                            else
                            {
                                txtResultReference.Text = "";
                            }

                            break;
                        case "e-mail":
                            if (Outils.IsNull(txtEmail.Text, "aucun").ToLower() != "aucun")
                            {
                                // The e-mail search always uses length code 0 and reads no length
                                // box.
                                txtResultEmail.Text = Outils.ChercheCodeRegroupementDansPdf(ref Origin, txtEmail.Text,
                                    0, 1, Methode);
                            }
                            else
                            {
                                txtResultEmail.Text = "";
                            }

                            break;
                        case "mobile":
                            if (Outils.IsNull(txtMobile.Text, "aucun").ToLower() != "aucun")
                            {
                                if (!string.IsNullOrEmpty(txtLngMobile.Text))
                                {
                                    int.TryParse(txtLngMobile.Text, out Lg);
                                }

                                txtResultPortable.Text = Outils.ChercheCodeRegroupementDansPdf(ref Origin,
                                    txtMobile.Text, Lg, 1, Methode);
                            }
                            else
                            {
                                txtResultPortable.Text = "";
                            }

                            break;
                        case "zoneterme":
                            if (Outils.IsNull(tbZoneTerme.Text, "aucun").ToLower() != "aucun")
                            {
                                // The term is read from the drawn zone and written to
                                // tbTermeCherche. It is then mirrored into txtValeurCherchee, so a
                                // term break and a change-of-value break preview in the same box.
                                tbTermeCherche.Text = Outils.ChercheCodeRegroupementDansPdfParZone(ref Origin,
                                    tbZoneTerme.Text, 1, Methode);
                            }
                            else
                            {
                                tbTermeCherche.Text = "";
                            }

                            txtValeurCherchee.Text = tbTermeCherche.Text;
                            break;
                        case "zonevaleurcherchee":
                            if (Outils.IsNull(tbValeurChercheeChgmtValeur.Text, "aucun").ToLower() != "aucun")
                            {
                                if (!string.IsNullOrEmpty(tbLngChgmtValeur.Text))
                                {
                                    int.TryParse(tbLngChgmtValeur.Text, out Lg);
                                }

                                txtValeurCherchee.Text = Outils.ChercheCodeRegroupementDansPdf(ref Origin,
                                    tbValeurChercheeChgmtValeur.Text, Lg, 1, Methode);
                            }
                            else
                            {
                                txtValeurCherchee.Text = "";
                            }

                            break;
                        default:
                            //Adresse de livraison
                            string x1 = "0";
                            string y1 = "0";
                            string Width = "210";
                            string height = "297";
                            string txtAdr = txtAdresse.Text;
                            // Only text starting with "zone adresse" is decoded as coordinates. A
                            // "Zone (" text written in signature mode is passed on as typed text
                            // with whole-page bounds.
                            if (txtAdresse.Text.ToLower().StartsWith("zone adresse"))
                            {
                                // Keeps what follows the first '(' and drops the ')'. The parts
                                // are left, top, height, width as MouseUp writes them, so Width
                                // receives the height part and height the width part. A zone with
                                // fewer than four parts throws and ends in the message box.
                                var Temp = txtAdresse.Text.Split('(')[1].Replace(")", "");
                                x1 = Temp.Split(':')[0];
                                y1 = Temp.Split(':')[1];
                                Width = Temp.Split(':')[2];
                                height = Temp.Split(':')[3];
                                txtAdr = "";
                            }

                            var destinataire = new DestinataireCourrier();
                            // A part that does not parse falls back to the default given beside
                            // it. The call passes left, top, then the stored width and the stored
                            // height.
                            Outils.ChercheAdresseDansPdf(ref Origin, float.Parse(FormatNumber(x1, "105")),
                                float.Parse(FormatNumber(y1, "40")), float.Parse(FormatNumber(height, "105")),
                                float.Parse(FormatNumber(Width, "55")), 1, ref destinataire, "", "", Methode, txtAdr);
                            txtResultAdresse.Text = destinataire.DestAdrsLine1;
                            txtResultAdresse.Text += string.IsNullOrEmpty(destinataire.DestAdrsLine2)
                                ? ""
                                : Environment.NewLine + destinataire.DestAdrsLine2;
                            txtResultAdresse.Text += string.IsNullOrEmpty(destinataire.DestAdrsLine3)
                                ? ""
                                : Environment.NewLine + destinataire.DestAdrsLine3;
                            txtResultAdresse.Text += string.IsNullOrEmpty(destinataire.DestAdrsLine4)
                                ? ""
                                : Environment.NewLine + destinataire.DestAdrsLine4;
                            txtResultAdresse.Text += string.IsNullOrEmpty(destinataire.DestAdrsLine5)
                                ? ""
                                : Environment.NewLine + destinataire.DestAdrsLine5;
                            txtResultAdresse.Text += Environment.NewLine + destinataire.DestCP + " " + destinataire.DestCity;

                            destinataire = null;

                            break;

                    }
                    // The reader is released after every case so the next call can open the file
                    // again.
                    Origin.Close();
                    Origin.Dispose();
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Refreshes every preview, for example after the search method changes. RempliCadre
        /// catches its own errors, so one failing field does not stop the others.
        /// </summary>
        private void RempliAllCadre()
        {
            try
            {
                RempliCadre("regroupement");
                RempliCadre("reference");
                RempliCadre("e-mail");
                RempliCadre("mobile");
                RempliCadre("adresse");
                RempliCadre("ZoneTerme");
                RempliCadre("zonevaleurcherchee");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void frmZoneAdresse_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling or closing the window puts the fields back as they were at load. Only
            // btnValider_Click sets Save to skip this.
            if (!Save)
            {
                txtRegroupement.Text = _CancelRegroupement;
                txtRefInterne.Text = _CancelRefInterne;
                txtEmail.Text = _CancelEmail;
                txtMobile.Text = _CancelMobile;
                txtAdresse.Text = _CancelAdresse;

                cboTypeRupture.SelectedValue = _CancelRuptureTypeValue;
                tbNbPages.Text = _CancelRuptureNbPages;
                tbTermeCherche.Text = _CancelRuptureTermeCherche;
                tbZoneTerme.Text = _CancelRuptureZoneTerme;
                tbValeurChercheeChgmtValeur.Text = _CancelRuptureChgmtValeur;
                tbLngChgmtValeur.Text = _CancelRuptureLngChgmtValeur;
                txtCritereRupture.Text = _CancelRuptureCritere;
            }

            // Runs on every close, saved or not, so the viewer lets go of the document.
            PdfViewer.UnloadDocument();
        }

        /// <summary>
        /// The method switch changes how every value is extracted, so all previews are recomputed.
        /// </summary>
        private void chkMethode_Click(object sender, EventArgs e)
        {
            if (chkMethode.Checked)
            {
                Methode = "IUM";
            }
            else
            {
                Methode = "Simple";
            }

            RempliAllCadre();
        }

        private bool IsNumericFloat(string Texte)
        {
            float x;

            return float.TryParse(FormatNumber(Texte, "0"), out x); //check it's a number
        }

        private void PdfViewer_MouseDown(object sender, MouseEventArgs e)
        {
            // Both corners start at the press point, so a click without movement gives a 0 × 0
            // frame, which MouseUp treats as a reset.
            currentPos = startPos = e.Location;
            drawing = true;
        }

        private void PdfViewer_MouseMove(object sender, MouseEventArgs e)
        {
            currentPos = e.Location;
            // Repaints only while dragging, so Paint can draw the frame as it grows.
            if (drawing) PdfViewer.Invalidate();
        }

        private void PdfViewer_MouseUp(object sender, MouseEventArgs e)
        {
            // Detached first in both modes, so one release ends the definition. The next
            // definition attaches it again.
            PdfViewer.MouseUp -= PdfViewer_MouseUp;

            if (drawing)
            {
                // Drawing ends with this release, so the next drag needs Tracer again.
                PdfViewer.MouseDown -= PdfViewer_MouseDown;
                PdfViewer.MouseMove -= PdfViewer_MouseMove;
                string LaZone = "";
                Graphics graphics = this.CreateGraphics();
                drawing = false;
                currentPos = e.Location;

                Rectangle rect = getRectangle();
                if (rect.Width > 0 && rect.Height > 0)
                {
                    rectangles.Add(rect);
                    Typerectangles.Add(TracageEnCours);

                    // Stored as left:top:height:width in whole millimetres, with the closing ')'
                    // added here. Rectangle (283,142) with size 170 × 57 gives 100:50:20:60.
                    LaZone = Math.Round(Utilities.PointsToMillimeters(rect.Left), 0) + ":" +
                             Math.Round(Utilities.PointsToMillimeters(rect.Top), 0) + ":" +
                             Math.Round(Utilities.PointsToMillimeters(rect.Height), 0) + ":" +
                             Math.Round(Utilities.PointsToMillimeters(rect.Width), 0) + ")";

                    // The prefix tells RempliCadre and DessineCadre that the text is a zone. "Zone
                    // adresse (" is the only prefix the address search decodes as coordinates. The
                    // name and unmatched buttons write "Zone (" to txtAdresse.
                    switch (ActiveRecherche.Name)
                    {
                        case "btnDefinirRegroupement":
                            txtRegroupement.Text = LaZone = "Zone regroupement (" + LaZone;
                            break;
                        case "btnDefinirRefInterne":
                            txtRefInterne.Text = LaZone = "Zone référence (" + LaZone;
                            break;
                        case "btnDefinirEmail":
                            txtEmail.Text = LaZone = "Zone e-mail (" + LaZone;
                            break;
                        case "btnDefinirPortable":
                            txtMobile.Text = LaZone = "Zone mobile (" + LaZone;
                            break;
                        case "btnDefinirChgmtValeur":
                            tbValeurChercheeChgmtValeur.Text = LaZone = "Zone (" + LaZone;
                            break;
                        case "btnDefinirZoneTerme":
                            tbZoneTerme.Text = LaZone = "Zone (" + LaZone;
                            break;
                        case "btnDefinirAdresse":
                            txtAdresse.Text = LaZone = "Zone adresse (" + LaZone;
                            break;
                        case "btnDefinirNomPrenom":
                            txtAdresse.Text = LaZone = "Zone (" + LaZone;
                            break;
                        default:
                            txtAdresse.Text = LaZone = "Zone (" + LaZone;
                            break;
                    }
                }
                else
                {
                    // si on drag pas on restore tout à zéro sur la zone en cours
                    switch (ActiveRecherche.Name)
                    {
                        case "btnDefinirRegroupement":
                            txtRegroupement.Text = "Aucun";
                            txtRegroupement.Enabled = true;
                            break;
                        case "btnDefinirRefInterne":
                            txtRefInterne.Text = "Aucun";
                            txtRefInterne.Enabled = true;
                            break;
                        case "btnDefinirEmail":
                            txtEmail.Text = "Aucun";
                            txtEmail.Enabled = true;
                            break;
                        case "btnDefinirPortable":
                            txtMobile.Text = "Aucun";
                            txtMobile.Enabled = true;
                            break;
                        case "btnDefinirChgmtValeur":
                            tbValeurChercheeChgmtValeur.Text = "Aucun";
                            tbValeurChercheeChgmtValeur.Enabled = true;
                            break;
                        case "btnDefinirZoneTerme":
                            tbZoneTerme.Text = "";
                            break;
                        default:
                            txtAdresse.Text = _CancelAdresse;
                            if (!string.IsNullOrEmpty(_CancelAdresse))
                            {
                                using (var Outils = new DalleTro())
                                {
                                    string[] TabZone = Outils.DecodeZone(_CancelAdresse);
                                    LaZone = TabZone[0] + ":" + TabZone[1] + ":" + TabZone[2] + ":" + TabZone[3];
                                }
                                DessineCadre();
                            }
                            break;

                    }
                }
                // Repaints so the finished frame, or the reset, shows at once.
                PdfViewer.Invalidate();
            }
            else
            {

                //on copie coller
                string leTxt = string.IsNullOrEmpty(PdfViewer.Document.Selection.GetSelectedText())
                    ? "Aucun"
                    : PdfViewer.Document.Selection.GetSelectedText();
                switch (ActiveRecherche.Name)
                {
                    case "btnDefinirRegroupement":
                        txtRegroupement.Text = leTxt;
                        break;
                    case "btnDefinirRefInterne":
                        txtRefInterne.Text = leTxt;
                        break;
                    case "btnDefinirEmail":
                        txtEmail.Text = leTxt;
                        break;
                    case "btnDefinirPortable":
                        txtMobile.Text = leTxt;
                        break;
                    case "btnDefinirChgmtValeur":
                        tbValeurChercheeChgmtValeur.Text = leTxt;
                        break;
                    default:
                        txtAdresse.Text = leTxt;
                        break;
                }
            }

            // Undoes what Tracer locked during the drag, in both modes.
            pnlCourrier.Enabled = true;
            btnValider.Enabled = true;
            PdfViewer.ViewerMode = FixedDocumentViewerMode.TextSelection;
            Cursor.Current = Cursors.Default;
        }

        private void PdfViewer_Paint(object sender, PaintEventArgs e)
        {
            // Stored frames are drawn with the pen at the same index, then the frame being dragged
            // is drawn on top.
            if (rectangles.Count > 0)
            {
                for (var i = 0; i < rectangles.Count; i++)
                {
                    e.Graphics.DrawRectangle(Typerectangles[i], rectangles[i]);
                }
            }

            if (drawing) e.Graphics.DrawRectangle(TracageEnCours, getRectangle());
        }

        /// <summary>
        /// Works like Tracer but matches button names starting with "btnTracer", has no term or
        /// change-of-value case, and leaves the target box enabled.
        /// </summary>
        private void btnTracer_Click(object sender, EventArgs e)
        {
            pnlCourrier.Enabled = false;
            btnValider.Enabled = false;
            PdfViewer.ViewerMode = FixedDocumentViewerMode.None;
            switch (ActiveRecherche.Name)
            {
                case "btnTracerRegroupement":
                    TracageEnCours = new Pen(Color.Red, 1);
                    txtRegroupement.Text = "";
                    break;
                case "btnTracerRefInterne":
                    TracageEnCours = new Pen(Color.Blue, 1);
                    txtRefInterne.Text = "";
                    break;
                case "btnTracerEmail":
                    TracageEnCours = new Pen(Color.Green, 1);
                    txtEmail.Text = "";
                    break;
                case "btnTracerPortable":
                    TracageEnCours = new Pen(Color.Gray, 1);
                    txtMobile.Text = "";
                    break;
                default:
                    TracageEnCours = new Pen(Color.Black, 1);
                    txtAdresse.Text = "";
                    break;
            }

            DessineCadre();

            PdfViewer.MouseDown += PdfViewer_MouseDown;
            PdfViewer.MouseUp += PdfViewer_MouseUp;
            PdfViewer.MouseMove += PdfViewer_MouseMove;
        }

        /// <summary>
        /// Enters draw mode. The form and Validate stay locked until MouseUp. Viewer mode None
        /// stops the drag from selecting text. The target box is cleared before DessineCadre, so
        /// that field's old frame is dropped. Only then are the three mouse handlers attached.
        /// </summary>
        private void Tracer()
        {
            pnlCourrier.Enabled = false;
            btnValider.Enabled = false;
            PdfViewer.ViewerMode = FixedDocumentViewerMode.None;
            switch (ActiveRecherche.Name)
            {
                case "btnDefinirRegroupement":
                    TracageEnCours = new Pen(Color.Red, 1);
                    txtRegroupement.Text = "";
                    txtRegroupement.Enabled = false;
                    break;
                case "btnDefinirRefInterne":
                    TracageEnCours = new Pen(Color.Blue, 1);
                    txtRefInterne.Text = "";
                    txtRefInterne.Enabled = false;
                    break;
                case "btnDefinirEmail":
                    TracageEnCours = new Pen(Color.Green, 1);
                    txtEmail.Text = "";
                    txtEmail.Enabled = false;
                    break;
                case "btnDefinirPortable":
                    TracageEnCours = new Pen(Color.Gray, 1);
                    txtMobile.Text = "";
                    txtMobile.Enabled = false;
                    break;
                case "btnDefinirZoneTerme":
                    TracageEnCours = new Pen(Color.Violet, 1);
                    tbZoneTerme.Text = "";
                    tbZoneTerme.Enabled = false;
                    break;
                case "btnDefinirChgmtValeur":
                    TracageEnCours = new Pen(Color.Orange, 1);
                    tbValeurChercheeChgmtValeur.Text = "";
                    tbValeurChercheeChgmtValeur.Enabled = false;
                    break;
                default:
                    TracageEnCours = new Pen(Color.Black, 1);
                    txtAdresse.Text = "";
                    txtAdresse.Enabled = false;
                    break;
            }

            DessineCadre();

            PdfViewer.MouseDown += PdfViewer_MouseDown;
            PdfViewer.MouseUp += PdfViewer_MouseUp;
            PdfViewer.MouseMove += PdfViewer_MouseMove;
        }

        /// <summary>
        /// Enters copy mode. Only MouseUp is attached, so the release reads the selection. A box
        /// disabled because it held a zone is reset to "Aucun" and re-enabled. An enabled box keeps
        /// its text until the release overwrites it.
        /// </summary>
        private void CopierColler()
        {

            PdfViewer.ViewerMode = FixedDocumentViewerMode.TextSelection;

            PdfViewer.MouseUp += PdfViewer_MouseUp;

            switch (ActiveRecherche.Name)
            {
                case "btnDefinirRegroupement":
                    txtRegroupement.Text = txtRegroupement.Enabled ? txtRegroupement.Text : "Aucun";
                    txtRegroupement.Enabled = true;
                    break;
                case "btnDefinirRefInterne":
                    txtRefInterne.Text = txtRefInterne.Enabled ? txtRefInterne.Text : "Aucun";
                    txtRefInterne.Enabled = true;
                    break;
                case "btnDefinirEmail":
                    txtEmail.Text = txtEmail.Enabled ? txtEmail.Text : "Aucun";
                    txtEmail.Enabled = true;
                    break;
                case "btnDefinirPortable":
                    txtMobile.Text = txtMobile.Enabled ? txtMobile.Text : "Aucun";
                    txtMobile.Enabled = true;
                    break;
                case "btnDefinirChgmtValeur":
                    tbValeurChercheeChgmtValeur.Text = tbValeurChercheeChgmtValeur.Enabled ? tbValeurChercheeChgmtValeur.Text : "Aucun";
                    tbValeurChercheeChgmtValeur.Enabled = true;
                    // The change-of-value preview shows the copied term directly, and is emptied
                    // when the field reads "Aucun".
                    txtValeurCherchee.Text = tbValeurChercheeChgmtValeur.Text != "Aucun" ? tbValeurChercheeChgmtValeur.Text : "";
                    break;
                default:
                    txtAdresse.Text = txtAdresse.Enabled ? txtAdresse.Text : "Aucun";
                    txtAdresse.Enabled = true;
                    break;
            }
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // A fixed page-count break needs a page count. The test compares text, so only an
            // empty box or exactly "0" is rejected.
            if ((cboTypeRupture.SelectedValue as string) == "PAGE")
            {
                if (string.IsNullOrEmpty(tbNbPages.Text) || tbNbPages.Text == "0")
                {
                    MessageBox.Show("Veuillez renseigner un nombre de pages fixe pour la rupture.", "Zenrevio Office",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    tbNbPages.Focus();
                    return;
                }
            }
            // Must be set before Close so frmZoneAdresse_FormClosing keeps the edited values
            // instead of restoring the snapshots.
            Save = true;
            Close();
        }

        private void DessineCadre()
        {
            // Frames are rebuilt from scratch from every plain TextBox whose text starts with
            // "zone" and holds a '('. The exact type test leaves out derived boxes. rectangles and
            // Typerectangles stay index-aligned, which PdfViewer_Paint relies on.
            rectangles.Clear();
            Typerectangles.Clear();
            Pen Laligne;
            bool AjoutAuCadre = true;
            foreach (var x in AllTextBoxControls(this))
            {
                if (x.GetType() == typeof(TextBox))
                {
                    if (x.Text.ToLower().StartsWith("zone") && x.Text.Contains("("))
                    {
                        // Reset for each box, because a box that is not framed sets it to false.
                        AjoutAuCadre = true;
                        var Temp = x.Text.Split('(')[1].Replace(")", "");
                        // Parts are read in the stored order: left, top, height, width. A part
                        // that isn't a number becomes 0. Rounding to whole millimetres and then
                        // truncating to int can shift a redrawn frame by a few points: 100 pt is
                        // saved as 35 mm, which comes back as 99.2 pt and is drawn at 99. A zone
                        // is expected to hold four ':'-separated parts after its '('.
                        int X = (int)Utilities.MillimetersToPoints(float.Parse(FormatNumber(Temp.Split(':')[0], "0")));
                        int Y = (int)Utilities.MillimetersToPoints(float.Parse(FormatNumber(Temp.Split(':')[1], "0")));
                        int height = (int)Utilities.MillimetersToPoints(float.Parse(FormatNumber(Temp.Split(':')[2], "0")));
                        int width = (int)Utilities.MillimetersToPoints(float.Parse(FormatNumber(Temp.Split(':')[3], "0")));

                        // The colour follows the box, matching the pens Tracer uses. The term and
                        // change-of-value zones are framed through txtCritereRupture, which
                        // mirrors them: orange for CHGMT_VALEUR, violet for TERME, and no frame
                        // for any other break type.
                        switch (x.Name)
                        {
                            case "txtRegroupement":
                                Laligne = new Pen(Color.Red, 1);
                                break;
                            case "txtRefInterne":
                                Laligne = new Pen(Color.Blue, 1);
                                break;
                            case "txtEmail":
                                Laligne = new Pen(Color.Green, 1);
                                break;
                            case "txtMobile":
                                Laligne = new Pen(Color.Gray, 1);

                                break;
                            case "txtCritereRupture":
                                switch (cboTypeRupture.SelectedValue as string)
                                {
                                    case "CHGMT_VALEUR":
                                        Laligne = new Pen(Color.Orange, 1);
                                        break;
                                    case "TERME":
                                        Laligne = new Pen(Color.Violet, 1);
                                        break;
                                    default:
                                        Laligne = new Pen(Color.White, 1);
                                        AjoutAuCadre = false;
                                        break;
                                }

                                break;
                            case "txtAdresse":
                                Laligne = new Pen(Color.Black, 1);
                                break;
                            default:
                                Laligne = new Pen(Color.White, 1);
                                AjoutAuCadre = false;
                                break;
                        }

                        if (AjoutAuCadre)
                        {
                            // Rectangle takes x, y, width, height, while the zone text holds
                            // height before width.
                            rectangles.Add(new Rectangle(X, Y, width, height));
                            Typerectangles.Add(Laligne);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth-first. Each child's nested text boxes are listed before the
        /// child itself. Only controls whose exact type is TextBox are kept, and this order sets
        /// the order frames are painted in.
        /// </summary>
        private List<Control> AllTextBoxControls(Control parent)
        {
            var col = new List<Control>();
            foreach (Control c in parent.Controls)
            {
                foreach (Control j in AllTextBoxControls(c))
                {
                    if (j.GetType() == typeof(TextBox))
                    {
                        col.Add(j);
                    }
                }

                if (c.GetType() == typeof(TextBox))
                {
                    col.Add(c);
                }
            }

            return col;
        }

        /// <summary>
        /// Moves to PageNum once the viewer reports the document loaded, with the same loop as in
        /// Load.
        /// </summary>
        private void PdfViewer_DocumentLoaded(object sender, EventArgs e)
        {
            var i = 1;
            while (PageNum > i)
            {
                PdfViewer.PageDown();
                i++;
            }
        }

        private void txtRegroupement_TextChanged(object sender, EventArgs e)
        {
            // The length panel is shown only for a typed term. It is hidden for a zone, "Adresse",
            // "Aucun" or an empty box, since those have no word count to pick.
            pnlNbCaractereRegroupement.Visible = !txtRegroupement.Text.ToLower().Contains("zone") &&
                                                 !(txtRegroupement.Text.ToLower() == "adresse") &&
                                                 !(txtRegroupement.Text.ToLower() == "aucun") &&
                                                 !(txtRegroupement.Text.ToLower() == "");

            // Shows the mode for the stored length code. An empty code is set to "0", first-space
            // mode. Any value other than 0, -1 and -2 shows "sur".
            switch (txtLngRefGroupe.Text)
            {
                case "0":
                    cboTypeRechercheGroupe.Text = "jusqu'au 1er espace";
                    break;
                case "-1":
                    cboTypeRechercheGroupe.Text = "les deux premiers mots";
                    break;
                case "-2":
                    cboTypeRechercheGroupe.Text = "le 1er mot de la ligne du dessous";
                    break;
                case "":
                    cboTypeRechercheGroupe.Text = "jusqu'au 1er espace";
                    txtLngRefGroupe.Text = "0";
                    break;
                default:
                    cboTypeRechercheGroupe.Text = "sur";
                    break;
            }

            RempliCadre("regroupement");

            // True for anything but "aucun" or empty, so a zone or "Adresse" also counts as a set
            // grouping.
            var RegroupementParametrer = txtRegroupement.Text.ToLower() != "aucun" && txtRegroupement.Text.ToLower() != "";
            AffecteRegroupementSurRupture(RegroupementParametrer);
        }

        /// <summary>
        /// Affectation du parametrage regroupement sur rupture.
        /// </summary>
        /// <param name="RegroupementParametrer">Regroupement paramétré</param>
        private void AffecteRegroupementSurRupture(bool RegroupementParametrer)
        {
            // For a non-principal document only, a set grouping forces the break: "Adresse" gives
            // ADRESSE, and any other grouping gives CHGMT_VALEUR with its term, mode and length
            // copied. The first else below belongs to the "adresse" test and the second to
            // RegroupementParametrer. Clearing the grouping restores the break snapshot.
            if (!IsDocumentPrincipal)
            {
                if (RegroupementParametrer)
                    if (txtRegroupement.Text.ToLower() == "adresse")
                    {
                        cboTypeRupture.SelectedValue = "ADRESSE";
                    }
                    else
                    {
                        cboTypeRupture.SelectedValue = "CHGMT_VALEUR";
                        tbValeurChercheeChgmtValeur.Text = txtRegroupement.Text;
                        cboTypeRechercheRuptureChgmtValeur.Text = cboTypeRechercheGroupe.Text;
                        tbLngChgmtValeur.Text = txtLngRefGroupe.Text;
                    }
                else
                {
                    cboTypeRupture.SelectedValue = _CancelRuptureTypeValue;
                    tbNbPages.Text = _CancelRuptureNbPages;
                    tbTermeCherche.Text = _CancelRuptureTermeCherche;
                    tbZoneTerme.Text = _CancelRuptureZoneTerme;
                    tbValeurChercheeChgmtValeur.Text = _CancelRuptureChgmtValeur;
                    tbLngChgmtValeur.Text = _CancelRuptureLngChgmtValeur;
                    txtCritereRupture.Text = _CancelRuptureCritere;

                }


                // The break controls stay locked while the grouping decides the break, and are
                // unlocked once it is cleared.
                cboTypeRupture.Enabled = !RegroupementParametrer;
                tbValeurChercheeChgmtValeur.Enabled = !RegroupementParametrer;
                cboTypeRechercheRuptureChgmtValeur.Enabled = !RegroupementParametrer;
                tbLngChgmtValeur.Enabled = !RegroupementParametrer;
            }
        }

        /// <summary>
        /// Closes without setting Save, so FormClosing restores the snapshots.
        /// </summary>
        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtRefInterne_TextChanged(object sender, EventArgs e)
        {
            // Same panel rule as for the grouping term. A reference has no link to the break
            // settings.
            pnlNbCaractereRef.Visible = !txtRefInterne.Text.ToLower().Contains("zone") &&
                                        !(txtRefInterne.Text.ToLower() == "adresse") &&
                                        !(txtRefInterne.Text.ToLower() == "aucun") &&
                                        !(txtRefInterne.Text.ToLower() == "");

            switch (txtLngRefInterne.Text)
            {
                case "0":
                    cboTypeRechercheRef.Text = "jusqu'au 1er espace";
                    break;
                case "-1":
                    cboTypeRechercheRef.Text = "les deux premiers mots";
                    break;
                case "-2":
                    cboTypeRechercheRef.Text = "le 1er mot de la ligne du dessous";
                    break;
                case "":
                    cboTypeRechercheRef.Text = "jusqu'au 1er espace";
                    txtLngRefInterne.Text = "0";
                    break;
                default:
                    cboTypeRechercheRef.Text = "sur";
                    break;
            }

            RempliCadre("reference");
        }

        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            // The e-mail has no length or mode, so only the preview is refreshed.
            RempliCadre("e-mail");
        }

        private void txtMobile_TextChanged(object sender, EventArgs e)
        {
            pnlNbCaractereMobile.Visible = false;
            // Same rule as for the grouping term: the length panel is shown only for a typed
            // mobile term.
            pnlNbCaractereMobile.Visible = !txtMobile.Text.ToLower().Contains("zone") &&
                                           !(txtMobile.Text.ToLower() == "adresse") &&
                                           !(txtMobile.Text.ToLower() == "aucun") &&
                                           !(txtMobile.Text.ToLower() == "");
            switch (txtLngMobile.Text)
            {
                case "0":
                    cboTypeRechercheMobile.Text = "jusqu'au 1er espace";
                    break;
                case "-1":
                    cboTypeRechercheMobile.Text = "les deux premiers mots";
                    break;
                case "-2":
                    cboTypeRechercheMobile.Text = "le 1er mot de la ligne du dessous";
                    break;
                case "":
                    cboTypeRechercheMobile.Text = "jusqu'au 1er espace";
                    txtLngMobile.Text = "0";
                    break;
                default:
                    cboTypeRechercheMobile.Text = "sur";
                    break;
            }

            RempliCadre("mobile");
        }

        private void txtAdresse_TextChanged(object sender, EventArgs e)
        {
            // Only a zone containing a decimal separator is rewritten. Each part is multiplied by
            // 10 and rounded, so a part read as 10.5 becomes 105. The rewritten text has no '.' or
            // ',', so the TextChanged it raises skips this branch. RempliCadre("adresse")
            // therefore runs once in that nested call and once below. Parts are parsed after
            // FormatNumber turns '.' and ',' into the culture's separator, and a part that fails
            // becomes 0. Text starting with "zone" without a '(' is not a zone and stays as it is.
            if (txtAdresse.Text.Contains(".") || txtAdresse.Text.Contains(","))
            {
                if (txtAdresse.Text.ToLower().StartsWith("zone") && txtAdresse.Text.Contains("("))
                {
                    var Temp = txtAdresse.Text.Split('(')[1].Replace(")", "");
                    float x = 0;
                    float.TryParse(FormatNumber(Temp.Split(':')[0], "0"), out x);
                    float y = 0;
                    float.TryParse(FormatNumber(Temp.Split(':')[1], "0"), out y);
                    float width = 0;
                    float.TryParse(FormatNumber(Temp.Split(':')[2], "0"), out width);
                    float height = 0;
                    float.TryParse(FormatNumber(Temp.Split(':')[3], "0"), out height);

                    // The signature prefix "Zone (" is not decoded by the address search. The
                    // "Zone adresse (" prefix is decoded as coordinates. Parts keep their
                    // positions.
                    if (IsSignature)
                    {
                        txtAdresse.Text = "Zone (" + Math.Round(x * 10, 0) +
                                               ":" + Math.Round(y * 10, 0) + ":" + Math.Round(width * 10, 0) +
                                               ":" + Math.Round(height * 10, 0) + ")";
                    }
                    else
                    {
                        txtAdresse.Text = "Zone adresse (" + Math.Round(x * 10, 0) +
                                          ":" + Math.Round(y * 10, 0) + ":" + Math.Round(width * 10, 0) +
                                          ":" + Math.Round(height * 10, 0) + ")";
                    }
                }
            }

            RempliCadre("adresse");
        }

        private void btnDefinirAdresse_Click(object sender, EventArgs e)
        {
            // The address button becomes the active definition itself and goes straight to draw
            // mode without a menu.
            ActiveRecherche = (RadSplitButton)sender;
            Tracer();
        }

        /// <summary>
        /// The field is enabled only when its snapshot held no zone. A box that opened with "Zone
        /// e-mail (…)" stays disabled showing "Aucun" after a delete.
        /// </summary>
        private void btnSupprimerRegroupement_Click(object sender, EventArgs e)
        {
            txtRegroupement.Text = "Aucun";
            txtRegroupement.Enabled = !_CancelRegroupement.ToLower().Contains("zone");
        }

        private void btnSupprimerRefInterne_Click(object sender, EventArgs e)
        {
            txtRefInterne.Text = "Aucun";
            txtRefInterne.Enabled = !_CancelRefInterne.ToLower().Contains("zone");
        }

        private void btnSupprimerEmail_Click(object sender, EventArgs e)
        {
            txtEmail.Text = "Aucun";
            txtEmail.Enabled = !_CancelEmail.ToLower().Contains("zone");
        }

        private void btnSupprimerPortable_Click(object sender, EventArgs e)
        {
            txtMobile.Text = "Aucun";
            txtMobile.Enabled = !_CancelMobile.ToLower().Contains("zone");
        }

        private void cboTypeRechercheGroupe_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the chosen mode back to its length code, the reverse of the mapping in
            // txtRegroupement_TextChanged. "sur" keeps the current code, or 0 when empty, and
            // shows the box for typing a number.
            pnlNbCaractGroupe.Visible = cboTypeRechercheGroupe.Text.ToLower() == "sur";
            switch (cboTypeRechercheGroupe.Text)
            {
                case "jusqu'au 1er espace":
                    txtLngRefGroupe.Text = "0";
                    break;
                case "les deux premiers mots":
                    txtLngRefGroupe.Text = "-1";
                    break;
                case "le 1er mot de la ligne du dessous":
                    txtLngRefGroupe.Text = "-2";
                    break;
                default:
                    if (string.IsNullOrEmpty(txtLngRefGroupe.Text))
                    {
                        txtLngRefGroupe.Text = "0";
                    }
                    break;
            }

            // The mode and length are copied into the break settings for a non-principal document,
            // so the link is reapplied.
            var RegroupementParametrer = txtRegroupement.Text.ToLower() != "aucun" && txtRegroupement.Text.ToLower() != "";
            AffecteRegroupementSurRupture(RegroupementParametrer);
        }

        private void cboTypeRechercheRef_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mode-to-code mapping as for the grouping, without the break link.
            pnlNbCaractRef.Visible = cboTypeRechercheRef.Text.ToLower() == "sur";
            switch (cboTypeRechercheRef.Text)
            {
                case "jusqu'au 1er espace":
                    txtLngRefInterne.Text = "0";
                    break;
                case "les deux premiers mots":
                    txtLngRefInterne.Text = "-1";
                    break;
                case "le 1er mot de la ligne du dessous":
                    txtLngRefInterne.Text = "-2";
                    break;
                default:
                    if (string.IsNullOrEmpty(txtLngRefInterne.Text))
                    {
                        txtLngRefInterne.Text = "0";
                    }
                    break;
            }
        }

        private void cboTypeRechercheMobile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mode-to-code mapping, applied to the mobile or SIRET length.
            pnlNbCaractMobile.Visible = cboTypeRechercheMobile.Text.ToLower() == "sur";
            switch (cboTypeRechercheMobile.Text)
            {
                case "jusqu'au 1er espace":
                    txtLngMobile.Text = "0";
                    break;
                case "les deux premiers mots":
                    txtLngMobile.Text = "-1";
                    break;
                case "le 1er mot de la ligne du dessous":
                    txtLngMobile.Text = "-2";
                    break;
                default:
                    if (string.IsNullOrEmpty(txtLngMobile.Text))
                    {
                        txtLngMobile.Text = "0";
                    }
                    break;
            }
        }

        private void txtLngRefGroupe_TextChanged(object sender, EventArgs e)
        {
            // A new length changes both the grouping preview and, for a non-principal document,
            // the copied break length.
            RempliCadre("regroupement");
            var RegroupementParametrer = txtRegroupement.Text.ToLower() != "aucun" && txtRegroupement.Text.ToLower() != "";
            AffecteRegroupementSurRupture(RegroupementParametrer);
        }

        private void txtLngRefInterne_TextChanged(object sender, EventArgs e)
        {
            RempliCadre("reference");
        }

        private void txtLngMobile_TextChanged(object sender, EventArgs e)
        {
            RempliCadre("mobile");
        }

        private void cboTypeRupture_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selValue = cboTypeRupture.SelectedValue as string;
            // SelectedValue can be null while the combo is being bound, and that case is ignored.
            if (null != selValue)
            {
                // Every detail panel is hidden and the criterion emptied first. The selected type
                // then shows its panel and mirrors its field into txtCritereRupture. ADRESSE
                // leaves the criterion empty, and AUCUNE only shows a warning.
                pnlRuptureDetailsPage.Visible = false;
                pnlValeurChercher.Visible = false;
                pnlNbCaractereRuptureChgmtValeur.Visible = false;
                pnlRuptureDetailsTerme.Visible = false;
                txtCritereRupture.Text = "";
                lblAvertissementRupture.Visible = false;
                switch (selValue)
                {
                    case "PAGE":
                        pnlRuptureDetailsPage.Visible = true;
                        txtCritereRupture.Text = tbNbPages.Text;
                        break;
                    case "CHGMT_VALEUR":
                        pnlValeurChercher.Visible = true;
                        pnlNbCaractereRuptureChgmtValeur.Visible = !tbValeurChercheeChgmtValeur.Text.ToLower().Contains("zone") && !(tbValeurChercheeChgmtValeur.Text.ToLower() == "adresse") && !(tbValeurChercheeChgmtValeur.Text.ToLower() == "aucun") && !(tbValeurChercheeChgmtValeur.Text.ToLower() == "");
                        txtCritereRupture.Text = tbValeurChercheeChgmtValeur.Text;
                        break;
                    case "TERME":
                        pnlRuptureDetailsTerme.Visible = true;
                        txtCritereRupture.Text = tbZoneTerme.Text;
                        break;
                    case "AUCUNE":
                        lblAvertissementRupture.Visible = true;
                        break;
                    default:
                        break;
                }
                // The txtCritereRupture frame depends on the break type, so the frames are rebuilt
                // after the criterion changes.
                DessineCadre();
            }
        }

        private void tbValeurChercheeChgmtValeur_TextChanged(object sender, EventArgs e)
        {
            // The length panel is shown only for a typed term. The box is locked when it holds a
            // zone, as in Load.
            pnlNbCaractereRuptureChgmtValeur.Visible = !tbValeurChercheeChgmtValeur.Text.ToLower().Contains("zone") &&
                                                       !(tbValeurChercheeChgmtValeur.Text.ToLower() == "adresse") &&
                                                       !(tbValeurChercheeChgmtValeur.Text.ToLower() == "aucun") &&
                                                       !(tbValeurChercheeChgmtValeur.Text.ToLower() == "");

            switch (tbLngChgmtValeur.Text)
            {
                case "0":
                    cboTypeRechercheRuptureChgmtValeur.Text = "jusqu'au 1er espace";
                    break;
                case "-1":
                    cboTypeRechercheRuptureChgmtValeur.Text = "les deux premiers mots";
                    break;
                case "-2":
                    cboTypeRechercheRuptureChgmtValeur.Text = "le 1er mot de la ligne du dessous";
                    break;
                case "":
                    cboTypeRechercheRuptureChgmtValeur.Text = "jusqu'au 1er espace";
                    tbLngChgmtValeur.Text = "0";
                    break;
                default:
                    cboTypeRechercheRuptureChgmtValeur.Text = "sur";
                    break;
            }


            tbValeurChercheeChgmtValeur.Enabled = !tbValeurChercheeChgmtValeur.Text.ToLower().Contains("zone");
            // The criterion mirrors the change-of-value field whatever break type is selected.
            txtCritereRupture.Text = tbValeurChercheeChgmtValeur.Text;
            RempliCadre("zonevaleurcherchee");
        }

        private void tbZoneTerme_TextChanged(object sender, EventArgs e)
        {
            // The criterion mirrors the term zone, so DessineCadre can frame it in violet when the
            // break type is TERME.
            txtCritereRupture.Text = tbZoneTerme.Text;
            RempliCadre("ZoneTerme");
        }

        private void btnSupprimerTerme_Click(object sender, EventArgs e)
        {
            // "Aucun" makes RempliCadre empty the found term and its preview.
            tbZoneTerme.Text = "Aucun";
        }

        private void btnSupprimerChgmtValeur_Click(object sender, EventArgs e)
        {
            tbValeurChercheeChgmtValeur.Text = "Aucun";
            // "Aucun" contains no "zone", so this always re-enables the box.
            tbValeurChercheeChgmtValeur.Enabled = !tbValeurChercheeChgmtValeur.Text.ToLower().Contains("zone");
        }

        private void cboTypeRechercheRuptureChgmtValeur_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mode-to-code mapping, written to the change-of-value length.
            pnlNbCaractValeurChercher.Visible = cboTypeRechercheRuptureChgmtValeur.Text.ToLower() == "sur";
            switch (cboTypeRechercheRuptureChgmtValeur.Text)
            {
                case "jusqu'au 1er espace":
                    tbLngChgmtValeur.Text = "0";
                    break;
                case "les deux premiers mots":
                    tbLngChgmtValeur.Text = "-1";
                    break;
                case "le 1er mot de la ligne du dessous":
                    tbLngChgmtValeur.Text = "-2";
                    break;
                default:
                    if (string.IsNullOrEmpty(tbLngChgmtValeur.Text))
                    {
                        tbLngChgmtValeur.Text = "0";
                    }
                    break;
            }
        }

        private void tbNbPages_TextChanged(object sender, EventArgs e)
        {
            // The criterion follows the page count whatever break type is selected.
            // cboTypeRupture_SelectedIndexChanged resets it when the type changes.
            txtCritereRupture.Text = tbNbPages.Text;
        }

        private void tbNbPages_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void tbLngChgmtValeur_TextChanged(object sender, EventArgs e)
        {
            // A new length changes what is read for the change-of-value term, so the preview is
            // recomputed.
            RempliCadre("zonevaleurcherchee");
        }
    }
}
