/*
 * Splits a source PDF into per-recipient chunk files and then merges those chunks by grouping
 * code. Three splitting methods read the recipient on each page through ChercheAdresseDansPdf and
 * decide where a document starts. They write each page range with ExtractPages into the directory
 * of the destination path and return InfoEnvoi records with the recipient, page range and grouping
 * codes. GrouperPdf takes such records, groups them by CodeRegroupement, adds cover pages,
 * backgrounds and duplex blank pages, and merges each group into one PDF, deleting the chunk
 * files. Each splitter stores the source path in LocalOriginePDFPath and opens its own PdfReader,
 * which every helper receives by ref.
 */
using ZALLELOR.WebServicesWrapper.ToolsService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Patagames.Pdf.Net;

namespace DalleTro
{
    public partial class DalleTro : IDisposable
    {
        /// <summary>
        /// Walks the pages from last to first, with j holding the last page of the still-unwritten
        /// range. A page with a city, a separator page or page 1 closes the range from i to j. For
        /// example, with 5 pages and addresses on pages 1 and 3, the walk writes pages 3–5 at i=3
        /// and pages 1–2 at i=1. The result therefore lists documents in reverse page order.
        /// </summary>
        public InfoEnvoi[] ChercheAdresseDansPdfOrdonner(string PathPDFOrigine, string PathPDFDestination, float Left, float Top, float Witdh, float Height, int Ordre, string CodeRegroupement, int LngRef, string IdRefInterne, int LngRefInterne, string IdEmail, string IdMobile, string Methode, string CodeNewDocument, int LngNewDocument, bool isMailevaFacture = false, string[] CarnetAdresse = null)
        {

            // Grows by one slot per written chunk through Array.Resize. NumPage on each entry lets
            // GrouperPdf restore page order.
            InfoEnvoi[] RetVal = new InfoEnvoi[] { };
            int j = 0;
            bool AvecSautDePage = false;
            string codeCourant = "";
            // An empty grouping mode becomes "Aucun", so the switch below and the later "Aucun"
            // tests only ever see a named mode.
            CodeRegroupement = CodeRegroupement == "" ? "Aucun" : CodeRegroupement;
            // The shared field LocalOriginePDFPath receives the source path before any page is
            // read.
            LocalOriginePDFPath = PathPDFOrigine;
            PdfReader PDFFile = new PdfReader(PathPDFOrigine);
            // The first chunk written ends on the last page.
            j = PDFFile.NumberOfPages;
            for (int i = PDFFile.NumberOfPages; i > 0; i--)
            {
                // A fresh recipient for each page keeps a page without an address from inheriting
                // the previous page's values.
                ToolsServices.DestinataireCourrier Dest = new ToolsServices.DestinataireCourrier();
                ChercheAdresseDansPdf(ref PDFFile, Left, Top, Witdh, Height, i, ref Dest, IdEmail, IdMobile, Methode, "", CarnetAdresse);
                string CodeRegr = "";
                // Built from the source name with every lowercase ".pdf" removed, a timestamp, and
                // j, which is the chunk's last page. For example, "lot.pdf" with j=7 gives
                // "lot<timestamp>-7.pdf".
                string FIleOut = Path.GetFileName(PathPDFOrigine).Replace(".pdf", "") + DateTime.Now.ToString("ddMMyyyyhhmmssffffff") + "-" + j.ToString() + ".pdf";
                // Only the directory of PathPDFDestination is used; its file name part is ignored.
                string FullPathPDFOut = Path.GetDirectoryName(PathPDFDestination) + @"\" + FIleOut;

                bool insertSeparateurPage = false;


                // Maileva invoices that have an email, and Chorus recipients, are grouped by
                // internal reference. A reference found on a page closes a chunk even when the
                // page has no address.
                if ((isMailevaFacture && Dest.DestEmail != "") || Dest.IsChorus)
                {
                    CodeRegr = ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, i, Methode, FullPathPDFOut);
                    insertSeparateurPage = CodeRegr != "";
                }
                else
                {
                    switch (CodeRegroupement)
                    {
                        case "Adresse":

                            if (IsNull(Dest.DestCity, "") != "")
                            {
                                CodeRegr = (RemoveAccent(IsNull(Dest.DestAdrsLine1, "") + IsNull(Dest.DestAdrsLine2, "") + IsNull(Dest.DestAdrsLine3, "") + IsNull(Dest.DestAdrsLine4, "") + IsNull(Dest.DestAdrsLine5, "") + IsNull(Dest.DestCP, "") + IsNull(Dest.DestCity, ""))).Trim();

                            }

                            break;
                        case "Aucun":
                            // In "Aucun" mode the per-page file name is the code. Because that
                            // name contains j, codes differ from chunk to chunk.
                            CodeRegr = FIleOut;
                            break;
                        default:
                            // Any other mode value is used as the search key for the grouping code
                            // on page i, with LngRef and Methode passed to the lookup.
                            CodeRegr = ChercheCodeRegroupementDansPdf(ref PDFFile, CodeRegroupement, LngRef, i, Methode, FullPathPDFOut);

                            // A code found on a page without a city also closes the range. Pages
                            // with a city close it anyway through the test below.
                            insertSeparateurPage = CodeRegr != "" & IsNull(Dest.DestCity, "") == "";
                            break;
                    }
                }

                // Holds the code of the first page examined in the pending range, which is its
                // latest page because the walk goes backward. It is reset to "" after each chunk.
                codeCourant = codeCourant == "" ? CodeRegr : codeCourant;

                // Page 1 is forced so that leading pages without an address are still written.
                if ((IsNull(Dest.DestCity, "") != "" || i == 1) | insertSeparateurPage)
                {



                    // Writes pages i through j. This must run before j is moved to i-1.
                    ExtractPages(ref PDFFile, FullPathPDFOut, i, j);

                    int n = RetVal.Length;
                    Array.Resize(ref RetVal, n + 1);

                    InfoEnvoi A = new InfoEnvoi();
                    A.Destinataire = Dest;
                    A.FullPathPdf = FullPathPDFOut;
                    A.AvecSautDePage = AvecSautDePage;
                    A.NumPage = i;
                    A.CodeRegroupement = CodeRegroupement == "Aucun" ? FIleOut : CodeRegr;
                    // The reference is looked up only when an IdRefInterne key is given; otherwise
                    // it stays "".
                    A.RefInterne = IsNull(IdRefInterne, "") == "" ? "" : ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, i, Methode, FullPathPDFOut);
                    // Without a document key, the code is the file name and the grouping code
                    // joined by a space.
                    A.CodeNewDocument = (IsNull(CodeNewDocument, "Aucun") == "Aucun" ? (FIleOut + " " + A.CodeRegroupement) : ChercheCodeRegroupementDansPdf(ref PDFFile, CodeNewDocument, LngNewDocument, i, Methode, FullPathPDFOut));
                    A.Ordre = Ordre;
                    // For example, j=5 and i=3 give 3 pages.
                    A.NbPages = j - i + 1;
                    RetVal.SetValue(A, n);
                    A = null;
                    // The next pending range ends on the page just above the one that opened this
                    // chunk.
                    j = i - 1;
                    AvecSautDePage = false;
                    codeCourant = "";
                    Dest = null;
                }
                else
                {
                    //Sinon, marque un saut de page si le Code de regroupement a changé
                    if (codeCourant != CodeRegr && codeCourant != "" && IsNull(CodeRegroupement, "Aucun") != "Aucun")
                    {
                        // The flag goes to the chunk that is written later, when a page without an
                        // address carries a different code from the first page seen in the pending
                        // range. It is never set in "Aucun" mode.
                        AvecSautDePage = true;
                    }
                }
            }

            // The reader stays open until every extraction and lookup has used it.
            PDFFile.Close();
            PDFFile.Dispose();

            return RetVal;
        }


        /// <summary>
        /// Walks the pages forward, with j holding the last page already written. TypeRupture
        /// decides on which page a chunk closes, and ListeDest keeps each page's recipient so that
        /// a chunk can take the recipient of its first page. Pages after the last cut are written
        /// by the block that follows the loop.
        /// </summary>
        public InfoEnvoi[] ChercheAdresseDansPdfOrdonnerV2(string PathPDFOrigine, string PathPDFDestination, float Left, float Top, float Witdh, float Height, int Ordre, string CodeRegroupement, int LngRef, string IdRefInterne, int LngRefInterne, string IdEmail, string IdMobile, string MethodeAdresse, string CodeNewDocument, int LngNewDocument, bool isMailevaFacture = false, string[] CarnetAdresse = null, string MethodeRegroupement = "", int PageNumberRegroupement = 1, string MethodeReference = "", int PageNumberReference = 1, string MethodeRupture = "", string TypeRupture = "", string CritereRupture = "", string ValeurCherchee = "", int LngTermeRupture = 0)
        {

            InfoEnvoi[] RetVal = new InfoEnvoi[] { };
            bool insertSeparateurPage = false;
            ToolsServices.DestinataireCourrier Dest = new ToolsServices.DestinataireCourrier();
            List<ToolsServices.DestinataireCourrier> ListeDest = new List<ToolsServices.DestinataireCourrier>();
            CodeRegroupement = CodeRegroupement == "" ? "Aucun" : CodeRegroupement;
            LocalOriginePDFPath = PathPDFOrigine;
            PdfReader PDFFile = new PdfReader(PathPDFOrigine);

            int cpt = 0;
            int pgDeb = 0;
            int pgFin = 0;
            int n = 0;
            int j = 0;
            // pg is the chunk size for the "page" break type. By default it covers the whole
            // document.
            int pg = PDFFile.NumberOfPages;
            int pgChercheValeurTrouvee = 0;
            string FullPathPDFOut = "";
            string FileOut = "";
            string codeCourant = "";
            string textePartiel = "";

            // For a "page" break, CritereRupture must parse as an integer; otherwise pg stays at
            // the page count.
            if (TypeRupture.ToLower().CompareTo("page") == 0)

            {
                if (!int.TryParse(CritereRupture, out pg))
                {
                    pg = PDFFile.NumberOfPages;
                }
            }

            for (int i = 1; i <= PDFFile.NumberOfPages; i++)
            {

                Dest = new ToolsServices.DestinataireCourrier();
                ChercheAdresseDansPdf(ref PDFFile, Left, Top, Witdh, Height, i, ref Dest, IdEmail, IdMobile, MethodeAdresse, "", CarnetAdresse);
                // ListeDest at index i-1 is page i.
                ListeDest.Add(Dest);
                switch (TypeRupture.ToLower())
                {
                    case "variable":

                        textePartiel = "";
                        // CritereRupture lists entries separated by "|", each with four
                        // ">"-separated fields: search term, number, page and method. An entry
                        // must have four fields with numeric second and third fields, or the
                        // indexing or int.Parse throws.
                        string[] critereVariable = CritereRupture.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (var CurItem in critereVariable)
                        {
                            string termeRecherche = "";
                            int numeroTerme = 0;
                            int pageTerme = 0;
                            string methodeTerme = "";

                            string[] cVariable = CurItem.Split(new string[] { ">" }, StringSplitOptions.RemoveEmptyEntries);

                            termeRecherche = cVariable[0];
                            numeroTerme = int.Parse(cVariable[1]);
                            pageTerme = int.Parse(cVariable[2]);
                            methodeTerme = cVariable[3];

                            // Results are joined with "|" only once the text is non-empty, so
                            // leading empty results vanish while later empty ones leave a trailing
                            // "|". FullPathPDFOut holds the path of the last written chunk, or ""
                            // before the first.
                            textePartiel += (textePartiel == "" ? ChercheCodeRegroupementDansPdf(ref PDFFile, termeRecherche, numeroTerme, i, methodeTerme, FullPathPDFOut) : "|" + ChercheCodeRegroupementDansPdf(ref PDFFile, termeRecherche, numeroTerme, i, methodeTerme, FullPathPDFOut));
                        }

                    // Page 1 seeds the comparison, so it never cuts.
                    if (i == 1)
                        {
                            codeCourant = textePartiel;
                        }

                        // codeCourant is overwritten on every page. An empty page therefore makes
                        // the next non-empty page cut as well.
                        insertSeparateurPage = textePartiel != "" && textePartiel.CompareTo(codeCourant) != 0;
                        codeCourant = textePartiel;
                        pgDeb = j + 1;

                        // On a cut, the chunk runs from the page after the last written one to the
                        // page before the current one; the current page opens the next chunk. For
                        // example, j=3 and i=7 give pages 4–6.
                        pgFin = i > 1 ? i - 1 : i;
                        break;
                    // "ADRESSEMOF" is the Excel ribbon's name for the same "Adresse changeante" break.
                    case "adressemof":
                    case "adresse":

                        // The same address key as the grouping code of the first method, computed
                        // here for every page.
                        textePartiel = RemoveAccent(IsNull(Dest.DestAdrsLine1, "") + IsNull(Dest.DestAdrsLine2, "") + IsNull(Dest.DestAdrsLine3, "") + IsNull(Dest.DestAdrsLine4, "") + IsNull(Dest.DestAdrsLine5, "") + IsNull(Dest.DestCP, "") + IsNull(Dest.DestCity, "")).Trim();

                        if (i == 1)
                        {
                            codeCourant = textePartiel;
                        }

                        // Also requires a city, so an address read without one never cuts.
                        insertSeparateurPage = textePartiel != "" && textePartiel.CompareTo(codeCourant) != 0 && IsNull(Dest.DestCity, "") != "";
                        codeCourant = textePartiel;
                        pgDeb = j + 1;

                        pgFin = i > 1 ? i - 1 : i;
                        break;
                    case "page":
                        // The current page is included. For example, with pg=2 and 5 pages, cuts
                        // happen at pages 2, 4 and 5, giving chunks 1–2, 3–4 and 5.
                        insertSeparateurPage = (i % pg == 0) ? true : i == PDFFile.NumberOfPages;
                        pgDeb = j + 1;
                        pgFin = i;
                        break;
                    case "chgmt_valeur":

                        // Works like "variable" with a single lookup driven by CritereRupture,
                        // LngTermeRupture and MethodeRupture.
                        textePartiel = ChercheCodeRegroupementDansPdf(ref PDFFile, CritereRupture, LngTermeRupture, i, MethodeRupture, FullPathPDFOut);


                        if (i == 1)
                        {
                            codeCourant = textePartiel;
                        }

                        insertSeparateurPage = textePartiel != "" && textePartiel.CompareTo(codeCourant) != 0;
                        codeCourant = textePartiel;
                        pgDeb = j + 1;
                        pgFin = i > 1 ? i - 1 : i;
                        break;

                    case "terme":


                        textePartiel = ChercheCodeRegroupementDansPdf(ref PDFFile, CritereRupture, LngTermeRupture, i, MethodeRupture, FullPathPDFOut);
                        // Every page whose text contains ValeurCherchee opens a new chunk except
                        // the first such page, so pages before the first hit belong to the first
                        // document. For example, with hits on pages 2 and 5 of 6, pages 1–4 are
                        // written at i=5 and pages 5–6 after the loop. An empty ValeurCherchee
                        // never cuts.
                        insertSeparateurPage = ValeurCherchee.CompareTo("") != 0 && textePartiel.Contains(ValeurCherchee) && pgChercheValeurTrouvee != 0;
                        if (ValeurCherchee.CompareTo("") != 0 && textePartiel.Contains(ValeurCherchee))
                        {
                            pgChercheValeurTrouvee = i;
                        }


                        pgDeb = j + 1;
                        pgFin = i > 1 ? i - 1 : i;
                        break;
                    case "aucune":

                        // A single chunk covering the whole document is written on the last page.
                        insertSeparateurPage = (i == PDFFile.NumberOfPages);
                        pgDeb = j + 1;
                        pgFin = i;
                        break;
                    default:
                        // Unknown break types behave like "aucune".
                        insertSeparateurPage = (i == PDFFile.NumberOfPages);
                        pgDeb = j + 1;
                        pgFin = i;
                        break;
                }
                if (insertSeparateurPage)
                {


                    // The name carries pgDeb, the chunk's first page.
                    FileOut = Path.GetFileNameWithoutExtension(PathPDFOrigine) + DateTime.Now.ToString("ddMMyyyyhhmmssffffff") + "-" + (pgDeb).ToString() + ".pdf";
                    FullPathPDFOut = Path.GetDirectoryName(PathPDFDestination) + @"\" + FileOut;
                    cpt++;


                    ExtractPages(ref PDFFile, FullPathPDFOut, pgDeb, pgFin);

                    n = RetVal.Length;
                    Array.Resize(ref RetVal, n + 1);

                    InfoEnvoi A = new InfoEnvoi();
                    A.Destinataire = ListeDest.ElementAt(pgDeb - 1);
                    A.FullPathPdf = FullPathPDFOut;
                    A.AvecSautDePage = false;
                    // j still holds the previous chunk's end here, so NumPage is the chunk's first
                    // page.
                    A.NumPage = j + 1;
                    A.Ordre = Ordre;
                    A.NbPages = pgFin - pgDeb + 1;

                    if ((isMailevaFacture && ListeDest.ElementAt(pgDeb - 1).DestEmail != "") || ListeDest.ElementAt(pgDeb - 1).IsChorus)
                    {
                        // Page lookups are relative to the chunk. With the chunk starting at page
                        // 5 (j=4), PageNumberRegroupement=2 reads page 6. They depend on j not
                        // being moved until the end of this block.
                        A.CodeRegroupement = ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, j + PageNumberRegroupement, MethodeRegroupement, FullPathPDFOut);
                    }
                    else
                    {
                        switch (CodeRegroupement)
                        {
                            case "Adresse":
                                // Built from the chunk's first page. With no address at all, it
                                // falls back to the file name.
                                string adresseRegroupement = RemoveAccent(IsNull(ListeDest.ElementAt(pgDeb - 1).DestAdrsLine1, "") + IsNull(ListeDest.ElementAt(pgDeb - 1).DestAdrsLine2, "") + IsNull(ListeDest.ElementAt(pgDeb - 1).DestAdrsLine3, "") + IsNull(ListeDest.ElementAt(pgDeb - 1).DestAdrsLine4, "") + IsNull(ListeDest.ElementAt(pgDeb - 1).DestAdrsLine5, "") + IsNull(ListeDest.ElementAt(pgDeb - 1).DestCP, "") + IsNull(ListeDest.ElementAt(pgDeb - 1).DestCity, "")).Trim();

                                if (adresseRegroupement != "")
                                {
                                    A.CodeRegroupement = adresseRegroupement;
                                }
                                else
                                {
                                    A.CodeRegroupement = FileOut;
                                }
                                break;
                            case "Aucun":
                                A.CodeRegroupement = FileOut;
                                break;
                            default:
                                // NOMFICHIER and VARIABLE use the file name instead of searching
                                // the PDF.
                                A.CodeRegroupement = (MethodeRegroupement == "NOMFICHIER" || MethodeRegroupement == "VARIABLE" ? FileOut : ChercheCodeRegroupementDansPdf(ref PDFFile, CodeRegroupement, LngRef, j + PageNumberRegroupement, MethodeRegroupement, FullPathPDFOut));
                                break;
                        }
                    }

                    // Read on page j+PageNumberReference with MethodeReference. It is empty
                    // without a key or with NOMFICHIER.
                    A.RefInterne = (IsNull(IdRefInterne, "") == "" || MethodeReference == "NOMFICHIER") ? "" : ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, j + PageNumberReference, MethodeReference, FullPathPDFOut);
                    // The document code uses the grouping page offset and method.
                    A.CodeNewDocument = (IsNull(CodeNewDocument, "Aucun") == "Aucun" ? FileOut + " " + A.CodeRegroupement : ChercheCodeRegroupementDansPdf(ref PDFFile, CodeNewDocument, LngNewDocument, j + PageNumberRegroupement, MethodeRegroupement, FullPathPDFOut));
                    RetVal.SetValue(A, n);
                    A = null;
                    // The next chunk starts after this one's last page.
                    j = pgFin;
                }
                Dest = null;
            }

            // Le troçon restant

            if (j < PDFFile.NumberOfPages)
            {
                // Writes the pages after the last cut as the final chunk. Break types whose chunks
                // end at i-1 need this because the last document has no following page to trigger
                // a cut. "page" and "aucune" already end with j at the page count, so they skip
                // this block. When no cut happened at all, the whole document goes out here.
                cpt++;
                FileOut = Path.GetFileNameWithoutExtension(PathPDFOrigine) + DateTime.Now.ToString("ddMMyyyyhhmmssffffff") + "-" + (j + 1).ToString() + ".pdf";
                FullPathPDFOut = Path.GetDirectoryName(PathPDFDestination) + @"\" + FileOut;


                ExtractPages(ref PDFFile, FullPathPDFOut, j + 1, PDFFile.NumberOfPages);

                n = RetVal.Length;
                Array.Resize(ref RetVal, n + 1);

                InfoEnvoi A = new InfoEnvoi();
                // ListeDest at index j is page j+1, the first page of this chunk.
                A.Destinataire = ListeDest.ElementAt(j);
                A.FullPathPdf = FullPathPDFOut;
                A.AvecSautDePage = false;
                A.NumPage = j + 1;
                A.Ordre = Ordre;
                A.NbPages = PDFFile.NumberOfPages - j;
                // This Maileva test ignores IsChorus and reads the code with the reference page
                // offset and method.
                if (isMailevaFacture && IsNull(ListeDest.ElementAt(j).DestEmail, "") != "")
                {
                    A.CodeRegroupement = ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, j + PageNumberReference, MethodeReference, FullPathPDFOut);
                }
                else
                {
                    switch (CodeRegroupement)
                    {
                        case "Adresse":

                            // When no city was read, CodeRegroupement keeps the InfoEnvoi default.
                            if (IsNull(ListeDest.ElementAt(j).DestCity, "") != "")
                            {
                                A.CodeRegroupement = (RemoveAccent(IsNull(ListeDest.ElementAt(j).DestAdrsLine1, "") + IsNull(ListeDest.ElementAt(j).DestAdrsLine2, "") + IsNull(ListeDest.ElementAt(j).DestAdrsLine3, "") + IsNull(ListeDest.ElementAt(j).DestAdrsLine4, "") + IsNull(ListeDest.ElementAt(j).DestAdrsLine5, "") + IsNull(ListeDest.ElementAt(j).DestCP, "") + IsNull(ListeDest.ElementAt(j).DestCity, ""))).Trim();

                            }

                            break;
                        case "Aucun":
                            A.CodeRegroupement = FileOut;
                            break;
                        default:
                            A.CodeRegroupement = (MethodeRegroupement == "NOMFICHIER" || MethodeRegroupement == "VARIABLE" ? FileOut : ChercheCodeRegroupementDansPdf(ref PDFFile, CodeRegroupement, LngRef, j + PageNumberRegroupement, MethodeRegroupement, FullPathPDFOut));
                            break;
                    }
                }
                A.RefInterne = (IsNull(IdRefInterne, "") == "" || MethodeReference == "NOMFICHIER" ? "" : ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, j + PageNumberReference, MethodeReference, FullPathPDFOut));

                A.CodeNewDocument = (IsNull(CodeNewDocument, "Aucun") == "Aucun" ? FileOut + " " + A.CodeRegroupement : ChercheCodeRegroupementDansPdf(ref PDFFile, CodeNewDocument, LngNewDocument, j + PageNumberRegroupement, MethodeRegroupement, FullPathPDFOut));
                RetVal.SetValue(A, n);
                A = null;
            }

            // The reader is closed only after the final chunk's lookups.
            PDFFile.Close();
            PDFFile.Dispose();

            return RetVal;
        }

        /// <summary>
        /// Walks pages backward like the first splitter, passing NomPrenom and no address book to
        /// the recipient read. A range closes at a page whose email matches EMAIL_REGEX and whose
        /// code differs from the last written chunk's code, or at page 1.
        /// </summary>
        public InfoEnvoi[] ChercheInfoContraliaDansPdfOrdonner(string PathPDFOrigine, string PathPDFDestination, float Left, float Top, float Witdh, float Height, int Ordre, string CodeRegroupement, int LngRef, string IdRefInterne, int LngRefInterne, string IdEmail, string IdMobile, string Methode, string NomPrenom)
        {

            InfoEnvoi[] RetVal = new InfoEnvoi[] { };
            int j = 0;
            bool AvecSautDePage = false;
            string codeCourant = "";
            CodeRegroupement = CodeRegroupement == "" ? "Aucun" : CodeRegroupement;
            LocalOriginePDFPath = PathPDFOrigine;
            PdfReader PDFFile = new PdfReader(PathPDFOrigine);
            j = PDFFile.NumberOfPages;

            for (int i = PDFFile.NumberOfPages; i > 0; i--)
            {
                ToolsServices.DestinataireCourrier Dest = new ToolsServices.DestinataireCourrier();
                ChercheAdresseDansPdf(ref PDFFile, Left, Top, Witdh, Height, i, ref Dest, IdEmail, IdMobile, Methode, NomPrenom, null);
                string CodeRegr = "";
                // No timestamp is used here: the name is the source name, "-" and j, the chunk's
                // last page.
                string FIleOut = Path.GetFileName(PathPDFOrigine).Replace(".pdf", "") + "-" + j.ToString() + ".pdf";
                string FullPathPDFOut = Path.GetDirectoryName(PathPDFDestination) + @"\" + FIleOut;
                switch (CodeRegroupement)
                {
                    case "Adresse":
                        // In "Adresse" mode this method groups by email address with accents
                        // removed.
                        CodeRegr = (RemoveAccent(IsNull(Dest.DestEmail, ""))).Trim();
                        break;
                    case "Aucun":
                        CodeRegr = FIleOut;
                        break;
                    default:
                        CodeRegr = ChercheCodeRegroupementDansPdf(ref PDFFile, CodeRegroupement, LngRef, i, Methode, FullPathPDFOut);
                        break;
                }
                // Page 1 always reaches the write so that leading pages are emitted.
                if (!String.IsNullOrEmpty(Dest.DestEmail) || i == 1)
                {
                    //mail avec une autre adresse dans la signature masque l'adresse principale.

                    if (System.Text.RegularExpressions.Regex.IsMatch(Dest.DestEmail, EMAIL_REGEX, RegexOptions.IgnoreCase) || i == 1)
                    {
                        // A matching page with the same code as the chunk just written stays
                        // pending and goes out with the next earlier cut. For example, with emails
                        // on pages 1, 3 and 4, and pages 3 and 4 both coded "X": page 4 is written
                        // alone, page 3 does not cut, and page 1 writes pages 1–3.
                        if ((codeCourant != CodeRegr) || i == 1)
                        {
                            ExtractPages(ref PDFFile, FullPathPDFOut, i, j);

                            int n = RetVal.Length;
                            Array.Resize(ref RetVal, n + 1);

                            InfoEnvoi A = new InfoEnvoi();
                            A.Destinataire = Dest;
                            A.FullPathPdf = FullPathPDFOut;
                            A.AvecSautDePage = AvecSautDePage;
                            A.NumPage = i;
                            A.CodeRegroupement = CodeRegroupement == "Aucun" ? FIleOut : CodeRegr;
                            A.RefInterne = IsNull(IdRefInterne, "") == "" ? "" : ChercheCodeRegroupementDansPdf(ref PDFFile, IdRefInterne, LngRefInterne, i, Methode, FullPathPDFOut);
                            A.Ordre = Ordre;
                            A.NbPages = j - i + 1;
                            RetVal.SetValue(A, n);
                            A = null;
                            j = i - 1;
                            AvecSautDePage = false;
                            // Unlike the first splitter, codeCourant keeps the code of the last
                            // written chunk instead of being reset.
                            codeCourant = CodeRegr;
                            Dest = null;
                        }
                    }
                }
            }

            PDFFile.Close();
            PDFFile.Dispose();

            return RetVal;
        }



        #region Public Methods
        /// <summary>
        /// Suppression de fichiers déposés dans un répertoire d'infoEnvoi
        /// </summary>
        /// <param name="FichiersASupprimer">La liste des fichiers à supprimer sous forme de infoEnvoi</param>
        /// <returns></returns>
        public string SupprimeFichierInfoEnvoi(InfoEnvoi[] FichiersASupprimer)
        {
            // Returns "" on success. The first failure stops the loop, leaves later files
            // untouched, and returns the message with the exception text. A null array ends up in
            // the catch through the foreach.
            string RetStr = "";
            try
            {
                foreach (InfoEnvoi CurItem in FichiersASupprimer)
                {
                    // Missing files are skipped, so repeated calls on the same records do not
                    // fail.
                    if (System.IO.File.Exists(CurItem.FullPathPdf))
                    {
                        System.IO.File.Delete(CurItem.FullPathPdf);
                    }
                }
            }
            catch (Exception ex)
            {
                RetStr = "Erreur lors de la suppression des fichiers!" + Environment.NewLine + ex.Message;
            }
            return RetStr;

        }
        /// <summary>
        /// Regrouper un tableau de fichier InfoEnvoi regroupant Variable LISTEENVOI
        /// </summary>
        /// <param name="ListeOrigine">une object structure paramettage pdfAEnvoyer le parametre a gauche (avant='Page de garde' page ou pdf a insérer, apres avec check box choix de positionnement de page a insérer)</param>
        /// <param name="PathPDFOrigine">Le chemin du pdf ou des pages seront insérer </param>
        /// <param name="PathPDFDestination">Le chemin du pdf ou sera enregistrer le pdf final</param>
        /// <param name="CommenceAuRecto">Les fichiers pdf doivent commencer au recorto si true</param>
        /// <returns></returns>
        public InfoEnvoi[] GrouperPdf(ParametresPdfAEnvoyer ListeOrigine, string PathPDFOrigine, string PathPDFDestination, bool CommenceAuRecto)
        {


            InfoEnvoi[] RetVal = new InfoEnvoi[] { };

            ToolsServices.EsycomFile[] FilesOut = new ToolsServices.EsycomFile[] { };
            ToolsServices.DestinataireCourrier Dest = new ToolsServices.DestinataireCourrier();

            ToolsServices.DestinataireCourrier DestCod = new ToolsServices.DestinataireCourrier();
            // One entry per distinct CodeRegroupement, with the number of records in it.
            var Grp = from Items in ListeOrigine.InfoPdfs
                      group Items by Items.CodeRegroupement into Itemgrouper
                      select new
                      {
                          CodeRegroupement = Itemgrouper.Key,
                          Nb = Itemgrouper.Count()
                      };
            foreach (var ItemGroup in Grp)
            {
                // Sorting by Ordre and NumPage puts the reversed output of the backward splitters
                // back into page order. CodeRegroupement is constant within a group.
                var items = (from item in ListeOrigine.InfoPdfs
                             where item.CodeRegroupement == ItemGroup.CodeRegroupement
                             orderby item.CodeRegroupement, item.Ordre, item.NumPage, item.CodeNewDocument
                             select item);

                // Group-level values come from the first sorted record.
                string CodeRegroupement = items.First().CodeRegroupement;

                string RefInterne = items.First().RefInterne;
                // "Vide" acts as the previous document code, so the first record counts as a new
                // document unless its own code is "Vide".
                string CodeNewDocument = "Vide";
                ToolsServices.DestinataireCourrier DestItem = items.First().Destinataire;
                bool AvecSautDePage = items.First().AvecSautDePage;
                // FilesOut is reused for each group and is emptied here.
                Array.Resize(ref FilesOut, 0);

                // Materialised so that NbPages updates and the next-record lookup act on the same
                // objects.
                var tmpfix = items.ToList();
                int nbrPages = 0;
                int NbPagesDocument = 0;
                foreach (var iItem in tmpfix)
                {

                    if(iItem.PageToInsert != null && iItem.PageToInsert.FileData != null)
                    {
                        // Ajout des pages initiales des documents (Metadata Optionnel)
                        InsertPageOptions lInsertPageOptions;

                        // Any other text, null included, selects the first page.
                        switch (iItem.InsertOu)
                        {
                            case "toutes les pages":
                                lInsertPageOptions = InsertPageOptions.ToutesPages; break;
                            case "la dernière page":
                                lInsertPageOptions = InsertPageOptions.DernierePage; break;
                            default: //Première page
                                lInsertPageOptions = InsertPageOptions.PremierePage; break;
                        }

                        // A first-page insert is added once per document, only when
                        // CodeNewDocument changes from the previous record; other positions are
                        // added to every file. NbPages grows by one whatever the option.
                        if (CodeNewDocument != iItem.CodeNewDocument || lInsertPageOptions != InsertPageOptions.PremierePage)
                        {
                            InsertPageToPDF(iItem.FullPathPdf, iItem.PageToInsert, lInsertPageOptions, ListeOrigine.RectoVerso);
                            iItem.NbPages += 1;
                        }

                    }

                    if (!string.IsNullOrEmpty(iItem.FondDePage))
                    {
                        InsertFondPageOptions lInsertFondPageOptions = InsertFondPageOptions.ToutesPages;

                        if (iItem.InsertFondPageInFirstPage)
                        {
                            lInsertFondPageOptions = InsertFondPageOptions.PremierePage;
                        }

                        // The background goes on the first page only when
                        // InsertFondPageInFirstPage is set, and on all pages otherwise.
                        AddFondDePageToPDF(iItem.FullPathPdf, iItem.FondDePage, ListeOrigine.RectoVerso, lInsertFondPageOptions);
                    }

                    // In duplex with recto start, a document with an odd page count gets a blank
                    // page at its end, so the next document starts on a front side. For example, 3
                    // pages become 4. A document runs over the consecutive files that share its
                    // CodeNewDocument, and the blank page goes at the end of its last file.
                    NbPagesDocument = (CodeNewDocument != iItem.CodeNewDocument ? 0 : NbPagesDocument) + iItem.NbPages;
                    // The record following this one in the sorted list, found by reference, or
                    // null for the last record.
                    InfoEnvoi Suivant = tmpfix.SkipWhile(i => i != iItem).ElementAtOrDefault(1);
                    if ((Suivant == null || Suivant.CodeNewDocument != iItem.CodeNewDocument) && CommenceAuRecto == true && NbPagesDocument % 2 == 1 && ListeOrigine.RectoVerso == true)
                    {
                        InsertPageToPDF(iItem.FullPathPdf, new EsycomFile { FileData = Properties.Resources.BlankPage }, InsertPageOptions.DernierePage, ListeOrigine.RectoVerso);
                        iItem.NbPages += 1;
                    }
                    // This must be set after the document's page count, which compares against
                    // the previous file's document code.
                    CodeNewDocument = iItem.CodeNewDocument;

                    // The chunk is read into memory and then deleted from disk, so the input
                    // records' paths no longer exist after this call.
                    byte[] FileData = FileToByteArray(iItem.FullPathPdf);
                    ToolsServices.EsycomFile Fichier = new ToolsServices.EsycomFile();
                    Fichier.FileData = FileData;
                    Fichier.FileName = Path.GetFileName(iItem.FullPathPdf);
                    int n = FilesOut.Length;
                    Array.Resize(ref FilesOut, n + 1);
                    FilesOut.SetValue(Fichier, n);
                    Fichier = null;
                    System.IO.File.Delete(iItem.FullPathPdf);
                    // The group total includes added cover and blank pages.
                    nbrPages = nbrPages + iItem.NbPages;
                }


                int m = RetVal.Length;
                Array.Resize(ref RetVal, m + 1);


                InfoEnvoi I = new InfoEnvoi();

                string[] fichiers = FilesOut[0].FileName.Split('!');
                string FNameOut = "";
                for (int i = 0; i < fichiers.Count(); i++)
                {
                    FNameOut = FNameOut + fichiers[i];

                }

                // A single file keeps its own name. Several files take the first name, " ! ", the
                // count and a suffix: "lot-5.pdf" with 3 files gives "lot-5.pdf ! 3 fichiers
                // groupés.pdf". Accents are removed from the name part.
                FNameOut = (int)ItemGroup.Nb == 1 ? RemoveAccent(FilesOut[0].FileName) : RemoveAccent(FilesOut[0].FileName) + " ! " + (int)ItemGroup.Nb + " fichiers groupés.pdf";






                // PathPDFDestination is concatenated directly, so it must end with a directory
                // separator for the file to land inside that directory.
                ToolsServices.EsycomFile SaveOut = CreateMergedPDF(PathPDFDestination + FNameOut, FilesOut, FNameOut);
                SaveOut = null;

                // The grouped record takes the first record's recipient, break flag and reference.
                // Ordre, NumPage and CodeNewDocument keep their defaults.
                I.FullPathPdf = PathPDFDestination + FNameOut;
                I.Destinataire = DestItem;
                I.NbPages = nbrPages;
                I.AvecSautDePage = AvecSautDePage;
                I.CodeRegroupement = CodeRegroupement;
                I.RefInterne = RefInterne;
                RetVal.SetValue(I, m);
            }

            Array.Resize(ref FilesOut, 0);

            InfoEnvoi[] RetVal2 = RetVal;
            return RetVal2;


        }

        #endregion

    }

}
