/*
 * Prepares a PDF proof and opens it for viewing. Callers set the public fields (path, recipient
 * and sender addresses, layout flags) and then call AfficheBAT. Unless IsSignature is set,
 * AfficheBAT counts pages to decide whether to force an address page and landscape layout, then
 * calls InsereAdresse. InsereAdresse rewrites the file at PdfPath in place through a chain of
 * steps: an optional prepended blank page, a pass through DalleTro.AjouterMargePDF, an address box
 * on the first page, then a code string, a DataMatrix image and white edge bands on every page.
 * Each step reads the current content as bytes, deletes PdfPath and writes a new file there, so
 * the steps depend on running in that order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace DalleTro
{
   public partial class frmBAT : Form
   {
      public ToolsServices.Authentification co;

      private RadPdfViewer PdfViewer;
      private RadPdfViewerNavigator PdfNavigateur;
      private Telerik.WinControls.RootRadElement object_2dffd0a3_9005_4e2a_a9b7_8e8f88d82de5;
      private RadPanel radPanel1;
      private System.Windows.Forms.Button btnRecevoir;
      private System.Windows.Forms.Label label1;

      /// <summary>
      /// Path of the proof PDF. Each processing step deletes this file and recreates it at the same
      /// path, so it always holds the latest stage.
      /// </summary>
      public string PdfPath = "";

      /// <summary>
      /// Recipient address text. It is written into the address box after four line breaks, so it
      /// starts below the header line drawn in the same box.
      /// </summary>
      public string Adresse = "";

      /// <summary>
      /// Sender address. It is drawn only when DoubleFenetre is set and this string is neither null
      /// nor empty.
      /// </summary>
      public string AdresseExpediteur = "";

      /// <summary>
      /// When true, a blank page is placed in front of the document and the address box is stamped
      /// on that page. AfficheBAT also forces this to true for long documents.
      /// </summary>
      public bool PagePorteAdresse = false;

      /// <summary>
      /// Passed unchanged to DalleTro.AjouterMargePDF.
      /// </summary>
      public bool AjouteMarge = false;

      /// <summary>
      /// Selects the landscape coordinates for the address and sender boxes and rotates the
      /// prepended blank page by 90 degrees. It is forced to true together with PagePorteAdresse.
      /// </summary>
      public bool Paysage = false;

      /// <summary>
      /// When true, a second bordered box is drawn on the first page, holding AdresseExpediteur
      /// when that is set.
      /// </summary>
      public bool DoubleFenetre = false;

      /// <summary>
      /// Double-sided printing. It raises the page threshold in AfficheBAT from 5 to 10.
      /// </summary>
      public bool RectoVerso = false;

      public string EmailBAT = "";

      /// <summary>
      /// When true, AfficheBAT skips every PDF rewrite and only opens the file.
      /// </summary>
      public bool IsSignature = false;

      /// <summary>
      /// Counts as one extra page when AfficheBAT compares the page count with its threshold.
      /// </summary>
      public bool WithEnveloppeRetour = false;

      /// <summary>
      /// Designer component container; it is released in Dispose.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      public frmBAT()
      {
         InitializeComponent();
      }

      private void frmBAT_Load(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Entry point after the fields are set. It may rewrite the file at PdfPath, then opens that
      /// file externally and closes the form. If the launch throws, it shows the form modally
      /// instead.
      /// </summary>
      public void AfficheBAT()
      {
         // charge le pdf dans une variable
         if (!IsSignature)
         {
            // The reader is only used here to get the page count. It is closed before
            // InsereAdresse, which deletes and recreates this same file.
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(this.PdfPath);

            int currentPdfPageCount = reader.NumberOfPages;

            if (this.WithEnveloppeRetour)
            {
               currentPdfPageCount++;
            }

            if (this.PagePorteAdresse)
            {
               currentPdfPageCount++;
            }

            // Example: a 4-page single-sided document with a return envelope and an address page
            // counts 4+1+1 = 6, which is above 5, so the address page and landscape are forced.
            // Double-sided, the same count stays at or below 10 and the fields keep their values.
            if ((!this.RectoVerso && currentPdfPageCount > 5) || (this.RectoVerso && currentPdfPageCount > 10))
            {
               this.PagePorteAdresse = true;
               this.Paysage = true;
            }

            reader.Close();
            reader.Dispose();

            // Passes the current field values, including any just forced above. InsereAdresse
            // receives them as parameters rather than reading the fields again.
            InsereAdresse(DoubleFenetre, PagePorteAdresse, Paysage, AjouteMarge);
         }

         // affiche le bat à blanc avec le navigateur
         try
         {
            // The "#toolbar=1&navpanes=1" fragment is a standard PDF open parameter asking the
            // viewer to show its toolbar and navigation pane. The form closes as soon as the
            // process has been started.
            System.Diagnostics.Process p = System.Diagnostics.Process.Start("iexplore", this.PdfPath + "#toolbar=1&navpanes=1");
            this.Close();
         }
         catch (Exception)
         {
            // Reached only when starting the process throws. The form is then shown modally
            // instead.
            this.ShowDialog();
         }
      }

      private void frmBAT_FormClosing(object sender, FormClosingEventArgs e)
      {

      }

      /// <summary>
      /// Builds a one-page document the size of the source's first page. It draws a white bordered
      /// box with the address and a rotated text string, then paints the imported first page on
      /// top. It writes this to a temporary file and copies that file back over PdfPath.
      /// </summary>
      private void SAVInsereAdresse()
      {
         // The temporary name is made by inserting "tmp" before the extension, e.g.
         // "C:\docs\bat.pdf" becomes "C:\docs\battmp.pdf".
         string tempPath = this.PdfPath.Replace(".pdf", "tmp.pdf");

         // charge le pdf dans une variable
         PdfReader reader = new PdfReader(this.PdfPath);

         // récupère la première page du pdf
         Rectangle pdfFileSize = reader.GetPageSizeWithRotation(1);

         // crée un pdf
         Document document = new Document(pdfFileSize);

         using (FileStream fs = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
         {
            PdfWriter writer = PdfWriter.GetInstance(document, fs);

            // ouvre le pdf en écriture
            document.Open();

            PdfContentByte cb = writer.DirectContent;

            // Uses the built-in Helvetica font with the Cp1252 encoding, not embedded.
            BaseFont bf = BaseFont.CreateFont("Helvetica", "Cp1252", false);
            cb.SetColorFill(iTextSharp.text.BaseColor.DarkGray);
            cb.SetFontAndSize(bf, 10);

            string data = Adresse;

            // Pave adresse
            float gtr = Utilities.MillimetersToPoints(90);
            // MillimetersToPoints converts with 72/25.4 points per millimetre, e.g. 90 mm ≈ 255.1
            // pt. The Rectangle arguments are left, bottom, right, top, so this box spans 90–205
            // mm across and 202–247 mm up: 115 × 45 mm.
            float gtb = Utilities.MillimetersToPoints(202);
            float gtt = Utilities.MillimetersToPoints(205);
            float gtl = Utilities.MillimetersToPoints(247);

            iTextSharp.text.Rectangle rect = new iTextSharp.text.Rectangle(gtr, gtb, gtt, gtl);
            rect.BackgroundColor = iTextSharp.text.BaseColor.White;
            rect.Border = iTextSharp.text.Rectangle.BOX;
            rect.BorderWidth = 2;
            rect.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);
            cb.Rectangle(rect);
            cb.Fill();
            cb.Stroke();

            iTextSharp.text.pdf.ColumnText ct = new iTextSharp.text.pdf.ColumnText(cb);
            // The text column uses the same bounds as the box, so the address wraps inside it with
            // no inset.
            ct.SetSimpleColumn(gtr, gtb, gtt, gtl, 0, iTextSharp.text.Element.ALIGN_LEFT);
            ct.AddElement(new Paragraph(Adresse));
            ct.Go();

            // DataMatrix
            cb.BeginText();
            data = "123456789" + "012345678" + "900";
            // Right-aligned at x=100, y=500 points and rotated 90 degrees, so the string runs
            // upward ending at that point.
            cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, data, 100, 500, 90);
            cb.EndText();

            PdfImportedPage page1 = writer.GetImportedPage(reader, 1);

            // The imported first page is added after the box and text, so it is painted over them
            // at the page origin. Pages after the first are not copied.
            cb.AddTemplate(page1, 0.0f, 0.0f);

            document.Close();
            fs.Close();
            writer.Close();
            reader.Close();
         }

         // Overwrites the original with the temporary file, then removes the temporary file.
         File.Copy(tempPath, this.PdfPath, true);
         File.Delete(tempPath);
      }

      /// <summary>
      /// Single-pass variant. It optionally prepends the address page, passes the file through
      /// AjouterMargePDF with landscape off, then stamps the address box, the per-page code and
      /// image, and the optional second box in one PdfStamper session.
      /// </summary>
      private void SAV06072017_InsereAdresse(bool DoubleFenetre, bool PagePorteAdresse, bool Paysage, bool AjouteMarge)
      {
         if (PagePorteAdresse)
         {
            InsertPagePorteAdresse();
         }

         using (DalleTro obj = new DalleTro())
         {
            // The content is held in memory as bytes before the file is deleted, so the stamper
            // below can recreate PdfPath from them.
            byte[] tamponFile = obj.AjouterMargePDF(this.PdfPath, AjouteMarge, false);

            if (File.Exists(this.PdfPath))
            {
               File.Delete(this.PdfPath);
            }

            // charge le pdf dans une variable
            PdfReader reader = new PdfReader(tamponFile);

            // récupère la première page du pdf
            Rectangle pdfFileSize = reader.GetPageSizeWithRotation(1);

            // crée un pdf
            Document document = new Document(pdfFileSize);


            using (FileStream fs = new FileStream(this.PdfPath, FileMode.Create))
            {
               using (PdfStamper stamper = new PdfStamper(reader, fs))
               {
                  PdfContentByte cb = stamper.GetOverContent(1);

                  // The font lives under the user's Personal folder. On first use the folder is
                  // created and marked hidden, and the font is written from the adobesansmm
                  // resource. Later calls reuse the existing file.
                  string PATH_FONT = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\MailevaOffice\\Font\\Maileva.ttf";
                  if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(PATH_FONT)))
                  {
                     DirectoryInfo di = System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(PATH_FONT));
                     di.Attributes = FileAttributes.Hidden;
                  }

                  if (!System.IO.File.Exists(PATH_FONT))
                  {
                     System.IO.File.WriteAllBytes(PATH_FONT, Properties.Resources.adobesansmm);
                  }

                  BaseFont bf = BaseFont.CreateFont(PATH_FONT, "Cp1252", BaseFont.EMBEDDED);
                  cb.SetColorFill(iTextSharp.text.BaseColor.Black);
                  cb.SetFontAndSize(bf, 10);

                  // The header goes in first at 8 pt. The address follows at 10 pt, both with a 10
                  // pt leading.
                  string enteteFenetre = Environment.NewLine + "2070740000200001   00741";
                  string dataFenetre = Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + this.Adresse;

                  // Pave adresse
                  float tr = 0;
                  float tb = 0;
                  float tt = 0;
                  float tl = 0;

                  // Landscape box: 148–263 mm across and 50–100 mm up. Portrait box: 110–205 mm
                  // across and 215–258 mm up, which is 95 × 43 mm.
                  if (Paysage)
                  {
                     tr = iTextSharp.text.Utilities.MillimetersToPoints(148);
                     tb = iTextSharp.text.Utilities.MillimetersToPoints(50);
                     tt = iTextSharp.text.Utilities.MillimetersToPoints(263);
                     tl = iTextSharp.text.Utilities.MillimetersToPoints(100);
                  }
                  else
                  {
                     tr = iTextSharp.text.Utilities.MillimetersToPoints(110);
                     tb = iTextSharp.text.Utilities.MillimetersToPoints(215);
                     tt = iTextSharp.text.Utilities.MillimetersToPoints(205);
                     tl = iTextSharp.text.Utilities.MillimetersToPoints(258);
                  }

                  iTextSharp.text.Rectangle rect = new iTextSharp.text.Rectangle(tr, tb, tt, tl);
                  rect.BackgroundColor = iTextSharp.text.BaseColor.White;
                  rect.Border = iTextSharp.text.Rectangle.BOX;
                  rect.BorderWidth = 1;
                  rect.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);
                  cb.Rectangle(rect);

                  iTextSharp.text.pdf.ColumnText ct = new iTextSharp.text.pdf.ColumnText(cb);
                  // The text column is inset 6 mm from the box's left edge and reaches 1 mm above
                  // its top.
                  ct.SetSimpleColumn(tr + Utilities.MillimetersToPoints(6), tb, tt, tl + Utilities.MillimetersToPoints(1), 0, iTextSharp.text.Element.ALIGN_LEFT);
                  iTextSharp.text.Font fEntete = new iTextSharp.text.Font(bf, 8);

                  ct.AddElement(new Paragraph(10f, enteteFenetre, fEntete));
                  ct.Go();

                  // SetSimpleColumn restarts writing at the top of the column. The four leading
                  // line breaks in dataFenetre therefore move the address about 40 pt down, below
                  // the header.
                  ct.SetSimpleColumn(tr + Utilities.MillimetersToPoints(6), tb, tt, tl + Utilities.MillimetersToPoints(1), 0, iTextSharp.text.Element.ALIGN_LEFT);
                  fEntete = new iTextSharp.text.Font(bf, 10);
                  ct.AddElement(new Paragraph(10f, dataFenetre, fEntete));
                  ct.Go();

                  // Gestion multipage

                  for (int i = 0; i < reader.NumberOfPages; i++)
                  {
                     PdfContentByte cb2 = stamper.GetOverContent(i + 1);

                     iTextSharp.text.pdf.BaseFont bf2 = iTextSharp.text.pdf.BaseFont.CreateFont(PATH_FONT, "Cp1252", false);
                     cb2.SetColorFill(iTextSharp.text.BaseColor.Black);
                     cb2.SetFontAndSize(bf, 5);

                     cb2.BeginText();
                     string dataOCR = "207074000020000120101";
                     // On the first page in landscape, the code is laid flat near the bottom of
                     // the page, under the address box. On every other page it runs vertically
                     // (−90 degrees) near the left edge.
                     if (Paysage && i == 0)
                     {
                        cb2.ShowTextAligned(11, dataOCR, tr + Utilities.MillimetersToPoints(26), 16, 0);
                     }
                     else
                     {
                        cb2.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, dataOCR, 16, Utilities.MillimetersToPoints(81), -90);
                     }


                     cb2.EndText();

                     System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                     // The resource image is turned into a byte array through ImageConverter,
                     // because iText's Image.GetInstance is given bytes here.
                     byte[] imgByte = (byte[])converter.ConvertTo(Properties.Resources.DataMatrixFactice, typeof(byte[]));
                     iTextSharp.text.Image matrix = iTextSharp.text.Image.GetInstance(imgByte);

                     // The image follows the same placement rule as the code text: beside the
                     // address box on the landscape first page, otherwise at x=15 pt and 110 mm
                     // up.
                     if (Paysage && i == 0)
                     {
                        matrix.SetAbsolutePosition(tr + Utilities.MillimetersToPoints(16), 15);
                     }
                     else
                     {
                        matrix.SetAbsolutePosition(15, Utilities.MillimetersToPoints(110));
                     }

                     cb2.AddImage(matrix);
                  }


                  // Gestion Double fenêtre
                  if (DoubleFenetre)
                  {
                     // Second box in the top-left corner: from 13 pt to 95 mm + 13 pt across, and
                     // from 259 mm to 297 mm − 13 pt up (about 734.2 to 828.9 pt).
                     tr = 13;
                     tb = iTextSharp.text.Utilities.MillimetersToPoints(259);
                     tt = iTextSharp.text.Utilities.MillimetersToPoints(95) + 13;
                     tl = iTextSharp.text.Utilities.MillimetersToPoints(297) - 13;
                     rect = new iTextSharp.text.Rectangle(tr, tb, tt, tl);
                     rect.Border = iTextSharp.text.Rectangle.BOX;
                     rect.BorderWidth = 1;
                     rect.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);
                     cb.Rectangle(rect);
                  }

                  cb.Fill();
                  cb.Stroke();

                  stamper.Close();
               }
               fs.Close();
            }

            document.Close();
            reader.Close();
         }
      }

      /// <summary>
      /// Orders the rewrite steps. With an address page, the blank page is prepended and stamped
      /// with the address before AjouterMargePDF runs. Without one, the address is stamped on the
      /// bytes returned by AjouterMargePDF. In both cases the DataMatrix step runs last, on the
      /// file read back from disk.
      /// </summary>
      private void InsereAdresse(bool DoubleFenetre, bool PagePorteAdresse, bool Paysage, bool AjouteMarge)
      {
         using (DalleTro obj = new DalleTro())
         {
            byte[] pdfData = null;

            if (PagePorteAdresse)
            {
               // After this call, page 1 of the file at PdfPath is the blank page. Reading the
               // file back here makes FHU_AjoutPaveAdresse stamp the address onto that blank page.
               this.InsertPagePorteAdresse();

               pdfData = obj.FileToByteArray(this.PdfPath);
               this.FHU_AjoutPaveAdresse(pdfData);
            }

            // AjouterMargePDF is given the path, not bytes, so it works on whatever the preceding
            // steps wrote to PdfPath.
            pdfData = obj.AjouterMargePDF(this.PdfPath, AjouteMarge, Paysage);

            if (!PagePorteAdresse)
            {
               this.FHU_AjoutPaveAdresse(pdfData);
            }

            // Re-reads the file so the DataMatrix step starts from what is on disk after the
            // earlier steps.
            pdfData = obj.FileToByteArray(this.PdfPath);

            this.FHU_AjoutDataMatrix(pdfData);
         }
      }

      /// <summary>
      /// Stamps the address box (and, with DoubleFenetre, the sender box) on page 1 of SourceData
      /// and writes the result to PdfPath. PdfPath is deleted first, so SourceData must already
      /// contain the full document.
      /// </summary>
      private void FHU_AjoutPaveAdresse(byte[] SourceData)
      {
         using (DalleTro obj = new DalleTro())
         {

            if (File.Exists(this.PdfPath))
            {
               File.Delete(this.PdfPath);
            }

            // charge le pdf dans une variable
            PdfReader reader = new PdfReader(SourceData);

            // récupère la première page du pdf
            Rectangle pdfFileSize = reader.GetPageSizeWithRotation(1);

            // crée un pdf
            Document document = new Document(pdfFileSize);

            using (FileStream fs = new FileStream(this.PdfPath, FileMode.Create))
            {
               using (PdfStamper stamper = new PdfStamper(reader, fs))
               {
                  PdfContentByte cb = stamper.GetOverContent(1);

                  string PATH_FONT = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\MailevaOffice\\Font\\Maileva.ttf";
                  if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(PATH_FONT)))
                  {
                     DirectoryInfo di = System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(PATH_FONT));
                     di.Attributes = FileAttributes.Hidden;
                  }

                  if (!System.IO.File.Exists(PATH_FONT))
                  {
                     System.IO.File.WriteAllBytes(PATH_FONT, Properties.Resources.adobesansmm);
                  }

                  BaseFont bf = BaseFont.CreateFont(PATH_FONT, "Cp1252", BaseFont.EMBEDDED);
                  cb.SetColorFill(iTextSharp.text.BaseColor.Black);
                  cb.SetFontAndSize(bf, 10);

                  string enteteFenetre = Environment.NewLine + "2070740000200001   00741";
                  string dataFenetre = Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + this.Adresse;

                  // Pave adresse
                  float tr = 0;
                  float tb = 0;
                  float tt = 0;
                  float tl = 0;

                  // Landscape box: 160–270 mm across and 30–80 mm up. Portrait box: 104–210 mm
                  // across and 213–260 mm up, which is 106 × 47 mm.
                  if (Paysage)
                  {
                     tr = Utilities.MillimetersToPoints(160);
                     tb = Utilities.MillimetersToPoints(30);
                     tt = Utilities.MillimetersToPoints(270);
                     tl = Utilities.MillimetersToPoints(80);
                  }
                  else
                  {
                     tr = Utilities.MillimetersToPoints(104);
                     tb = Utilities.MillimetersToPoints(213);
                     tt = Utilities.MillimetersToPoints(210);
                     tl = Utilities.MillimetersToPoints(260);
                  }

                  iTextSharp.text.Rectangle rect = new iTextSharp.text.Rectangle(tr, tb, tt, tl);
                  rect.BackgroundColor = iTextSharp.text.BaseColor.White;
                  rect.Border = iTextSharp.text.Rectangle.BOX;
                  rect.BorderWidth = 1;
                  rect.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);
                  cb.Rectangle(rect);

                  iTextSharp.text.pdf.ColumnText ct = new iTextSharp.text.pdf.ColumnText(cb);
                  // Same two-pass layout as the other methods: an 8 pt header, then the column is
                  // reset to the box top and the address is drawn after four line breaks.
                  ct.SetSimpleColumn(tr + Utilities.MillimetersToPoints(6), tb, tt, tl + Utilities.MillimetersToPoints(1), 0, iTextSharp.text.Element.ALIGN_LEFT);
                  iTextSharp.text.Font fEntete = new iTextSharp.text.Font(bf, 8);

                  ct.AddElement(new Paragraph(10f, enteteFenetre, fEntete));
                  ct.Go();

                  ct.SetSimpleColumn(tr + Utilities.MillimetersToPoints(6), tb, tt, tl + Utilities.MillimetersToPoints(1), 0, iTextSharp.text.Element.ALIGN_LEFT);
                  fEntete = new iTextSharp.text.Font(bf, 10);
                  ct.AddElement(new Paragraph(10f, dataFenetre, fEntete));
                  ct.Go();

                  // Gestion Double fenêtre
                  if (DoubleFenetre)
                  {
                     // Landscape second box: x values of 100 mm and 5 mm, and y values of 210 mm −
                     // 13 pt and 172 mm − 13 pt. Portrait uses the same top-left box as
                     // SAV06072017_InsereAdresse.
                     if (Paysage)
                     {
                        tr = iTextSharp.text.Utilities.MillimetersToPoints(100);
                        tb = iTextSharp.text.Utilities.MillimetersToPoints(210) - 13;
                        tt = iTextSharp.text.Utilities.MillimetersToPoints(5);
                        tl = iTextSharp.text.Utilities.MillimetersToPoints(172) - 13;
                     }
                     else
                     {
                        tr = 13;
                        tb = iTextSharp.text.Utilities.MillimetersToPoints(259);
                        tt = iTextSharp.text.Utilities.MillimetersToPoints(95) + 13;
                        tl = iTextSharp.text.Utilities.MillimetersToPoints(297) - 13;
                     }

                     rect = new iTextSharp.text.Rectangle(tr, tb, tt, tl);
                     rect.Border = iTextSharp.text.Rectangle.BOX;
                     rect.BorderWidth = 1;
                     rect.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);
                     cb.Rectangle(rect);

                     // Remplir adresse expéditeur
                     if (!String.IsNullOrEmpty(this.AdresseExpediteur))
                     {
                        if (Paysage)
                        {
                           ct.SetSimpleColumn(tr + iTextSharp.text.Utilities.MillimetersToPoints(6), tb - 13, tt + iTextSharp.text.Utilities.MillimetersToPoints(6), tl + iTextSharp.text.Utilities.MillimetersToPoints(1), 0, iTextSharp.text.Element.ALIGN_LEFT);
                        }
                        else
                        {
                           ct.SetSimpleColumn(tr + iTextSharp.text.Utilities.MillimetersToPoints(6), tb, tt + iTextSharp.text.Utilities.MillimetersToPoints(6), tl - 13, 0, iTextSharp.text.Element.ALIGN_LEFT);
                        }

                        fEntete = new iTextSharp.text.Font(bf, 10);
                        ct.AddElement(new Paragraph(10f, this.AdresseExpediteur, fEntete));
                        ct.Go();
                     }
                  }

                  cb.Fill();
                  cb.Stroke();

                  stamper.Close();
               }

               fs.Close();
            }

            document.Close();
            reader.Close();
         }
      }

      /// <summary>
      /// Fonction qui ajoute un code à barre datamatrix sur chaque page du pdf
      /// </summary>
      /// <param name="SourceData">le contenu du pdf source</param>
      private void FHU_AjoutDataMatrix(byte[] SourceData)
      {
         using (DalleTro objDalleTro = new DalleTro())
         {
            if (File.Exists(this.PdfPath))
            {
               File.Delete(this.PdfPath);
            }

            // charge le pdf dans une variable
            PdfReader reader = new PdfReader(SourceData);

            // récupère la première page du pdf
            Rectangle pdfFileSize = reader.GetPageSizeWithRotation(1);

            // crée un pdf
            Document document = new Document(pdfFileSize);

            using (FileStream fs = new FileStream(this.PdfPath, FileMode.Create))
            {
               using (PdfStamper stamper = new PdfStamper(reader, fs))
               {
                  // Same font bootstrap as the address methods. The font must exist before
                  // BaseFont.CreateFont embeds it.
                  string PATH_FONT = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\MailevaOffice\\Font\\Maileva.ttf";
                  if (!Directory.Exists(Path.GetDirectoryName(PATH_FONT)))
                  {
                     DirectoryInfo di = Directory.CreateDirectory(Path.GetDirectoryName(PATH_FONT));
                     di.Attributes = FileAttributes.Hidden;
                  }

                  if (!System.IO.File.Exists(PATH_FONT))
                  {
                     System.IO.File.WriteAllBytes(PATH_FONT, Properties.Resources.adobesansmm);
                  }

                  BaseFont bf = BaseFont.CreateFont(PATH_FONT, "Cp1252", BaseFont.EMBEDDED);

                  // For each page, in order: the code string rotated −90 degrees at x=15 pt and
                  // y=88 mm, the DataMatrixFactice2 image at x=0 and y=108 mm, then four white
                  // bands. Coordinates are fixed values for an A4 page (210 × 297 mm), whatever
                  // the actual page size.
                  for (int i = 0; i < reader.NumberOfPages; i++)
                  {
                     #region Ajout Data Matrix
                     PdfContentByte cb2 = stamper.GetOverContent(i + 1);

                     cb2.SetColorFill(iTextSharp.text.BaseColor.Black);
                     cb2.SetFontAndSize(bf, 5);

                     // DataMatrix
                     cb2.BeginText();
                     string dataOCR = "207074000020000120101";

                     float x = 15;
                     float y = Utilities.MillimetersToPoints(88);
                     cb2.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, dataOCR, x, y, -90);

                     cb2.EndText();

                     System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
                     byte[] imgByte = (byte[])converter.ConvertTo(Properties.Resources.DataMatrixFactice2, typeof(byte[]));
                     iTextSharp.text.Image matrix = iTextSharp.text.Image.GetInstance(imgByte);
                     x = 0;
                     y = Utilities.MillimetersToPoints(108);

                     matrix.SetAbsolutePosition(x, y);

                     cb2.AddImage(matrix);
                     #endregion // Ajout Data Matrix

                     #region Ajout rectangle blanc sur tous les côtés
                     // The bands are each 3 mm wide: top (294–297 mm up), left (0–3 mm across),
                     // right (207–210 mm across) and bottom (0–3 mm up). They are drawn after the
                     // code and image, so they paint over anything already on the page in those
                     // strips.
                     float ts = 0;
                     float tu = 0;
                     float tv = 0;
                     float tw = 0;

                     ts = Utilities.MillimetersToPoints(0);
                     tu = Utilities.MillimetersToPoints(294);
                     tv = Utilities.MillimetersToPoints(210);
                     tw = Utilities.MillimetersToPoints(297);

                     iTextSharp.text.Rectangle rect = new iTextSharp.text.Rectangle(ts, tu, tv, tw);
                     rect.BackgroundColor = iTextSharp.text.BaseColor.White;
                     rect.Border = iTextSharp.text.Rectangle.BOX;
                     rect.BorderWidth = 1;
                     rect.BorderColor = BaseColor.White;
                     cb2.Rectangle(rect);

                     ts = Utilities.MillimetersToPoints(0);
                     tu = Utilities.MillimetersToPoints(0);
                     tv = Utilities.MillimetersToPoints(3);
                     tw = Utilities.MillimetersToPoints(297);

                     rect = new iTextSharp.text.Rectangle(ts, tu, tv, tw);
                     rect.BackgroundColor = iTextSharp.text.BaseColor.White;
                     rect.Border = iTextSharp.text.Rectangle.BOX;
                     rect.BorderWidth = 1;
                     rect.BorderColor = BaseColor.White;
                     cb2.Rectangle(rect);

                     ts = Utilities.MillimetersToPoints(207);
                     tu = Utilities.MillimetersToPoints(0);
                     tv = Utilities.MillimetersToPoints(210);
                     tw = Utilities.MillimetersToPoints(297);

                     rect = new iTextSharp.text.Rectangle(ts, tu, tv, tw);
                     rect.BackgroundColor = iTextSharp.text.BaseColor.White;
                     rect.Border = iTextSharp.text.Rectangle.BOX;
                     rect.BorderWidth = 1;
                     rect.BorderColor = BaseColor.White;
                     cb2.Rectangle(rect);

                     ts = Utilities.MillimetersToPoints(0);
                     tu = Utilities.MillimetersToPoints(0);
                     tv = Utilities.MillimetersToPoints(210);
                     tw = Utilities.MillimetersToPoints(3);

                     rect = new iTextSharp.text.Rectangle(ts, tu, tv, tw);
                     rect.BackgroundColor = iTextSharp.text.BaseColor.White;
                     rect.Border = iTextSharp.text.Rectangle.BOX;
                     rect.BorderWidth = 1;
                     rect.BorderColor = BaseColor.White;
                     cb2.Rectangle(rect);
                     #endregion // Ajout rectangle blanc sur tous les côtés

                     cb2.Fill();
                     cb2.Stroke();
                  }

                  stamper.Close();
               }

               fs.Close();
            }

            document.Close();
            reader.Close();
         }
      }

      /// <summary>
      /// Builds a new file at PdfPath: page 1 of the BlankPage resource first, then every page of
      /// the previous content copied in order. The old file is read into memory and deleted before
      /// the new one is created.
      /// </summary>
      private void InsertPagePorteAdresse()
      {
         using (DalleTro objDalleTro = new DalleTro())
         {
            byte[] tamponFile = objDalleTro.FileToByteArray(this.PdfPath);

            if (File.Exists(this.PdfPath))
            {
               File.Delete(this.PdfPath);
            }

            using (FileStream output = new FileStream(this.PdfPath, FileMode.Create))
            {
               PdfImportedPage page;

               Document doc = new Document(iTextSharp.text.PageSize.A4);
               PdfReader reader = new PdfReader(Properties.Resources.BlankPage);
               PdfCopy copy = new PdfCopy(doc, output);
               PdfWriter writer = copy;
               PdfImportedPage page1 = writer.GetImportedPage(reader, 1);
               doc.Open();

               #region ADD Document des adresses
               PdfReader reader2 = new PdfReader(tamponFile);
               #endregion // ADD Document des adresses

               // In landscape, the blank page's Rotate entry is set to 90 before it is added, so
               // only that page is turned. The copied document pages keep their own rotation.
               if (this.Paysage)
               {
                  PdfDictionary pageDictionary = reader.GetPageN(1);
                  pageDictionary.Put(PdfName.Rotate, new PdfNumber(90));
               }


               // Vous devez importer entièrement tous les docuement que vous voulez copier
               copy.AddPage(page1);

               // PdfReader page numbers are one-based, so the loop runs from 1 to NumberOfPages
               // inclusive.
               for (int p = 1; p <= reader2.NumberOfPages; p++)
               {
                  page = writer.GetImportedPage(reader2, p);
                  copy.AddPage(page);
               }

               // Call CloseStream  
               reader2.Close();
               reader2 = null;

               reader.Close();
               reader = null;

               // Close the Document only when if have any page  
               if (doc != null)
               {
                  // Closing is skipped when the document reports page number zero.
                  if (doc.PageNumber > 0)
                     doc.Close();
               }

               copy.Close();

               output.Close();  // Save the stream to file  
               output.Dispose();
            }
         }
      }

      private void btnRecevoir_Click(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Standard form disposal: designer components are released only on explicit disposal, then
      /// the base Form cleans up.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
   }
}
