/*
 * Lets the user draw signature zones for the sender and up to three recipients on a PDF page and
 * keeps each zone as text, in millimetres, in a read-only text box. Clicking a Tracer button picks
 * the pen colour and the target box, clears that box and turns on the viewer's mouse handlers. A
 * drag then produces one rectangle, and mouse-up writes it back as text and turns the handlers off
 * again. DessineCadre rebuilds the rectangle list from the text boxes, and Paint draws that list
 * together with the rectangle still being dragged. PdfPath, PageNum and the box texts are read at
 * load; after closing, Save tells whether the edited texts were kept or the load-time texts were
 * put back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Rectangle = System.Drawing.Rectangle;

namespace DalleTro
{
    public partial class frmZoneSignature : Form
    {

        /// <summary>
        /// Tracer button of the current drawing; its Name decides which text box mouse-up writes.
        /// </summary>
        Button ActiveRecherche;

        public String PdfPath = "";
        public Boolean Save = false;
        /// <summary>
        /// Page to show, counted from 1; the viewer pages down PageNum - 1 times.
        /// </summary>
        public int PageNum = 1;
        /// <summary>
        /// Box texts saved at load, put back on close when Save is false.
        /// </summary>
        string _CancelSignatureExpediteur;
        string _CancelSignatureDestinataire1;
        string _CancelSignatureDestinataire2;
        string _CancelSignatureDestinataire3;

        public frmZoneSignature()
        {
            InitializeComponent();

            // A4 in points, truncated: 210 mm gives 595 and 297 mm gives 841, so the viewer is 615
            // wide and the form is 595 + 330 + 20 = 945 wide.
            int xLargeur = (int)(iTextSharp.text.Utilities.MillimetersToPoints((float)210));
            int yHauteur = (int)(iTextSharp.text.Utilities.MillimetersToPoints((float)297));

            this.PdfViewer.Height = yHauteur;
            this.PdfViewer.Width = xLargeur + 20;

            this.Height = yHauteur;
            this.Width = xLargeur + pnlSignature.Width + 20;
        }

        //Tracé
        Point startPos;
        /// <summary>
        /// Drag start and latest mouse position, in viewer client coordinates.
        /// </summary>
        Point currentPos;
        Boolean drawing;
        /// <summary>
        /// Pen for the zone being drawn, chosen by btnTracer_Click and stored with the rectangle on
        /// mouse-up.
        /// </summary>
        Pen TracageEnCours;

        /// <summary>
        /// Orders the corners so a drag in any direction gives a positive size, e.g. start (50,80)
        /// and current (20,100) give (20,80) with width 30 and height 20.
        /// </summary>
        Rectangle getRectangle()
        {
            Rectangle r = new Rectangle(Math.Min(startPos.X, currentPos.X),
           Math.Min(startPos.Y, currentPos.Y),
           Math.Abs(startPos.X - currentPos.X),
           Math.Abs(startPos.Y - currentPos.Y));
            return r;
        }

        //Variables formulaire
        public List<Rectangle> rectangles = new List<Rectangle>();
        /// <summary>
        /// Parallel to rectangles: entry i is the pen for rectangle i, so both lists must be added
        /// to and cleared together.
        /// </summary>
        public List<Pen> Typerectangles = new List<Pen>();

        private void frmZoneAdresse_Load(object sender, EventArgs e)
        {
            using (DalleTro Dll = new DalleTro())
            {
                // Runs before the snapshot, so any text set on the boxes here is also what
                // cancelling restores.
                Dll.Info(this);
            }

            // Drawing stays off until a Tracer button adds these handlers.
            this.PdfViewer.MouseDown -= new MouseEventHandler(PdfViewer_MouseDown);
            this.PdfViewer.MouseUp -= new MouseEventHandler(PdfViewer_MouseUp);
            this.PdfViewer.MouseMove -= new MouseEventHandler(PdfViewer_MouseMove);
            _CancelSignatureExpediteur = txtSignatureExpediteur.Text;
            _CancelSignatureDestinataire1 = txtSignatureDestinataire1.Text;
            _CancelSignatureDestinataire2 = txtSignatureDestinataire2.Text;
            _CancelSignatureDestinataire3 = txtSignatureDestinataire3.Text;

            this.PdfViewer.LoadDocument(this.PdfPath);
            // Builds rectangles from the box texts so existing zones appear when the form opens.
            this.DessineCadre();
            this.PdfViewer.Refresh();
            PdfViewer.ViewerMode = Telerik.WinControls.UI.FixedDocumentViewerMode.Continuous;

            Application.DoEvents();
            int i = 1;
            // Moves to the requested page, e.g. PageNum 3 gives two PageDown calls.
            while (this.PageNum > i)
            {
                this.PdfViewer.PageDown();
                i = i + 1;
            }
        }

        public Boolean IsNumeric(string s)
        {
            float output;
            return float.TryParse(s, out output);
        }

        /// <summary>
        /// Changes both ',' and '.' to the current culture's decimal separator, so "12.5" and
        /// "12,5" parse alike; text that still fails to parse is replaced by defaut, converted the
        /// same way.
        /// </summary>
        public string FormatNumber(string Number, string defaut)
        {
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            string sep = ci.NumberFormat.CurrencyDecimalSeparator;

            Number = Number.Replace(",", sep).Replace(".", sep);

            if (!IsNumeric(Number))
            {
                Number = defaut.Replace(",", sep).Replace(".", sep);
            }

            return Number;

        }

        private void frmZoneAdresse_FormClosing(object sender, FormClosingEventArgs e)
        {

            
            

             // Valider sets Save before closing; every other way of closing restores the load-time
             // texts.
             if (!this.Save ) {
                txtSignatureDestinataire1.Text = this._CancelSignatureDestinataire1;
                txtSignatureDestinataire2.Text = this._CancelSignatureDestinataire2;
                txtSignatureDestinataire3.Text = this._CancelSignatureDestinataire3;
                txtSignatureExpediteur.Text = this._CancelSignatureExpediteur;
             }
            
            this.PdfViewer.UnloadDocument();
        }

        private Boolean IsNumericFloat(String Texte)
        {
            float output;
            // FormatNumber swaps in "0" for text it cannot parse, and that value is what gets
            // parsed here.
            return float.TryParse(FormatNumber(Texte, "0"), out output);
        }

        private void PdfViewer_MouseDown(object sender, MouseEventArgs e)
        {
            // Start and current are the same point, so the rectangle stays empty until the mouse
            // moves.
            currentPos = startPos = e.Location;
            drawing = true;
        }

        private void PdfViewer_MouseMove(object sender, MouseEventArgs e)
        {
            currentPos = e.Location;
            // The repaint lets Paint draw the rectangle as it is being dragged.
            if (drawing) this.PdfViewer.Invalidate();
        }

        private void PdfViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (drawing)
            {

                // Removing the handlers limits each Tracer click to one rectangle.
                this.PdfViewer.MouseDown -= new MouseEventHandler(PdfViewer_MouseDown);
                this.PdfViewer.MouseUp -= new MouseEventHandler(PdfViewer_MouseUp);
                this.PdfViewer.MouseMove -= new MouseEventHandler(PdfViewer_MouseMove);
                String texte = "";
                Graphics g = this.CreateGraphics();
                drawing = false;
                currentPos = e.Location;
                Rectangle r = getRectangle();
                if (r.Width > 0 && r.Height > 0)
                {
                    rectangles.Add(r);
                    Typerectangles.Add(TracageEnCours);

                    // Viewer coordinates are treated as points and turned into millimetres rounded
                    // to 2 places, in left:top:height:width order: 100, 200, 50, 150 points give
                    // 35.28:70.56:17.64:52.92, with the culture's decimal separator.
                    texte = Math.Round((double)(iTextSharp.text.Utilities.PointsToMillimeters((float)r.Left)), 2) + ":" + Math.Round((double)(iTextSharp.text.Utilities.PointsToMillimeters((float)r.Top)), 2) + ":" + Math.Round((double)(iTextSharp.text.Utilities.PointsToMillimeters((float)r.Height)), 2) + ":" + Math.Round((double)(iTextSharp.text.Utilities.PointsToMillimeters((float)r.Width)), 2) + ")";

                    switch (ActiveRecherche.Name)
                    {
                        case "btnSignatureExpediteur":
                            // The "Zone ... (" prefix is what DessineCadre looks for when it reads
                            // the zone back.
                            txtSignatureExpediteur.Text = texte = "Zone expéditeur (" + texte;
                            break;
                        case "btnSignatureDestinataire1":
                            txtSignatureDestinataire1.Text = texte = "Zone destinataire 1 (" + texte;
                            break;
                        case "btnSignatureDestinataire2":
                            txtSignatureDestinataire2.Text = texte = "Zone destinataire 2 (" + texte;
                            break;
                        case "btnSignatureDestinataire3":
                            txtSignatureDestinataire3.Text = texte = "Zone destinataire 3 (" + texte;
                            break;
                        default:
                            txtSignatureExpediteur.Text = texte = "Zone adresse (" + texte;
                            break;

                    }
                }
                else
                {
                    // A zero-width or zero-height drag stores no rectangle and leaves the target
                    // box empty.
                    switch (ActiveRecherche.Name)
                    {
                        case "btnSignatureExpediteur":
                            txtSignatureExpediteur.Text = "";
                            break;
                        case "btnSignatureDestinataire1":
                            txtSignatureDestinataire1.Text = "";
                            break;
                        case "btnSignatureDestinataire2":
                            txtSignatureDestinataire2.Text = "";
                            break;
                        case "btnSignatureDestinataire3":
                            txtSignatureDestinataire3.Text = "";
                            break;

                    }

                }
                this.PdfViewer.Invalidate();
            }
            // Undoes btnTracer_Click's disabling and viewer mode so the panel and scrolling work
            // again.
            this.pnlSignature.Enabled = true;
            PdfViewer.ViewerMode = Telerik.WinControls.UI.FixedDocumentViewerMode.Continuous;
            Cursor.Current = Cursors.Default;
        }

        private void PdfViewer_Paint(object sender, PaintEventArgs e)
        {
            if (rectangles.Count > 0)
            {
                for (int i = 0; i < rectangles.Count; i++)
                {
                    e.Graphics.DrawRectangle(Typerectangles[i], rectangles[i]);
                }
            }

            // The zone being dragged is drawn on top of the stored ones with the current pen.
            if (drawing) e.Graphics.DrawRectangle(TracageEnCours, getRectangle());
        }
        private void btnTracer_Click(object sender, EventArgs e)
        {
            // The panel stays disabled until mouse-up, so only one zone can be drawn at a time.
            this.pnlSignature.Enabled = false;
            PdfViewer.ViewerMode = Telerik.WinControls.UI.FixedDocumentViewerMode.Default;
            // Every Tracer button shares this handler, and the sender's Name tells them apart.
            ActiveRecherche = (Button)sender;

            switch (ActiveRecherche.Name)
            {
                case "btnSignatureExpediteur":
                    TracageEnCours = new Pen(Color.Black, 1);
                    txtSignatureExpediteur.Text = "";
                    break;
                case "btnSignatureDestinataire1":
                    TracageEnCours = new Pen(Color.Red, 1);
                    txtSignatureDestinataire1.Text = "";
                    break;
                case "btnSignatureDestinataire2":
                    TracageEnCours = new Pen(Color.Blue, 1);
                    txtSignatureDestinataire2.Text = "";
                    break;
                case "btnSignatureDestinataire3":
                    TracageEnCours = new Pen(Color.Green, 1);
                    txtSignatureDestinataire3.Text = "";
                    break;
                default:
                    TracageEnCours = new Pen(Color.Black, 1);
                    txtSignatureExpediteur.Text = "";
                    break;
            }

            // The box was just cleared, so rebuilding drops this zone's old rectangle and leaves
            // the others.
            DessineCadre();

            this.PdfViewer.MouseDown += new MouseEventHandler(this.PdfViewer_MouseDown);
            this.PdfViewer.MouseUp += new MouseEventHandler(this.PdfViewer_MouseUp);
            this.PdfViewer.MouseMove += new MouseEventHandler(this.PdfViewer_MouseMove);
            Cursor.Current = Cursors.Cross;

            Application.DoEvents();
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // Save must be true before Close so FormClosing keeps the new texts.
            Save = true;
            this.Close();
        }

        private void DessineCadre()
        {
            rectangles.Clear();
            this.Typerectangles.Clear();

            // A local pen, so the field used for the drag is left unchanged.
            Pen TracageEnCours;
            foreach (Control ctl in this.pnlDimensionSignature.Controls)
            {
                if (ctl.GetType() == typeof(TextBox))
                {
                    // Only boxes whose text starts with "zone" in any case count; empty boxes add
                    // no rectangle.
                    if (ctl.Text.ToLower().StartsWith("zone"))
                    {
                        // Keeps the text after the first '(' without ')', then expects four ':'
                        // parts in millimetres; with fewer parts the indexing throws, and a part
                        // that does not parse becomes 0.
                        string dim = ctl.Text.Split('(')[1].Replace(")", "");
                        // Values are truncated to whole points, e.g. 35.28 mm gives 100.
                        int x = (int)(iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(FormatNumber(dim.Split(':')[0], "0"))));
                        int y = (int)(iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(FormatNumber(dim.Split(':')[1], "0"))));
                        int h = (int)(iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(FormatNumber(dim.Split(':')[2], "0"))));
                        int l = (int)(iTextSharp.text.Utilities.MillimetersToPoints(float.Parse(FormatNumber(dim.Split(':')[3], "0"))));

                        switch (ctl.Name)
                        {
                            case "txtSignatureExpediteur":
                                TracageEnCours = new Pen(Color.Black, 1);
                                break;
                            case "txtSignatureDestinataire1":
                                TracageEnCours = new Pen(Color.Red, 1);
                                break;
                            case "txtSignatureDestinataire2":
                                TracageEnCours = new Pen(Color.Blue, 1);
                                break;
                            case "txtSignatureDestinataire3":
                                TracageEnCours = new Pen(Color.Green, 1);
                                break;
                            default:
                                TracageEnCours = new Pen(Color.Black, 1);
                                break;
                        }

                        // The parts are stored as height then width, so l is passed as the width
                        // and h as the height.
                        rectangles.Add(new Rectangle(x, y, l, h));
                        this.Typerectangles.Add(TracageEnCours);

                    }
                }

            }
        }

        private void PdfViewer_DocumentLoaded(object sender, EventArgs e)
        {
            int i = 1;
            // Same paging as at load, done again once the viewer reports that the document has
            // loaded.
            while (this.PageNum > i)
            {
                this.PdfViewer.PageDown();
                i = i + 1;
            }
        }

        private void btnAnnuler_Click(object sender, EventArgs e)
        {
           
            // Closes with Save still false, so FormClosing puts back the load-time texts.
            this.Close();
        }

    
    }
}
