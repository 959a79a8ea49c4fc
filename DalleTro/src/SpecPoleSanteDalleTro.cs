/*
 * Reads, splits, merges and rewrites PDF files for outgoing mail, and pulls recipient addresses,
 * grouping codes and sheet numbers out of page text. Text is read by region through
 * DecoupePdfReader, using either iTextSharp or the Pdfium library, and the address, code and
 * page-number searches all build on it. Merging, blank-page padding, page insertion and
 * backgrounds use iTextSharp PdfCopy or PdfStamper, often rewriting a file in place after loading
 * its bytes. SplitPliVolumineux and OldGrouperPdf combine these steps to turn a list of InfoEnvoi
 * entries into new merged PDFs. The Pdfium path depends on the public LocalOriginePDFPath field,
 * which SplitPliVolumineux sets before any extraction.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using Telerik.WinControls.UI;
using System.Resources;
using System.Data;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Patagames.Pdf.Net;
using System.Reflection.Emit;
using System.Net.Mail;
using System.Security.Cryptography;
using Telerik.WinControls;

namespace DalleTro
{
    /// <summary>
    /// Holds no per-document state apart from LocalOriginePDFPath and the dispose flag, so one
    /// instance can process several files in a row.
    /// </summary>
    public class SpecPoleSanteDalleTro : IDisposable
    {
        /// <summary>
        /// Matches a five-character French postal code: a department part of 01 to 98, or 2A or 2B,
        /// followed by three digits. For example, "75001" and "2A004" match, but "99001" and "7500"
        /// do not.
        /// </summary>
        private const string ZIP_REGEX = @"^(0[1-9]|[1-8][0-9]|9[0-8]|(2A)|(2B))[0-9]{3}$";

        /// <summary>
        /// Standard dispose pattern: it releases the handle through Dispose(true) and then stops
        /// the finalizer from running.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set once disposal has run, so that a second Dispose call returns at once and does
        /// nothing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// The only resource this class disposes. It wraps a zero pointer and is released in
        /// Dispose(true).
        /// </summary>
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// disposing is true when called from Dispose() and false from a finalizer. Only the true
        /// case touches the managed handle.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Returns RemplacePar when Texte is null or empty, and otherwise returns Texte unchanged.
        /// The address code compares IsNull(x, "") with "" to test for blank fields.
        /// </summary>
        public string IsNull(string Texte, string RemplacePar)
        {
            if (String.IsNullOrEmpty(Texte))
            {
                Texte = RemplacePar;
            }
            return Texte;
        }

        /// <summary>
        /// Maps a French country name to its two-letter ISO code. Names that are not in the table,
        /// including "FRANCE", give "", which the address parser takes to mean "not a country
        /// line". Several spellings map to the same code, such as PAYS-BAS and PAYS BAS, and the GB
        /// aliases. Accented capitals have to match exactly: "ALGERIE" without the accent gives "".
        /// </summary>
        public string CodePays(string NomPays)
        {
            // The input is trimmed and uppercased before the switch, so " belgique " matches
            // "BELGIQUE". A null NomPays throws here.
            switch (NomPays.TrimEnd().ToUpper().Trim())
            {
                case "AFGHANISTAN": return "AF";
                case "AFRIQUE DU SUD": return "ZA";
                case "ALBANIE": return "AL";
                case "ALGÉRIE": return "DZ";
                case "ALLEMAGNE": return "DE";
                case "ANDORRE": return "AD";
                case "ANGOLA": return "AO";
                case "ANGUILLA": return "AI";
                case "ANTARCTIQUE": return "AQ";
                case "ANTIGUA ET BARBUDA": return "AG";
                case "ANTILLES NÉERLANDAISES": return "AN";
                case "ARABIE SAOUDITE": return "SA";
                case "ARGENTINE": return "AR";
                case "ARMÉNIE": return "AM";
                case "ARUBA": return "AW";
                case "AUSTRALIE": return "AU";
                case "AUTRICHE": return "AT";
                case "AZERBAIDJAN": return "AZ";
                case "BAHAMAS": return "BS";
                case "BAHREIN": return "BH";
                case "BANGLADESH": return "BD";
                case "BARBADE": return "BB";
                case "BÉLARUS": return "BY";
                case "BELGIQUE": return "BE";
                case "BELIZE": return "BZ";
                case "BÉNIN": return "BJ";
                case "BERMUDES": return "BM";
                case "BHOUTAN": return "BT";
                case "BOLIVIE": return "BO";
                case "BOSNIE-HERZÉGOVINE": return "BA";
                case "BOTSWANA": return "BW";
                case "BOUVET": return "BV";
                case "BRÉSIL": return "BR";
                case "BRUNEI DARUSSALAM": return "BN";
                case "BULGARIE": return "BG";
                case "BURKINA FASO": return "BF";
                case "BURUNDI": return "BI";
                case "CAÏMANS": return "KY";
                case "CAMBODGE": return "KH";
                case "CAMEROUN": return "CM";
                case "CANADA": return "CA";
                case "CAP-VERT": return "CV";
                case "CENTRAFRIQUE": return "CF";
                case "CHILI": return "CL";
                case "CHINE": return "CN";
                case "CHRISTMAS": return "CX";
                case "CHYPRE": return "CY";
                case "COCOS": return "CC";
                case "COLOMBIE": return "CO";
                case "COMORES": return "KM";
                case "CONGO": return "CG";
                case "CONGO, LA RÉPUBLIQUE DÉMOCRATIQUE DU": return "CD";
                case "COOK": return "CK";
                case "CORÉE": return "KR";
                case "CORÉE POPULAIRE": return "KP";
                case "COSTA RICA": return "CR";
                case "CÔTE D'IVOIRE": return "CI";
                case "CROATIE": return "HR";
                case "CUBA": return "CU";
                case "DANEMARK": return "DK";
                case "DJIBOUTI": return "DJ";
                case "DOMINIQUE": return "DM";
                case "EGYPTE": return "EG";
                case "EL SALVADOR": return "SV";
                case "EMIRATS ARABES UNIS": return "AE";
                case "EQUATEUR": return "EC";
                case "ERYTHRÉE": return "ER";
                case "ESPAGNE": return "ES";
                case "ESTONIE": return "EE";
                case "ETATS-UNIS": return "US";
                case "USA": return "US";
                case "ETHIOPIE": return "ET";
                case "FALKLAND": return "FK";
                case "FÉROÉ": return "FO";
                case "FIDJI": return "FJ";
                case "FINLANDE": return "FI";
                case "GABON": return "GA";
                case "GAMBIE": return "GM";
                case "GÉORGIE": return "GE";
                case "GÉORGIE DU SUD ET LES ILES SANDWICH DU SUD": return "GS";
                case "GHANA": return "GH";
                case "GIBRALTAR": return "GI";
                case "GRÈCE": return "GR";
                case "GRENADE": return "GD";
                case "GROENLAND": return "GL";
                case "GUADELOUPE": return "GP";
                case "GUAM": return "GU";
                case "GUATEMALA": return "GT";
                case "GUINÉE": return "GN";
                case "GUINÉE-BISSAU": return "GW";
                case "GUINÉE ÉQUATORIALE": return "GQ";
                case "GUYANA": return "GY";
                case "GUYANE FRANÇAISE": return "GF";
                case "HAÏTI": return "HT";
                case "HEARD ET MC DONALD": return "HM";
                case "HONDURAS": return "HN";
                case "HONG-KONG": return "HK";
                case "HONGRIE": return "HU";
                case "ILES MINEURES DES ETATS-UNIS": return "UM";
                case "ILES VIERGES BRITANNIQUES": return "VG";
                case "ILES VIERGES DES ETATS-UNIS": return "VI";
                case "INDE": return "IN";
                case "INDONÉSIE": return "ID";
                case "IRAN": return "IR";
                case "IRAQ": return "IQ";
                case "IRLANDE": return "IE";
                case "ISLANDE": return "IS";
                case "ISRAËL": return "IL";
                case "ITALIE": return "IT";
                case "JAMAÏQUE": return "JM";
                case "JAPON": return "JP";
                case "JORDANIE": return "JO";
                case "KAZAKHSTAN": return "KZ";
                case "KENYA": return "KE";
                case "KIRGHIZISTAN": return "KG";
                case "KIRIBATI": return "KI";
                case "KOWEÏT": return "KW";
                case "LAOS": return "LA";
                case "LESOTHO": return "LS";
                case "LETTONIE": return "LV";
                case "LIBAN": return "LB";
                case "LIBÉRIA": return "LR";
                case "LIBYE": return "LY";
                case "LIECHTENSTEIN": return "LI";
                case "LITUANIE": return "LT";
                case "LUXEMBOURG": return "LU";
                case "MACAO": return "MO";
                case "MACÉDOINE, L'EX-RÉPUBLIQUE YOUGOSLAVE DE": return "MK";
                case "MADAGASCAR": return "MG";
                case "MALAISIE": return "MY";
                case "MALAWI": return "MW";
                case "MALDIVES": return "MV";
                case "MALI": return "ML";
                case "MALTE": return "MT";
                case "MARIANNES SEPTENTRIONALES": return "MP";
                case "MAROC": return "MA";
                case "MARSHALL": return "MH";
                case "MARTINIQUE": return "MQ";
                case "MAURICE": return "MU";
                case "MAURITANIE": return "MR";
                case "MAYOTTE": return "YT";
                case "MEXIQUE": return "MX";
                case "MICRONÉSIE": return "FM";
                case "MOLDAVIE": return "MD";
                case "MONACO": return "MC";
                case "MONGOLIE": return "MN";
                case "MONTSERRAT": return "MS";
                case "MOZAMBIQUE": return "MZ";
                case "MYANMAR": return "MM";
                case "NAMIBIE": return "NA";
                case "NAURU": return "NR";
                case "NÉPAL": return "NP";
                case "NICARAGUA": return "NI";
                case "NIGER": return "NE";
                case "NIGÉRIA": return "NG";
                case "NIOUÉ": return "NU";
                case "NORFOLK": return "NF";
                case "NORVÈGE": return "NO";
                case "NOUVELLE-CALÉDONIE": return "NC";
                case "NOUVELLE-ZÉLANDE": return "NZ";
                case "OCÉAN INDIEN": return "IO";
                case "OMAN": return "OM";
                case "OUGANDA": return "UG";
                case "OUZBEKISTAN": return "UZ";
                case "PAKISTAN": return "PK";
                case "PALAU": return "PW";
                case "PALESTINIEN OCCUPÉ, TERRITOIRE": return "PS";
                case "PANAMA": return "PA";
                case "PAPOUASIE-NOUVELLE-GUINÉE": return "PG";
                case "PARAGUAY": return "PY";
                case "PAYS-BAS": return "NL";
                case "PAYS BAS": return "NL";
                case "PÉROU": return "PE";
                case "PHILIPPINES": return "PH";
                case "PITCAIRN": return "PN";
                case "POLOGNE": return "PL";
                case "POLYNÉSIE FRANÇAISE": return "PF";
                case "PORTO RICO": return "PR";
                case "PORTUGAL": return "PT";
                case "QATAR": return "QA";
                case "RÉPUBLIQUE SLOVAQUE": return "SK";
                case "RÉPUBLIQUE TCHÈQUE": return "CZ";
                case "RÉPUBLIQUE DOMINICAINE": return "DO";
                case "RÉUNION": return "RE";
                case "ROUMANIE": return "RO";
                case "ROYAUME-UNI": return "GB";
                case "ROYAUME UNI": return "GB";
                case "GRANDE BRETAGNE": return "GB";
                case "GRANDE-BRETAGNE": return "GB";
                case "ANGLETERRE": return "GB";
                case "ENGLAND": return "GB";
                case "ECOSSE": return "GB";
                case "ÉCOSSE": return "GB";
                case "SCOTLAND": return "GB";
                case "RUSSIE": return "RU";
                case "RWANDA": return "RW";
                case "SAHARA OCCIDENTAL": return "EH";
                case "SAINT-KITTS-ET-NEVIS": return "KN";
                case "SAINT-MARIN": return "SM";
                case "SAINT-PIERRE-ET-MIQUELON": return "PM";
                case "SAINT-VINCENT-ET-LES-GRENADINES": return "VC";
                case "SAINTE-HÉLÈNE": return "SH";
                case "SAINTE-LUCIE": return "LC";
                case "SALOMON": return "SB";
                case "SAMOA": return "WS";
                case "SAMOA AMÉRICAINES": return "AS";
                case "SAO TOMÉ-ET-PRINCIPE": return "ST";
                case "SÉNÉGAL": return "SN";
                case "SERBIE-ET-MONTÉNÉGRO": return "CS";
                case "SEYCHELLES": return "SC";
                case "SIERRA LEONE": return "SL";
                case "SINGAPOUR": return "SG";
                case "SLOVÉNIE": return "SI";
                case "SOMALIE": return "SO";
                case "SOUDAN": return "SD";
                case "SRI LANKA": return "LK";
                case "SUÈDE": return "SE";
                case "SUEDE": return "SE";
                case "SUISSE": return "CH";
                case "SURINAME": return "SR";
                case "SVALBARD ET ÎLE JAN MAYEN": return "SJ";
                case "SWAZILAND": return "SZ";
                case "SYRIE": return "SY";
                case "TADJIKISTAN": return "TJ";
                case "TAÏWAN": return "TW";
                case "TANZANIE": return "TZ";
                case "TCHAD": return "TD";
                case "TERRES AUSTRALES FRANÇAISES": return "TF";
                case "THAÏLANDE": return "TH";
                case "TIMOR-LESTE": return "TL";
                case "TOGO": return "TG";
                case "TOKÉLAOU": return "TK";
                case "TONGA": return "TO";
                case "TRINITÉ-ET-TOBAGO": return "TT";
                case "TUNISIE": return "TN";
                case "TURKMÉNISTAN": return "TM";
                case "TURKS ET CAIQUES": return "TC";
                case "TURQUIE": return "TR";
                case "TUVALU": return "TV";
                case "UKRAINE": return "UA";
                case "URUGUAY": return "UY";
                case "VANUATU": return "VU";
                case "VATICAN": return "VA";
                case "VENEZUELA": return "VE";
                case "VIET NAM": return "VN";
                case "WALLIS ET FUTUNA": return "WF";
                case "YÉMEN": return "YE";
                case "ZAMBIE": return "ZM";
                case "ZIMBABWE": return "ZW";
                // An empty string marks an unknown name. Callers use it to choose the default "FR"
                // or to treat the line as part of the street address.
                default: return "";
            }
        }

        /// <summary>
        /// Converti un fichier en tableau de Byte
        /// </summary>
        /// <param name="_FileName">Full Path File name</param>
        /// <returns>return Byte array</returns>
        public byte[] FileToByteArray(string _FileName)
        {
            // Reads the whole file in one ReadBytes call, sized from FileInfo.Length cast to
            // Int32, so the file has to fit in an int-sized buffer. Any exception is thrown again
            // to the caller. The merge and split methods use this to turn a PDF they just wrote
            // back into bytes.
            byte[] _Buffer = null;
            try
            {
                // Open file for reading
                System.IO.FileStream _FileStream = new System.IO.FileStream(_FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // attach filestream to binary reader
                System.IO.BinaryReader _BinaryReader = new System.IO.BinaryReader(_FileStream);
                // get total byte length of the file
                long _TotalBytes = new System.IO.FileInfo(_FileName).Length;
                // read entire file into buffer
                _Buffer = _BinaryReader.ReadBytes((Int32)_TotalBytes);
                // close file reader
                _FileStream.Close();
                _FileStream.Dispose();
                _BinaryReader.Close();
                _BinaryReader.Dispose();
            }
            catch (Exception _Exception)
            {
                // Error
                throw _Exception;
            }
            // Returns null only if an exception was thrown, and in that case the throw has already
            // left the method.
            return _Buffer;
        }

        /// <summary>
        /// Enlève les accents d'une chaine pour la renvoyer
        /// </summary>
        public string RemoveAccent(string stIn)
        {
            // Decomposes accented letters into base letter plus combining mark (FormD), so the
            // marks can be removed one by one below.
            string stFormD = stIn.Normalize(System.Text.NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                System.Globalization.UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                // Keeps every character except non-spacing marks. For example, "É" becomes "E"
                // plus an acute mark, and only "E" is kept.
                if (uc != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }
            // After recomposing, removes the characters / \ > < : " | ? * so the result can be
            // used as a Windows file name. For example, "Évry/Nord" becomes "EvryNord".
            return (sb.ToString().Normalize(System.Text.NormalizationForm.FormC)).Replace("/", "").Replace(@"\", "").Replace(">", "").Replace("<", "").Replace(":", "").Replace("\"", "").Replace("|", "").Replace("?", "").Replace("*", "");
        }

        /// <summary>
        /// Appends every page of each source, in array order, into targetPDF. It then reads the
        /// written file back and returns its bytes under RetourFileName. The merged file stays on
        /// disk at targetPDF.
        /// </summary>
        public EsycomFile CreateMergedPDF(string targetPDF, EsycomFile[] sourceFile, string RetourFileName)
        {
            EsycomFile Retour = new EsycomFile();

            // Any existing file at the target path is removed first, so the FileMode.Create stream
            // always starts empty.
            if (File.Exists(targetPDF)) File.Delete(targetPDF);

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(document, stream);
                document.Open();

                // Each source is read from its in-memory bytes, not from disk, so the callers'
                // temporary files may already have been deleted.
                foreach (EsycomFile efsourceFile in sourceFile)
                {
                    PdfReader reader = new PdfReader(efsourceFile.FileData);

                    pdf.AddDocument(reader);
                    reader.Close();
                    reader = null;
                }
                // The document and the copy writer are closed before the bytes are read back, so
                // FileToByteArray sees the finished PDF.
                if (document != null)
                    document.Close();
                pdf.Close();
                stream.Close();
                stream.Dispose();


                //On retourne les datas
                byte[] data = FileToByteArray(targetPDF);
                // The returned object holds the bytes of the file on disk, while FileName is the
                // caller's display name, not the path.
                Retour.FileData = data;
                Retour.FileName = RetourFileName;
            }

            return Retour;
        }

        /// <summary>
        /// Works like CreateMergedPDF, but after each source that has an odd page count, except the
        /// last, it adds a blank page, so the next source starts on a front side. For example,
        /// sources of 3, 2 and 1 pages give 3 + blank + 2 + 1 = 7 pages.
        /// </summary>
        public EsycomFile CreateMergedPDFRectoVerso(string targetPDF, EsycomFile[] sourceFile, string RetourFileName)
        {
            EsycomFile Retour = new EsycomFile();

            if (File.Exists(targetPDF)) File.Delete(targetPDF);

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(document, stream);
                document.Open();
                // The blank page comes from the embedded BlankPage resource and is imported once,
                // then added as many times as needed.
                PdfReader readerBlankPage = new PdfReader(Properties.Resources.BlankPage);
                PdfWriter writerBlankPage = pdf;
                PdfImportedPage pageBlankPage = writerBlankPage.GetImportedPage(readerBlankPage, 1);

                // IWert is the number of sources and ICount is the 1-based position of the current
                // one, which lets the last source skip the padding page.
                int IWert = sourceFile.Count();
                int ICount = 0;
                foreach (EsycomFile efsourceFile in sourceFile)
                {
                    ICount++;
                    PdfReader reader = new PdfReader(efsourceFile.FileData);
                    pdf.AddDocument(reader);

                    // Tests the lowest bit of the page count, which is 1 exactly when the count is
                    // odd.
                    if ((reader.NumberOfPages & 1) == 1) //If dividing by two gives remainder one, then...
                    {
                        if (ICount < IWert) pdf.AddPage(pageBlankPage);
                    }
                    reader.Close();
                    reader = null;
                }
                try
                {
                    // Any exception thrown while closing the document is ignored here. pdf.Close()
                    // and the read-back below still run.
                    if (document != null) document.Close();
                }
                catch (Exception Err)
                {
                }

                pdf.Close();
                stream.Close();
                stream.Dispose();


                //On retourne les datas
                byte[] data = FileToByteArray(targetPDF);
                Retour.FileData = data;
                Retour.FileName = RetourFileName;
            }

            return Retour;
        }

        /// <summary>
        /// Writes pages startPage to endPage, inclusive and 1-based, of an open reader into a new
        /// PDF at outputPdfPath. The reader is left open for the caller, which may extract several
        /// ranges from it.
        /// </summary>
        public void ExtractPages(ref PdfReader reader, string outputPdfPath, int startPage, int endPage)
        {
            try
            {
                // If the range is reversed, it collapses to the single page endPage. For example,
                // (5, 3) copies only page 3.
                if (startPage > endPage) startPage = endPage;

                using (FileStream stream = new FileStream(outputPdfPath, FileMode.Create))
                {
                    Document document = new Document(PageSize.A4);
                    PdfCopy pdfCopyProvider = new PdfCopy(document, stream);
                    PdfWriter writer = pdfCopyProvider;
                    document.Open();

                    // Every page in the range must exist in the reader. iTextSharp rejects page
                    // numbers outside 1 to NumberOfPages.
                    for (int i = startPage; i <= endPage; i++)
                    {
                        var page = writer.GetImportedPage(reader, i);
                        pdfCopyProvider.AddPage(page);
                    }
                    pdfCopyProvider.Close();
                    pdfCopyProvider.Dispose();
                    stream.Close();
                    stream.Dispose();
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Decoupe un PDF x, y , largeur ,hauteur et recupère le Texte contenu
        /// </summary>
        /// <param name="doc">Objet PdfReader source</param>
        /// <param name="Left">position horizontale</param>
        /// <param name="Top">position verticale</param>
        /// <param name="Witdh">Largeur du bloc</param>
        /// <param name="Height">Hauteur du bloc</param>
        /// <returns>retourne le texte du bloc à la bonne page</returns>
        public string DecoupePdfReader(ref PdfReader doc, float Left, float Top, float Witdh, float Height, int PageNumber, string Methode, string Cible)
        {
            // Returns the text found in a rectangle of one page. Methode "IUM" selects Pdfium, and
            // any other value selects iTextSharp's region filter. Left, Witdh and Height are in
            // millimetres, and Top is scaled by ten (centimetres) in the vertical formula.
            string Retour = "";
            string OutputPath = "";
            switch (Methode)
            {
                case "IUM":
                    // The page is first copied into a one-page PDF in the Internet cache folder,
                    // named after LocalOriginePDFPath. That field must therefore hold the source
                    // path before this branch runs.
                    OutputPath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + "\\" + Path.GetFileName(LocalOriginePDFPath);
                    ExtractPages(ref doc, OutputPath, PageNumber, PageNumber);
                    Retour = DecoupePdfIUM(OutputPath, Left, Top, Witdh, Height, PageNumber, Cible);
                    // The temporary one-page file is deleted once its text has been read.
                    File.Delete(OutputPath);
                    break;
                default:
                    // ITEXTSHARP

                    float x = iTextSharp.text.Utilities.MillimetersToPoints(Left);
                    // Turns a top-based position into PDF's bottom-up origin on an A4 page 297 mm
                    // high. For example, Top 5 and Height 55 give 297 - 50 - 55 = 192 mm.
                    float y = iTextSharp.text.Utilities.MillimetersToPoints(297 - ((Top) * 10) - Height);
                    float largeur = iTextSharp.text.Utilities.MillimetersToPoints(Left) + iTextSharp.text.Utilities.MillimetersToPoints(Witdh);
                    float hauteur = iTextSharp.text.Utilities.MillimetersToPoints(Height);

                    //l'objet RectangleJ qui limite la zone à textualiser
                    System.util.RectangleJ rectangle = new System.util.RectangleJ(x, y, largeur, hauteur);
                    //définition du filtre d'extraction
                    iTextSharp.text.pdf.parser.RenderFilter[] regionFiltre = { new iTextSharp.text.pdf.parser.RegionTextRenderFilter(rectangle) };
                    //On caste le filtre d'extration avec la strategy d'extraction du document
                    iTextSharp.text.pdf.parser.ITextExtractionStrategy strategyExtra = new iTextSharp.text.pdf.parser.FilteredTextRenderListener(new iTextSharp.text.pdf.parser.LocationTextExtractionStrategy(), regionFiltre);

                    // Only text that passes the region filter is returned, in the order chosen by
                    // the location strategy.
                    Retour = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(doc, PageNumber, strategyExtra);
                    break;
            }
            // Encodes the text with the system default code page, converts it to UTF-8 and decodes
            // it again. Characters the default code page cannot represent are replaced in the
            // result.
            Retour = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, System.Text.Encoding.Default.GetBytes(Retour)));

            return Retour;
        }
        /// <summary>
        /// Reads text from the first page of FichierSource with Pdfium, inside the same millimetre
        /// box as the iTextSharp branch. The file is expected to hold just the extracted page,
        /// which is why page index 0 is used whatever PageNumber says. The Cible parameter is not
        /// read here.
        /// </summary>
        public string DecoupePdfIUM(string FichierSource, float Left, float Top, float Witdh, float Height, int PageNumber, string Cible)
        {
            if (PdfCommon.IsInitialize == false)
            {
                // Pdfium is initialised only when it is not already active, so calls in a row
                // share one initialisation until Release runs.
                PdfCommon.Initialize("YOUR_PDFIUM_LICENSE_KEY");
            }

            //  Open the source document
            Patagames.Pdf.Net.PdfDocument doc = Patagames.Pdf.Net.PdfDocument.Load(FichierSource);


            //On ouvre le fichier à la bonne page
            float UMTop = 297 - ((Top) * 10) - Height;

            //  Get the page and extract the text from the specified area
            Patagames.Pdf.Net.PdfPage page = doc.Pages[0];
            // The bounding box runs from Left to Left+Witdh horizontally and from UMTop to
            // UMTop+Height vertically, each converted from millimetres to points.
            string strtext = "";
            // extract the text
            strtext = page.Text.GetBoundedText(iTextSharp.text.Utilities.MillimetersToPoints(Left), iTextSharp.text.Utilities.MillimetersToPoints(UMTop + Height),
                                               iTextSharp.text.Utilities.MillimetersToPoints(Left + Witdh), iTextSharp.text.Utilities.MillimetersToPoints(UMTop));
            //  Close the source document
            page.Dispose();
            // After the page and document are disposed, the library is released only when
            // PageNumber is 1 or less. Later pages keep it initialised, and the next call after a
            // release initialises it again.
            doc.Dispose();

            //On libère les precirculations
            if (PageNumber <= 1) PdfCommon.Release();
            return strtext;
        }

        /// <summary>
        /// Writes the bytes to CheminFichier, creating the file or replacing an existing one.
        /// </summary>
        public void TableauDeByteVersFicher(string CheminFichier, byte[] TableauDeByte)
        {
            FileStream FM = new FileStream(CheminFichier, FileMode.Create);
            FM.Write(TableauDeByte, 0, TableauDeByte.Length);
            FM.Close();
        }


        /// <summary>
        /// Splits an address line such as "75001 PARIS" into [postal code, city]. Callers read only
        /// elements 0 and 1.
        /// </summary>
        public string[] RetourneCPVille(string Ligne)
        {
            string[] Retour = Ligne.Split(' ');

            // string.Split always returns at least one element. One word is treated as a city with
            // no postal code, so "PARIS" gives ["", "PARIS"].
            switch (Retour.Count())
            {
                case 0:
                    Array.Resize(ref Retour, 2);
                    Retour[0] = "";
                    Retour[1] = "";
                    break;
                case 1:
                    Array.Resize(ref Retour, 2);
                    Retour[1] = Retour[0];
                    Retour[0] = "";
                    break;
                case 2:
                    break;
                default:
                    // With three or more words, element 1 becomes the whole line without the first
                    // word. For example, "75001 PARIS CEDEX 01" gives element 1 "PARIS CEDEX 01".
                    // The extra array elements are left as they are.
                    Retour[1] = Ligne.Replace(Retour[0], "").Trim();
                    break;
            }

            return Retour;
        }


        /// <summary>
        /// Recherche le code regroupement dans le PDF
        /// </summary>
        /// <param name="LngRef">LngRef est la longueur de la référence du regroupement</param>
        public string ChercheCodeRegroupementDansPdf(ref PdfReader doc, string CodeRegroupement, int LngRef, int PageNumber, string Methode, string FileFullPath)
        {
            // Finds the CodeRegroupement label in the full page text and returns the value after
            // it. With LngRef > 0 the value is cut to LngRef characters, otherwise it is the first
            // word. A null, empty or "Aucun" label gives "". The address parser also calls this
            // with e-mail and mobile labels.
            string Retour = "";
            if ((IsNull((CodeRegroupement), "") != "") && (IsNull((CodeRegroupement), "") != "Aucun"))
            {

                // The rectangle 0, 0, 210, 297 covers the whole A4 page.
                string TextControl = DecoupePdfReader(ref doc, 0, 0, 210, 297, PageNumber, Methode, "CODE");
                bool Trouve = false;
                bool AutreRetourLigne = false;
                // Ignoring spaces, if the label is immediately followed by a line break, the value
                // is on the next line. Trouve records this case.
                if (TextControl.Replace(" ", "").Contains(CodeRegroupement.Replace(" ", "").TrimEnd() + "\n"))
                {
                    Trouve = true;
                }
                // Splits on both LF and CR characters.
                char[] delimite = { (char)0xA, (char)0xD };
                string[] ligne = TextControl.Split(delimite);

                // In the next-line case, the line holding the label only sets AutreRetourLigne.
                // The following line is then read from its start and the loop stops there.
                foreach (string cible in ligne)
                {
                    if ((cible.Contains(CodeRegroupement)) || (AutreRetourLigne))
                    {
                        if (Trouve)
                        {
                            AutreRetourLigne = true;
                            Trouve = false;
                        }
                        else
                        {
                            int def;
                            if (AutreRetourLigne)
                                def = 0;
                            else
                                def = cible.IndexOf(CodeRegroupement);
                            // On the same line, the value is taken from where the label starts,
                            // and the label itself is removed below.
                            string NewLine = cible.Substring(def);
                            if (LngRef > 0)
                            {
                                // LngRef is clamped to the value's length so Substring stays in
                                // range. For example, label "Réf:" in "Réf: AB123 X" with LngRef 3
                                // gives "AB1", with LngRef 10 gives "AB123 X", and with LngRef 0
                                // gives "AB123".
                                LngRef = (LngRef >= NewLine.Replace(CodeRegroupement, "").Trim().Length) ? NewLine.Replace(CodeRegroupement, "").Trim().Length : LngRef;
                                try
                                {
                                    Retour = NewLine.Replace(CodeRegroupement, "").Trim().Substring(0, (int)LngRef);
                                }
                                catch (Exception Err2)
                                {
                                    string Err = Err2.Message;
                                }
                            }
                            else
                                Retour = NewLine.Replace(CodeRegroupement, "").Trim().Split(' ')[0];
                            break;
                        }
                    }
                }
            }
            // Returns the first match only. If no line contains the label, the result is "".
            return Retour.Trim();
        }

        /// <summary>
        /// Regroupe les pdfs lorsqu'il y a un code de regroupement devant etre applique
        /// PathPDFOrigine est un chemin a terminer par \
        /// </summary>
        public InfoEnvoi[] OldGrouperPdf(InfoEnvoi[] ListeOrigine, string PathPDFOrigine, string PathPDFDestination, bool CommenceAuRecto)
        {
            // Merges the entries that share a CodeRegroupement into one PDF per code and returns
            // one new InfoEnvoi per group. The source PDFs are deleted once their bytes have been
            // read. PathPDFDestination is joined directly to the file name, so it needs a trailing
            // separator. The PathPDFOrigine argument is not read.
            InfoEnvoi[] RetourInfoEnvoi = new InfoEnvoi[0];

            EsycomFile[] EF = new EsycomFile[0];
            DestinataireCourrier Dest = new DestinataireCourrier();
            DestinataireCourrier DS = new DestinataireCourrier();
            //On compte le nombre de regroupement
            var GroupedUsers = from i in ListeOrigine
                               group i by i.CodeRegroupement into ItemGrouper
                               select new { Code = (ItemGrouper.Key), Nb = ItemGrouper.Count() };

            // Each anonymous group carries its code and its entry count. The count chooses the
            // name of the output file.
            foreach (var ItemGroup in GroupedUsers)
            {
                // The members of a group are ordered by Ordre and then NumPage, and the first one
                // supplies the group's code, internal reference, recipient and page-break flag.
                var ItemsLesPlusJeunes = from item in ListeOrigine
                                         where (item.CodeRegroupement == ItemGroup.Code)
                                         orderby item.CodeRegroupement, item.Ordre, item.NumPage
                                         select item;
                string CodeRegroupement = ItemsLesPlusJeunes.First().CodeRegroupement;
                string RefInterne = ItemsLesPlusJeunes.First().RefInterne;
                Dest = ItemsLesPlusJeunes.First().Destinataire;
                bool AvecSautDePage = ItemsLesPlusJeunes.First().AvecSautDePage;
                Array.Resize<EsycomFile>(ref EF, 0);

                int TotPage = 0;
                int IDeb = 0;
                foreach (InfoEnvoi ItemInfo in ItemsLesPlusJeunes)
                {
                    IDeb++;
                    // In recto mode, every file except the last is padded to an even page count on
                    // disk before its bytes are read, so each document in the merge starts on a
                    // front side.
                    if (CommenceAuRecto)
                    {
                        if (IDeb < ItemsLesPlusJeunes.Count())
                        {
                            //On rajoute une page de fin pour le recto
                            InsertBlankPageToPDF(ItemInfo.FullPathPdf, false);
                        }
                    }
                    // The bytes are read after the padding step, so the merge uses the padded
                    // version. The file is deleted right after.
                    byte[] data = FileToByteArray(ItemInfo.FullPathPdf);
                    EsycomFile EFT = new EsycomFile();
                    EFT.FileData = data;
                    EFT.FileName = Path.GetFileName(ItemInfo.FullPathPdf);
                    int Index = EF.Length;
                    Array.Resize(ref EF, Index + 1);
                    EF.SetValue(EFT, Index);
                    EFT = null;
                    //On supprime le document temporaire
                    File.Delete(ItemInfo.FullPathPdf);
                    // TotPage adds the entries' NbPages values plus one for each odd file that was
                    // padded. For example, 3, 2 and 5 pages in recto mode give 4 + 2 + 5 = 11.
                    TotPage = TotPage + ItemInfo.NbPages;
                    if (CommenceAuRecto)
                    {
                        if (IDeb < ItemsLesPlusJeunes.Count())
                        {
                            //On incrémente la page de blank + 1
                            if ((ItemInfo.NbPages & 1) == 1)
                                TotPage++;
                        }

                    }
                }
                int IndexRetour = RetourInfoEnvoi.Length;
                Array.Resize(ref RetourInfoEnvoi, IndexRetour + 1);
                InfoEnvoi CreeInfoEnvoi = new InfoEnvoi();
                //On crée le fichier pdf
                string NomFichier = "";
                // The name is built from the first file's name, extension included, with its
                // accents removed. For example, a single "facture.pdf" gives "facture.pdf - Sans
                // regroupement.pdf", and three files give "facture.pdf - 3 fichiers groupés.pdf".
                NomFichier = ItemGroup.Nb == 1 ? RemoveAccent(EF[0].FileName) + " - Sans regroupement.pdf" : RemoveAccent(EF[0].FileName) + " - " + ItemGroup.Nb + " fichiers groupés.pdf";
                // The merged file is written under PathPDFDestination. Only its path is kept, and
                // the returned bytes are dropped.
                EsycomFile JoinFile = CreateMergedPDF((PathPDFDestination + NomFichier), EF, NomFichier);
                JoinFile = null;

                //On le rajoute dans la liste
                CreeInfoEnvoi.FullPathPdf = (PathPDFDestination + NomFichier);
                CreeInfoEnvoi.Destinataire = Dest;
                CreeInfoEnvoi.NbPages = TotPage;
                CreeInfoEnvoi.AvecSautDePage = AvecSautDePage;
                CreeInfoEnvoi.CodeRegroupement = CodeRegroupement;
                CreeInfoEnvoi.RefInterne = RefInterne;
                // The new entry records the computed total pages and the metadata of the group's
                // first member.
                RetourInfoEnvoi.SetValue(CreeInfoEnvoi, IndexRetour);
            }
            //On remet le tableau à zero
            Array.Resize(ref ListeOrigine, 0);
            //On reinitialise les EF
            Array.Resize<EsycomFile>(ref EF, 0);
            return RetourInfoEnvoi;
        }

        /// <summary>
        /// Chooses which pages of AddFondDePageToPDF receive the background image.
        /// </summary>
        public enum InsertFondPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2
        }

        /// <summary>
        /// Chooses where InsertPageToPDF adds the extra page: after page 1, after every page, or
        /// after the last page with blank pages between.
        /// </summary>
        public enum InsertPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2,
            DernierePage = 3
        }

        /// <summary>
        /// Stamps an image file as an underlay on selected pages of targetPDF, rewriting the file
        /// in place, and returns the same path. If the image file does not exist, the PDF is left
        /// untouched.
        /// </summary>
        public string AddFondDePageToPDF(string targetPDF, string FichierFondDePage, bool RectoVerso, InsertFondPageOptions InsertFondPageOu)
        {
            if (File.Exists(FichierFondDePage))
            {
                EsycomFile Retour = new EsycomFile();
                bool ActionSurPage = true;
                // The PDF is loaded into memory before being deleted, because the stamper writes
                // its output to the same path.
                byte[] data = FileToByteArray(targetPDF);

                if (File.Exists(targetPDF)) File.Delete(targetPDF);

                using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
                {
                    PdfReader reader = new PdfReader(data);

                    // The image is placed at the bottom-left origin, scaled to fit A4, and drawn
                    // beneath the existing page content.
                    iTextSharp.text.Image background = iTextSharp.text.Image.GetInstance(FichierFondDePage);
                    background.SetAbsolutePosition(0, 0);
                    background.ScaleToFit(PageSize.A4);
                    background.Alignment = iTextSharp.text.Image.UNDERLYING;


                    using (PdfStamper stamper = new PdfStamper(reader, stream))
                    {
                        for (int i = 1; i <= reader.NumberOfPages; i++)
                        {
                            //On test si c'est pair et recto verso
                            //On test aussi si ce n'est pas toutes les pages et si ce n'est pas la première page
                            if ((((RectoVerso) && ((i % 2) == 0)) || ((i > 1) && (InsertFondPageOu == InsertFondPageOptions.PremierePage))))
                            {
                                ActionSurPage = false;
                            }
                            // A page is skipped when it is even in recto-verso mode, or when it
                            // comes after page 1 in PremierePage mode. For example, 4 pages in
                            // recto-verso with ToutesPages get the image on pages 1 and 3 only.
                            if (ActionSurPage)
                            {
                                PdfContentByte page = stamper.GetUnderContent(i);
                                page.AddImage(background);
                            }
                            ActionSurPage = true;
                        }
                        stamper.Close();
                    }
                    stream.Close();
                    stream.Dispose();
                }
            }

            // Returns the input path in both the stamped and the untouched case.
            return targetPDF;
        }

        /// <summary>
        /// Rewrites targetPDF in place with a blank A4 page from resources. With before set, the
        /// blank page always goes first. Otherwise it is added at the end only when the page count
        /// is odd, so 3 pages become 4 and 4 pages stay 4.
        /// </summary>
        public string InsertBlankPageToPDF(string targetPDF, bool before = false)
        {
            // The file is loaded into memory before deletion, because the copy writes to the same
            // path.
            byte[] data = FileToByteArray(targetPDF);
            if (File.Exists(targetPDF)) File.Delete(targetPDF);

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                // The blank page is imported once from the embedded resource and reused by each
                // AddPage call.
                PdfReader readerBlankPage = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy writer = new PdfCopy(document, stream);
                PdfWriter writerBlankPage = writer;
                PdfImportedPage pageBlankPage = writerBlankPage.GetImportedPage(readerBlankPage, 1);
                document.Open();

                PdfReader readerCurrent = new PdfReader(data);
                // A leading blank page is added whatever the page count, so an even document
                // becomes odd.
                if (before)
                    writer.AddPage(pageBlankPage);
                for (int pageCount = 1; pageCount <= readerCurrent.NumberOfPages; pageCount++)
                {
                    PdfImportedPage page = writerBlankPage.GetImportedPage(readerCurrent, pageCount);
                    writer.AddPage(page);
                }
                // The lowest-bit test adds a trailing blank page only for odd counts.
                if (!before)
                    if ((readerCurrent.NumberOfPages & 1) == 1) //If dividing by two gives remainder one, then...
                        writer.AddPage(pageBlankPage);

                readerCurrent.Close();
                readerCurrent = null;
                readerBlankPage.Close();
                readerBlankPage = null;
                // The document is closed only when it has a page number above zero. The writer and
                // stream are closed afterwards in every case.
                if (document != null)
                    if (document.PageNumber > 0)
                        document.Close();
                writer.Close();
                stream.Close();
                stream.Dispose();
                return targetPDF;
            }
        }

        /// <summary>
        /// Rewrites targetPDF in place, adding the first page of PageFile at positions set by
        /// InsertIntoPage. Source pages whose text contains the marker string are dropped. The
        /// RectoVerso argument is not read.
        /// </summary>
        public string InsertPageToPDF(string targetPDF, EsycomFile PageFile, InsertPageOptions InsertIntoPage, bool RectoVerso)
        {
            byte[] data = FileToByteArray(targetPDF);
            if (File.Exists(targetPDF)) File.Delete(targetPDF);

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                // Both the blank page and the insert page are imported once and reused for every
                // position where they are added.
                PdfReader readerBlankPage = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy writer = new PdfCopy(document, stream);
                PdfWriter writerBlankPage = writer;
                PdfImportedPage pageBlankPage = writerBlankPage.GetImportedPage(readerBlankPage, 1);
                document.Open();

                PdfReader readerCurrent = new PdfReader(data);

                //On ajoute la première page. 
                PdfReader readerInsertPage = new PdfReader(PageFile.FileData);
                PdfImportedPage pageInsertPage = writerBlankPage.GetImportedPage(readerInsertPage, 1);

                for (int pageCount = 1; pageCount <= readerCurrent.NumberOfPages; pageCount++)
                {
                    // Each page's full text is extracted only to look for the marker that
                    // identifies padding pages.
                    string thePage = iTextSharp.text.pdf.parser.PdfTextExtractor.GetTextFromPage(readerCurrent, pageCount, new iTextSharp.text.pdf.parser.LocationTextExtractionStrategy());
                    PdfImportedPage page = writerBlankPage.GetImportedPage(readerCurrent, pageCount);
                    //On n'ajoute pas la page de garde
                    if (!thePage.Contains("IsMailevaOfficeBlankPage")) writer.AddPage(page);
                    // The insert or blank page is still added after a dropped marker page, because
                    // this switch runs for every source page.
                    switch (InsertIntoPage)
                    {
                        // PremierePage adds the insert once, after source page 1.
                        case InsertPageOptions.PremierePage:
                            if (pageCount == 1)
                                writer.AddPage(pageInsertPage);
                            break;
                        // ToutesPages adds the insert after every source page, so 3 pages become
                        // 6.
                        case InsertPageOptions.ToutesPages:
                            writer.AddPage(pageInsertPage);
                            break;
                        // DernierePage puts a blank page after each page except the last, and the
                        // insert after the last. For example, 3 pages give p1, blank, p2, blank,
                        // p3, insert.
                        case InsertPageOptions.DernierePage:
                            if (pageCount == readerCurrent.NumberOfPages)
                                writer.AddPage(pageInsertPage); //Si c'est la dernière page, on rajoute la page
                            else //sinon on ajoute une page blanche si besoin
                                writer.AddPage(pageBlankPage); //drajoute la page de garde

                            break;
                    }
                }
                // All three readers are closed before the document and writer, and the same path
                // is returned.
                readerInsertPage.Close();
                readerCurrent.Close();
                readerCurrent = null;
                readerBlankPage.Close();
                readerBlankPage = null;
                if (document != null)
                    if (document.PageNumber > 0)
                        document.Close();
                writer.Close();
                stream.Close();
                stream.Dispose();
                return targetPDF;
            }
        }
        /// <summary>
        /// Merges the documents to send with the annexes, placing the annexes before or after them.
        /// The result goes into the directory of PathDestinationFile. RectoVerso pads odd documents
        /// with blank pages through CreateMergedPDFRectoVerso. At least one file has to be supplied
        /// across both arrays.
        /// </summary>
        public EsycomFile AjouteAnnexe(string PathDestinationFile, EsycomFile[] PdfsAEnvoyer, EsycomFile[] Annexes, bool AnnexeDevant, bool RectoVerso, int IndexFichier)
        {
            EsycomFile[] TousLesPdf = new EsycomFile[0];
            int Index= 0;
            // Builds one array in output order by growing it by one slot for each file.
            if (AnnexeDevant)
            {
                foreach (EsycomFile Annexe in Annexes)
                {
                    Array.Resize(ref TousLesPdf, Index + 1);
                    TousLesPdf.SetValue(Annexe, Index);
                    Index++;
                }
                foreach (EsycomFile Pdf in PdfsAEnvoyer)
                {
                    Array.Resize(ref TousLesPdf, Index + 1);
                    TousLesPdf.SetValue(Pdf, Index);
                    Index++;
                }
            }
            else
            {
                foreach (EsycomFile Pdf in PdfsAEnvoyer)
                {
                    Array.Resize(ref TousLesPdf, Index + 1);
                    TousLesPdf.SetValue(Pdf, Index);
                    Index++;
                }
                foreach (EsycomFile Annexe in Annexes)
                {
                    Array.Resize(ref TousLesPdf, Index + 1);
                    TousLesPdf.SetValue(Annexe, Index);
                    Index++;
                }
            }

            EsycomFile Retour = new EsycomFile();
            int NBFichier = PdfsAEnvoyer.Count();

            string NomFichier = "";
            string NomFichierComplet = "";
            // With no main documents, the name comes from the first annex plus IndexFichier. For
            // example, "annexe.pdf" with index 2 gives "annexe2.pdf".
            if (NBFichier == 0)
            {
                //On utilise le nom du fichier devant
                NomFichier = TousLesPdf[0].FileName.Replace(".pdf", "") + IndexFichier + ".pdf";
                NomFichierComplet = Path.GetDirectoryName(PathDestinationFile) + "\\" + TousLesPdf[0].FileName.Replace(".pdf", "") + IndexFichier + ".pdf";
            }
            else
            {
                // Otherwise the output keeps the first main document's file name.
                NomFichier = PdfsAEnvoyer[0].FileName;
                NomFichierComplet = Path.GetDirectoryName(PathDestinationFile) + "\\" + PdfsAEnvoyer[0].FileName;
            }
            //On creer le document dans le fichier temporaire
            if (RectoVerso)
            {
                // The merged PDF is written at NomFichierComplet, and the returned object carries
                // the bytes under the short name.
                Retour = CreateMergedPDFRectoVerso(NomFichierComplet, TousLesPdf, NomFichier);
            }
            else
            {
                Retour = CreateMergedPDF(NomFichierComplet, TousLesPdf, NomFichier);
            }
            return Retour;
        }

        /// <summary>
        /// Undoes a line that was extracted twice: if the length is 2n+1 and the first n characters
        /// equal the last n, only the first half is kept. For example, "PARIS PARIS" (11
        /// characters, n=5) gives "PARIS". Even-length lines and lines of 0 or 1 characters are
        /// returned unchanged.
        /// </summary>
        private string PoleSanteDedoubleLigneAdresse(string ligne)
        {
            string VerifOne = "";
            string VerifTwo = "";
            int Lng = 0;
            if (ligne.Length > 1)
            {
                Lng = ligne.Length / 2;
                // The middle character, usually a space, is skipped when the two halves are
                // compared.
                if (((Lng * 2) + 1) == ligne.Length)
                {
                    VerifOne = ligne.Substring(0, Lng);
                    VerifTwo = ligne.Substring(Lng + 1, Lng);
                    if (VerifOne == VerifTwo)
                        ligne = VerifOne;
                }
            }
            return ligne;
        }
        /// <summary>
        /// On récupère l'adresse sur la verticale pour controler les départs
        /// de page qui peuvent tromper le distancier en présence des annexes
        /// </summary>
        public void PoleSanteChercheAdresseDansPdf(ref iTextSharp.text.pdf.PdfReader doc, float distanceInCmFromBottom, int pageNumber, ref DestinataireCourrier courrier, string Email, string Mobile, string Methode)
        {
            // Reads the recipient's address block from one page into courrier and fills only empty
            // address slots, so the caller should pass a recipient with blank lines. Afterwards
            // DestCP is null when the page is excluded by a code or when no address line was
            // found. It also fills DestEmail and DestGSMNumber by looking for the Email and Mobile
            // labels.
            string ligneFigee = "";
            string Codepostal = "";
            bool RIP = false;

            char[] delimite = { (char)0xA, (char)0xD };
            //Ici on cherche le code PoleSanté
            float Haut = 50;
            float Bas = 0;
            float Largeur = 50;
            float Longueur = 150;
            // The region is passed as Left 50, Top 0, Witdh 50, Height 150 in DecoupePdfReader's
            // parameter order, whatever the local names suggest.
            string TextControl = DecoupePdfReader(ref doc, Haut, Bas, Largeur, Longueur, pageNumber, Methode, "CODE");

            // A page whose control region contains this number is excluded: DestCP is set to null
            // and the method returns before any address is read.
            if (TextControl.Contains("630780211"))
            {
                courrier.DestCP = null;
                return;
            }

            // The address block starts 105 mm from the left, is 105 mm wide and 55 mm high, and
            // its vertical position comes from distanceInCmFromBottom.
            string tampon = DecoupePdfReader(ref doc, 105, (float)distanceInCmFromBottom, 105, 55, pageNumber, Methode, "ADRESSE");
            string[] ligne = tampon.Split(delimite);
            string NouvelleLigne = "";
            ligneFigee = "";
            foreach (string ligneTexte in ligne)
            {
                NouvelleLigne = ligneTexte.ToString();
                // Each line is un-doubled before any test, so repeated extraction does not hide a
                // postal code or country name.
                NouvelleLigne = PoleSanteDedoubleLigneAdresse(NouvelleLigne);

                if (IsNull(NouvelleLigne.Trim(), "") != "")
                {

                    // ligneFigee is the ISO code when the whole line is a known country name, and
                    // "" otherwise.
                    ligneFigee = CodePays(NouvelleLigne);

                    // RIP is set once a French postal code has been seen. The next non-empty line
                    // is then read only as a country, with FR as the default, and parsing stops
                    // there.
                    if (RIP)
                    {
                        courrier.DestPays = ligneFigee == "" ? "FR" : ligneFigee; //Si c'est vide, on met FR par défaut

                        break; //On sort de la boucle
                    }
                    else
                    {
                        // The first whitespace-separated word of the lowercased line is tested as
                        // a postal code. For example, "75001 PARIS" gives "75001", and the city
                        // becomes "PARIS".
                        Regex ex = new Regex(@"\s");
                        string[] sp = ex.Split(NouvelleLigne.Trim().ToLower());
                        Codepostal = sp[0];
                        if (Regex.IsMatch(Codepostal, ZIP_REGEX))
                        {
                            courrier.DestCP = Codepostal;
                            courrier.DestCity = PoleSanteDedoubleLigneAdresse(NouvelleLigne.Replace(Codepostal, "").Trim());
                            courrier.DestPays = "FR";
                            RIP = true;
                        } //On cherche le code postal, on met dans DestCP
                        else
                        {
                            // Lines without a postal code fill DestAdrsLine1, then 2, 3, 4 and 5.
                            // Slots 1 and 2 accept any text, country names included.
                            if (IsNull(courrier.DestAdrsLine1, "") == "")
                            {
                                courrier.DestAdrsLine1 = NouvelleLigne.Trim();
                            }
                            else
                            {
                                if (IsNull(courrier.DestAdrsLine2, "") == "")
                                {
                                    courrier.DestAdrsLine2 = NouvelleLigne.Trim();
                                }
                                else
                                {
                                    if (IsNull(courrier.DestAdrsLine3, "") == "")
                                    {
                                        // From slot 3 on, a country line ends the address: the
                                        // previous line is split into postal code and city and
                                        // then cleared. For example, "HANS", "STRASSE 1", "D-10115
                                        // BERLIN", "ALLEMAGNE" gives DE, "D-10115" and "BERLIN".
                                        if (ligneFigee == "")
                                        {
                                            courrier.DestAdrsLine3 = NouvelleLigne.Trim();
                                        }
                                        else
                                        {
                                            courrier.DestPays = ligneFigee;
                                            string[] adr = RetourneCPVille(courrier.DestAdrsLine2);
                                            courrier.DestCP = adr[0].Trim();
                                            courrier.DestCity = PoleSanteDedoubleLigneAdresse(adr[1].Trim());
                                            courrier.DestAdrsLine2 = "";
                                            break;
                                        }
                                    }
                                    else
                                    {

                                        if (IsNull(courrier.DestAdrsLine4, "") == "")
                                        {
                                            if (ligneFigee == "")
                                            {
                                                courrier.DestAdrsLine4 = NouvelleLigne.Trim();
                                            }
                                            else
                                            {
                                                courrier.DestPays = ligneFigee;
                                                string[] adr = RetourneCPVille(courrier.DestAdrsLine3);
                                                courrier.DestCP = adr[0].Trim();
                                                courrier.DestCity = PoleSanteDedoubleLigneAdresse(adr[1].Trim());
                                                courrier.DestAdrsLine3 = "";
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (IsNull(courrier.DestAdrsLine5, "") == "")
                                            {
                                                if (ligneFigee == "")
                                                {
                                                    courrier.DestAdrsLine5 = NouvelleLigne.Trim();
                                                }
                                                else
                                                {
                                                    courrier.DestPays = ligneFigee;
                                                    string[] adr = RetourneCPVille(courrier.DestAdrsLine4);
                                                    courrier.DestCP = adr[0].Trim();
                                                    courrier.DestCity = PoleSanteDedoubleLigneAdresse(adr[1].Trim());
                                                    courrier.DestAdrsLine4 = "";
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // With all five slots full, a sixth line is taken as
                                                // a country only if it is a known name. In every
                                                // case the loop stops here.
                                                if (ligneFigee != "")
                                                {
                                                    courrier.DestPays = ligneFigee;
                                                    string[] adr = RetourneCPVille(courrier.DestAdrsLine5);
                                                    courrier.DestCP = adr[0].Trim();
                                                    courrier.DestCity = PoleSanteDedoubleLigneAdresse(adr[1].Trim());
                                                    courrier.DestAdrsLine5 = "";
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The Email and Mobile arguments are labels searched for in the page text, and the
            // word that follows each one is stored.
            courrier.DestEmail = ChercheCodeRegroupementDansPdf(ref doc, Email, 0, pageNumber, Methode, "");
            courrier.DestGSMNumber = ChercheCodeRegroupementDansPdf(ref doc, Mobile, 0, pageNumber, Methode, "");
            // An empty first address line means no address was found, which callers can detect
            // through the null DestCP.
            if (IsNull(courrier.DestAdrsLine1, "") == "") courrier.DestCP = null;
        }

        /// <summary>
        /// Returns true when the control region of the page, the same one the address parser checks
        /// first, contains the text "Liste des débiteurs". The split logic uses this to detect
        /// header pages.
        /// </summary>
        public bool PoleSanteCherchePagesListeDebiteurs(ref iTextSharp.text.pdf.PdfReader doc, int pageNumber, string Methode)
        {
            char[] delimite = { (char)0xA, (char)0xD };
            float Haut = 50;
            float Bas = 0;
            float Largeur = 50;
            float Longueur = 150;
            // Only this region is searched, not the whole page.
            string TextControl = DecoupePdfReader(ref doc, Haut, Bas, Largeur, Longueur, pageNumber, Methode, "CODE");
            if (TextControl.Contains("Liste des débiteurs"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a sheet number such as "2 / 4" from the control region of the page. It prefers
        /// the text after the "Numéro de feuillet : " label and otherwise uses the first line that
        /// contains a slash. If neither is found, it returns "".
        /// </summary>
        public string PoleSanteChercheNumPage(ref iTextSharp.text.pdf.PdfReader doc, int pageNumber, string Methode)
        {
            char[] delimite = { (char)0xA, (char)0xD };
            float Haut = 50;
            float Bas = 0;
            float Largeur = 50;
            float Longueur = 150;
            string Retour = "";
            string TextControl = DecoupePdfReader(ref doc, Haut, Bas, Largeur, Longueur, pageNumber, Methode, "CODE");
            string[] ligne = TextControl.Split(delimite);
            // For example, the line "Numéro de feuillet : 2 / 4" gives "2 / 4".
            if (TextControl.Contains("Numéro de feuillet : "))
            {
                foreach (string cible in ligne)
                {
                    if (cible.Contains("Numéro de feuillet : "))
                    {
                        int def = cible.IndexOf("Numéro de feuillet : ");
                        string NewLine = cible.Substring(def);
                        Retour = NewLine.Replace("Numéro de feuillet : ", "").Trim();
                        break;
                    }
                }
                return Retour.Trim();
            }
            else
            {
                //On n'a pas lu le bon chemin alors on recherche dans tout le fichier red de page
                foreach (string cible in ligne)
                {
                    // The fallback takes the whole trimmed line, so any other text on that line
                    // stays in the result.
                    if (cible.Contains("/"))
                    {
                        Retour = cible.Trim();
                        break;
                    }
                }
                return Retour.Trim();
            }

        }

        /// <summary>
        /// Permet de couper les fichiers pdfs à 30 pages maxi si ce sont des cartes de tier payant
        /// </summary>
        public InfoEnvoi[] SplitPliVolumineux(InfoEnvoi[] ListeOrigine, string PathPDFDestination, string Methode)
        {
            // Splits each PDF of more than 30 pages into batches of about 30 pages. Each batch
            // ends where a document's last sheet ends and is prefixed with header pages. Entries
            // of 30 pages or fewer pass through unchanged. Each new batch file is merged under
            // PathPDFDestination, and the source PDF and intermediate files of a split entry are
            // deleted.
            InfoEnvoi[] RetourInfoEnvoi = new InfoEnvoi[0];
            EsycomFile[] EF = new EsycomFile[0];
            byte[] data;

            foreach (InfoEnvoi Item in ListeOrigine)
            {

                // Set before any text extraction, because the Pdfium path names its temporary file
                // after this field.
                LocalOriginePDFPath = Item.FullPathPdf;
                // The decision uses the entry's NbPages value, not the PDF's real page count.
                if (Item.NbPages > 30)
                { //On va tester les pages

                    int dx = 0; //On initialise le nombre de page du document original
                    int PageStop = 0;
                    int j3 = 0;
                    iTextSharp.text.pdf.PdfReader doc = new iTextSharp.text.pdf.PdfReader(LocalOriginePDFPath);
                    dx = doc.NumberOfPages;
                    //On cherche la rupture dans les pages
                    for (int bcl = 2; bcl <= doc.NumberOfPages; bcl++)
                    {
                        // The header is the run of "Liste des débiteurs" pages after page 1.
                        // PageStop becomes the last header page, so if page 4 is the first
                        // non-matching page, the header is pages 1 to 3.
                        if (!PoleSanteCherchePagesListeDebiteurs(ref doc, bcl, Methode))
                        {
                            PageStop = bcl - 1;
                            break;
                        }
                    }
                    //On créer le fichier pages entêtes complet
                    //On défini le nom de sortie
                    string OutputNamePath;
                    // Two header files are kept: the full header, used before the first batch, and
                    // page 1 alone, used before later batches.
                    OutputNamePath = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "- entetes complet.pdf";
                    string OutputPath = Path.GetDirectoryName(PathPDFDestination) + "\\" + OutputNamePath;

                    ExtractPages(ref doc, OutputPath, 1, PageStop);
                    //On créer le fichier entête seul simple
                    OutputNamePath = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "- entetes simplifié.pdf";
                    string OutputPathEntete = Path.GetDirectoryName(PathPDFDestination) + "\\" + OutputNamePath;
                    ExtractPages(ref doc, OutputPathEntete, 1, 1);
                    // decoupe toutes les pages
                    int x1 = 1; //int de début de comparaison
                    // x2 is the first page of the current batch and j is the last page processed.
                    // z counts the batch's pages including the header pages, and x1 counts the
                    // pages of the current document.
                    int x2 = PageStop + 1;
                    int j = PageStop;  //Entier d'index de rangement
                    int z = PageStop; //Entier d'index de nombre de page sur chaque regroupement
                    string Text1 = "";
                    string Text2 = "";
                    string NameTemp = "";
                    string FullPathTemp = "";
                    bool Assigne = false;
                    for (int i = PageStop + 1; i <= doc.NumberOfPages; i++)
                    {
                        z++;
                        j++;
                        // Each page's sheet number "n / m" shows where a document ends: when n
                        // equals m, this is its last sheet.
                        string NumPage = PoleSanteChercheNumPage(ref doc, i, Methode);

                        string[] lesPages = NumPage.Split('/');
                        Text1 = lesPages[0].Trim();
                        if (lesPages.Count() > 1)
                            Text2 = lesPages[1].Trim();
                        if (Text1 == Text2)
                        {
                            // The batch went over 30 pages and holds more than just the current
                            // document. Pages x2 to j-x1 are written without the current document,
                            // and i is moved back so the current document starts the next batch.
                            // For example, with a 2-page header and 5-page documents from page 3,
                            // page 32 gives z=32, so pages 3 to 27 go out and the loop restarts at
                            // page 28.
                            if ((z > 30) && (z - x1 > PageStop)) //si on dépasse, alors il faut cahnger la page finale
                            {
                                NameTemp = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "-" + x2 + ".pdf";
                                FullPathTemp = Path.GetDirectoryName(PathPDFDestination) + "\\" + NameTemp;
                                ExtractPages(ref doc, FullPathTemp, x2, j - x1);
                                Assigne = true;
                                x2 = j + 1 - x1;
                                i = j - x1;
                                j = i;
                            }
                            else
                            {
                                // Exact fit, or one document alone longer than a batch: the batch is written up
                                // to and including this page.
                                // Example: with a 2-page header and 4-page documents from page 3,
                                // z reaches 30 on page 30, and pages 3 to 30 go out.
                                if (z >= 30)
                                {
                                    NameTemp = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "-" + x2 + ".pdf";
                                    FullPathTemp = Path.GetDirectoryName(PathPDFDestination) + "\\" + NameTemp;
                                    ExtractPages(ref doc, FullPathTemp, x2, j);
                                    Assigne = true;
                                    x2 = j + 1;
                                    j = i;
                                }
                            }
                            // A batch was cut. The first batch is merged with the full header and
                            // later ones with the one-page header, then the temporary range file
                            // is deleted.
                            if (Assigne)
                            {
                                j3++;
                                Array.Resize(ref EF, 0);
                                if (j3 > 1)
                                {
                                    data = FileToByteArray(OutputPathEntete);
                                }
                                else
                                {
                                    data = FileToByteArray(OutputPath);
                                }
                                EsycomFile EFT = new EsycomFile();
                                EFT.FileData = data;
                                if (j3 > 1)
                                {
                                    EFT.FileName = Path.GetFileName(OutputPathEntete);
                                }
                                else
                                {
                                    EFT.FileName = Path.GetFileName(OutputPath);
                                }

                                int Index = EF.Length;
                                Array.Resize(ref EF, Index + 1);
                                EF.SetValue(EFT, Index);
                                EFT = null;
                                data = FileToByteArray(FullPathTemp);
                                EFT = new EsycomFile();
                                EFT.FileData = data;
                                EFT.FileName = Path.GetFileName(FullPathTemp);

                                Index = EF.Length;
                                Array.Resize(ref EF, Index + 1);
                                EF.SetValue(EFT, Index);
                                EFT = null;
                                //On supprime le document temporaire
                                File.Delete(FullPathTemp);

                                // In the back-off case the recorded page count leaves out the
                                // current document. In the example, 32 - 5 = 27, which is the 2
                                // header pages plus pages 3 to 27.
                                int z2;
                                z2 = z;
                                if ((z > 30) && (z - x1 > PageStop))
                                    z2 = z2 - (int)x1;

                                int IndexRetour = RetourInfoEnvoi.Length;
                                Array.Resize(ref RetourInfoEnvoi, IndexRetour + 1);
                                InfoEnvoi CreeInfoEnvoi = new InfoEnvoi();
                                //On crée le fichier pdf
                                string NomFichier = "";
                                // Batches are numbered in order of creation: "- split 1.pdf", "-
                                // split 2.pdf" and so on.
                                NomFichier = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "- split " + j3 + ".pdf";
                                EsycomFile JoinFile = CreateMergedPDF((PathPDFDestination + NomFichier), EF, NomFichier);
                                
                                JoinFile = null;
                                //On le rajoute dans la liste
                                CreeInfoEnvoi.FullPathPdf = (PathPDFDestination + NomFichier);
                                CreeInfoEnvoi.Destinataire = Item.Destinataire;
                                CreeInfoEnvoi.NbPages = z2;
                                CreeInfoEnvoi.AvecSautDePage = false;
                                CreeInfoEnvoi.CodeRegroupement = "";
                                CreeInfoEnvoi.RefInterne = "";
                                RetourInfoEnvoi.SetValue(CreeInfoEnvoi, IndexRetour);

                                // Later batches start with the one-page header, so the counter
                                // restarts at 1 page.
                                PageStop = 1;
                                z = PageStop;
                                Assigne = false;
                            }
                            // A document has just ended, so the next page starts a new document
                            // count.
                            x1 = 1;
                        }
                        else
                        {
                            // Not a last sheet yet, so the current document has one more page.
                            x1++;
                            //On lit pas un fichier normal
                            //C'est un signe de fin de de document
                        }
                    }
                    // Pages left after the last cut, from x2 to j, form the final batch. It always
                    // gets the one-page header.
                    if (z > 1)
                    {
                        //On crée le dernier
                        j3++;
                        NameTemp = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "-" + x2 + ".pdf";
                        FullPathTemp = Path.GetDirectoryName(PathPDFDestination) + "\\" + NameTemp;
                        ExtractPages(ref doc, FullPathTemp, x2, j);
                        Array.Resize(ref EF, 0);
                        data = FileToByteArray(OutputPathEntete);
                        EsycomFile EFT = new EsycomFile();
                        EFT.FileData = data;
                        EFT.FileName = Path.GetFileName(OutputPathEntete);

                        int Index = EF.Length;
                        Array.Resize(ref EF, Index + 1);
                        EF.SetValue(EFT, Index);
                        EFT = null;
                        data = FileToByteArray(FullPathTemp);
                        EFT = new EsycomFile();
                        EFT.FileData = data;
                        EFT.FileName = Path.GetFileName(FullPathTemp);

                        Index = EF.Length;
                        Array.Resize(ref EF, Index + 1);
                        EF.SetValue(EFT, Index);
                        EFT = null;
                        //On supprime le document temporaire
                        File.Delete(FullPathTemp);

                        int z2;
                        z2 = z;

                        int IndexRetour = RetourInfoEnvoi.Length;
                        Array.Resize(ref RetourInfoEnvoi, IndexRetour + 1);
                        InfoEnvoi CreeInfoEnvoi = new InfoEnvoi();
                        //On crée le fichier pdf
                        string NomFichier = "";
                        NomFichier = Path.GetFileName(LocalOriginePDFPath).Replace(".pdf", "") + "- split " + j3 + ".pdf";
                        EsycomFile JoinFile = CreateMergedPDF((PathPDFDestination + NomFichier), EF, NomFichier);

                        JoinFile = null;
                        //On le rajoute dans la liste
                        CreeInfoEnvoi.FullPathPdf = (PathPDFDestination + NomFichier);
                        CreeInfoEnvoi.Destinataire = Item.Destinataire;
                        CreeInfoEnvoi.NbPages = z2;
                        CreeInfoEnvoi.AvecSautDePage = false;
                        CreeInfoEnvoi.CodeRegroupement = "";
                        CreeInfoEnvoi.RefInterne = "";
                        RetourInfoEnvoi.SetValue(CreeInfoEnvoi, IndexRetour);
                    }
                    // After the reader is closed, both header files and the source PDF are
                    // deleted, so only the split outputs remain.
                    doc.Close();
                    doc.Dispose();
                    //On supprime les fichiers intermédiaires
                    File.Delete(OutputPath);
                    File.Delete(OutputPathEntete);
                    File.Delete(LocalOriginePDFPath);

                }
                else //sinon on reporte le fichier
                {
                    // Entries of 30 pages or fewer are passed on as the same object, without being
                    // copied.
                    int IndexRetour = RetourInfoEnvoi.Length;
                    Array.Resize(ref RetourInfoEnvoi, IndexRetour + 1);
                    InfoEnvoi CreeInfoEnvoi = new InfoEnvoi();
                    CreeInfoEnvoi = Item;
                    RetourInfoEnvoi.SetValue(CreeInfoEnvoi, IndexRetour);

                }

            }
            return RetourInfoEnvoi;
        }

        /// <summary>
        /// Path of the PDF currently being processed. DecoupePdfReader's Pdfium branch takes its
        /// temporary file name from it, so it must be set before that branch runs.
        /// SplitPliVolumineux assigns it for each entry.
        /// </summary>
        public string LocalOriginePDFPath = "";


    }
}
