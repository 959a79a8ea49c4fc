/*
 * Reads, rebuilds and merges PDF mail files, and pulls recipient data out of them. Text is cut
 * from fixed millimetre regions of an A4 page with either iTextSharp or the Pdfium-based Patagames
 * library. That text is parsed into address lines, a French postal code or a country code, and
 * values that follow a label. The PDF helpers share one pattern: read the target into memory,
 * delete it, then write a new file at the same path with blank pages, inserted pages or a
 * background image. The merge helpers return both the bytes and a display name, and the grouping
 * method chains padding, merging and file deletion into one batch step per grouping code.
 */
using DalleTro.Properties;
using ZALLELOR.WebServicesWrapper.ToolsService;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using Microsoft.Win32.SafeHandles;
using Patagames.Pdf.Net;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace DalleTro
{
    /// <summary>
    /// Has no state shared between calls except LocalOriginePDFPath, which the "IUM" extraction
    /// path reads. Every PDF method works on explicit paths or byte arrays.
    /// </summary>
    public class SpecSolnetorDalleTro : IDisposable
    {
        /// <summary>
        /// Guard that turns a second Dispose call into a no-op.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Wraps a zero pointer with ownsHandle set to true, so disposing it releases no real file.
        /// </summary>
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// Only its file-name part is used, to name the temporary single-page file in the "IUM"
        /// branch of DecoupePdfReader. Set it before calling that branch, or the temporary file is
        /// named from an empty string.
        /// </summary>
        public String LocalOriginePDFPath = "";


        /// <summary>
        /// Standard dispose pattern: the disposing path releases the handle, then finalization is
        /// suppressed for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed handle is released, and only when called with disposing true. Later
        /// calls return at once because of the disposed flag.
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
        /// Returns RemplacePar for both null and the empty string. Callers compare the result with
        /// "" to test "has a value" without a separate null check.
        /// </summary>
        private String IsNull(String Texte, String RemplacePar)
        {
            if (String.IsNullOrEmpty(Texte))
            {
                Texte = RemplacePar;
            }
            return Texte;
        }

        /// <summary>
        /// Matches a two-character prefix of 01–98, 2A or 2B, followed by exactly three digits. For
        /// example "75001" and "2A004" match, but "99000" and the four-digit "1000" do not. The
        /// match is case-sensitive.
        /// </summary>
        private const String ZIP_REGEX = "^(0[1-9]|[1-8][0-9]|9[0-8]|(2A)|(2B))[0-9]{3}$";

        /// <summary>
        /// Maps a French country name to its two-letter ISO 3166 code. The input is trimmed and
        /// upper-cased with the current culture, so "  belgique " gives "BE". Accented names need
        /// their accents, except where an unaccented alias is listed. There is no case for
        /// "FRANCE", so it returns "". Unknown names also return "", and callers treat that as "not
        /// a country line". A null argument throws.
        /// </summary>
        public String CodePays(String NomPays)
        {
            switch (NomPays.TrimEnd().ToUpper().Trim())
            {
                case "AFGHANISTAN":
                    return "AF";

                case "AFRIQUE DU SUD":
                    return "ZA";

                case "ALBANIE":
                    return "AL";

                case "ALGÉRIE":
                    return "DZ";

                case "ALLEMAGNE":
                    return "DE";

                case "ANDORRE":
                    return "AD";

                case "ANGOLA":
                    return "AO";

                case "ANGUILLA":
                    return "AI";

                case "ANTARCTIQUE":
                    return "AQ";

                case "ANTIGUA ET BARBUDA":
                    return "AG";

                case "ANTILLES NÉERLANDAISES":
                    return "AN";

                case "ARABIE SAOUDITE":
                    return "SA";

                case "ARGENTINE":
                    return "AR";

                case "ARMÉNIE":
                    return "AM";

                case "ARUBA":
                    return "AW";

                case "AUSTRALIE":
                    return "AU";

                case "AUTRICHE":
                    return "AT";

                case "AZERBAIDJAN":
                    return "AZ";

                case "BAHAMAS":
                    return "BS";

                case "BAHREIN":
                    return "BH";

                case "BANGLADESH":
                    return "BD";

                case "BARBADE":
                    return "BB";

                case "BÉLARUS":
                    return "BY";

                case "BELGIQUE":
                    return "BE";

                case "BELIZE":
                    return "BZ";

                case "BÉNIN":
                    return "BJ";

                case "BERMUDES":
                    return "BM";

                case "BHOUTAN":
                    return "BT";

                case "BOLIVIE":
                    return "BO";

                case "BOSNIE-HERZÉGOVINE":
                    return "BA";

                case "BOTSWANA":
                    return "BW";

                case "BOUVET":
                    return "BV";

                case "BRÉSIL":
                    return "BR";

                case "BRUNEI DARUSSALAM":
                    return "BN";

                case "BULGARIE":
                    return "BG";

                case "BURKINA FASO":
                    return "BF";

                case "BURUNDI":
                    return "BI";

                case "CAÏMANS":
                    return "KY";

                case "CAMBODGE":
                    return "KH";

                case "CAMEROUN":
                    return "CM";

                case "CANADA":
                    return "CA";

                case "CAP-VERT":
                    return "CV";

                case "CENTRAFRIQUE":
                    return "CF";

                case "CHILI":
                    return "CL";

                case "CHINE":
                    return "CN";

                case "CHRISTMAS":
                    return "CX";

                case "CHYPRE":
                    return "CY";

                case "COCOS":
                    return "CC";

                case "COLOMBIE":
                    return "CO";

                case "COMORES":
                    return "KM";

                case "CONGO":
                    return "CG";

                case "CONGO, LA RÉPUBLIQUE DÉMOCRATIQUE DU":
                    return "CD";

                case "COOK":
                    return "CK";

                case "CORÉE":
                    return "KR";

                case "CORÉE POPULAIRE":
                    return "KP";

                case "COSTA RICA":
                    return "CR";

                case "CÔTE D'IVOIRE":
                    return "CI";

                case "CROATIE":
                    return "HR";

                case "CUBA":
                    return "CU";

                case "DANEMARK":
                    return "DK";

                case "DJIBOUTI":
                    return "DJ";

                case "DOMINIQUE":
                    return "DM";

                case "EGYPTE":
                    return "EG";

                case "EL SALVADOR":
                    return "SV";

                case "EMIRATS ARABES UNIS":
                    return "AE";

                case "EQUATEUR":
                    return "EC";

                case "ERYTHRÉE":
                    return "ER";

                case "ESPAGNE":
                    return "ES";

                case "ESTONIE":
                    return "EE";

                // Several entries are aliases for one code: US has two spellings, NL has two and
                // GB has nine. This lets the address parser recognise each spelling as a country
                // line.
                case "ETATS-UNIS":
                    return "US";
                case "USA":
                    return "US";

                case "ETHIOPIE":
                    return "ET";

                case "FALKLAND":
                    return "FK";

                case "FÉROÉ":
                    return "FO";

                case "FIDJI":
                    return "FJ";

                case "FINLANDE":
                    return "FI";

                case "GABON":
                    return "GA";

                case "GAMBIE":
                    return "GM";

                case "GÉORGIE":
                    return "GE";

                case "GÉORGIE DU SUD ET LES ILES SANDWICH DU SUD":
                    return "GS";

                case "GHANA":
                    return "GH";

                case "GIBRALTAR":
                    return "GI";

                case "GRÈCE":
                    return "GR";

                case "GRENADE":
                    return "GD";

                case "GROENLAND":
                    return "GL";

                case "GUADELOUPE":
                    return "GP";

                case "GUAM":
                    return "GU";

                case "GUATEMALA":
                    return "GT";

                case "GUINÉE":
                    return "GN";

                case "GUINÉE-BISSAU":
                    return "GW";

                case "GUINÉE ÉQUATORIALE":
                    return "GQ";

                case "GUYANA":
                    return "GY";

                case "GUYANE FRANÇAISE":
                    return "GF";

                case "HAÏTI":
                    return "HT";

                case "HEARD ET MC DONALD":
                    return "HM";

                case "HONDURAS":
                    return "HN";

                case "HONG-KONG":
                    return "HK";

                case "HONGRIE":
                    return "HU";

                case "ILES MINEURES DES ETATS-UNIS":
                    return "UM";

                case "ILES VIERGES BRITANNIQUES":
                    return "VG";

                case "ILES VIERGES DES ETATS-UNIS":
                    return "VI";

                case "INDE":
                    return "IN";

                case "INDONÉSIE":
                    return "ID";

                case "IRAN":
                    return "IR";

                case "IRAQ":
                    return "IQ";

                case "IRLANDE":
                    return "IE";

                case "ISLANDE":
                    return "IS";

                case "ISRAËL":
                    return "IL";

                case "ITALIE":
                    return "IT";

                case "JAMAÏQUE":
                    return "JM";

                case "JAPON":
                    return "JP";

                case "JORDANIE":
                    return "JO";

                case "KAZAKHSTAN":
                    return "KZ";

                case "KENYA":
                    return "KE";

                case "KIRGHIZISTAN":
                    return "KG";

                case "KIRIBATI":
                    return "KI";

                case "KOWEÏT":
                    return "KW";

                case "LAOS":
                    return "LA";

                case "LESOTHO":
                    return "LS";

                case "LETTONIE":
                    return "LV";

                case "LIBAN":
                    return "LB";

                case "LIBÉRIA":
                    return "LR";

                case "LIBYE":
                    return "LY";

                case "LIECHTENSTEIN":
                    return "LI";

                case "LITUANIE":
                    return "LT";

                case "LUXEMBOURG":
                    return "LU";

                case "MACAO":
                    return "MO";

                case "MACÉDOINE, L'EX-RÉPUBLIQUE YOUGOSLAVE DE":
                    return "MK";

                case "MADAGASCAR":
                    return "MG";

                case "MALAISIE":
                    return "MY";

                case "MALAWI":
                    return "MW";

                case "MALDIVES":
                    return "MV";

                case "MALI":
                    return "ML";

                case "MALTE":
                    return "MT";

                case "MARIANNES SEPTENTRIONALES":
                    return "MP";

                case "MAROC":
                    return "MA";

                case "MARSHALL":
                    return "MH";

                case "MARTINIQUE":
                    return "MQ";

                case "MAURICE":
                    return "MU";

                case "MAURITANIE":
                    return "MR";

                case "MAYOTTE":
                    return "YT";

                case "MEXIQUE":
                    return "MX";

                case "MICRONÉSIE":
                    return "FM";

                case "MOLDAVIE":
                    return "MD";

                case "MONACO":
                    return "MC";

                case "MONGOLIE":
                    return "MN";

                case "MONTSERRAT":
                    return "MS";

                case "MOZAMBIQUE":
                    return "MZ";

                case "MYANMAR":
                    return "MM";

                case "NAMIBIE":
                    return "NA";

                case "NAURU":
                    return "NR";

                case "NÉPAL":
                    return "NP";

                case "NICARAGUA":
                    return "NI";

                case "NIGER":
                    return "NE";

                case "NIGÉRIA":
                    return "NG";

                case "NIOUÉ":
                    return "NU";

                case "NORFOLK":
                    return "NF";

                case "NORVÈGE":
                    return "NO";

                case "NOUVELLE-CALÉDONIE":
                    return "NC";

                case "NOUVELLE-ZÉLANDE":
                    return "NZ";

                case "OCÉAN INDIEN":
                    return "IO";

                case "OMAN":
                    return "OM";

                case "OUGANDA":
                    return "UG";

                case "OUZBEKISTAN":
                    return "UZ";

                case "PAKISTAN":
                    return "PK";

                case "PALAU":
                    return "PW";

                case "PALESTINIEN OCCUPÉ, TERRITOIRE":
                    return "PS";

                case "PANAMA":
                    return "PA";

                case "PAPOUASIE-NOUVELLE-GUINÉE":
                    return "PG";

                case "PARAGUAY":
                    return "PY";

                case "PAYS-BAS":
                    return "NL";
                case "PAYS BAS":
                    return "NL";

                case "PÉROU":
                    return "PE";

                case "PHILIPPINES":
                    return "PH";

                case "PITCAIRN":
                    return "PN";

                case "POLOGNE":
                    return "PL";

                case "POLYNÉSIE FRANÇAISE":
                    return "PF";

                case "PORTO RICO":
                    return "PR";

                case "PORTUGAL":
                    return "PT";

                case "QATAR":
                    return "QA";

                case "RÉPUBLIQUE SLOVAQUE":
                    return "SK";

                case "RÉPUBLIQUE TCHÈQUE":
                    return "CZ";

                case "RÉPUBLIQUE DOMINICAINE":
                    return "DO";

                case "RÉUNION":
                    return "RE";

                case "ROUMANIE":
                    return "RO";

                case "ROYAUME-UNI":
                    return "GB";
                case "ROYAUME UNI":
                    return "GB";
                case "GRANDE BRETAGNE":
                    return "GB";
                case "GRANDE-BRETAGNE":
                    return "GB";
                case "ANGLETERRE":
                    return "GB";
                case "ENGLAND":
                    return "GB";
                case "ECOSSE":
                    return "GB";
                case "ÉCOSSE":
                    return "GB";
                case "SCOTLAND":
                    return "GB";

                case "RUSSIE":
                    return "RU";

                case "RWANDA":
                    return "RW";

                case "SAHARA OCCIDENTAL":
                    return "EH";

                case "SAINT-KITTS-ET-NEVIS":
                    return "KN";

                case "SAINT-MARIN":
                    return "SM";

                case "SAINT-PIERRE-ET-MIQUELON":
                    return "PM";

                case "SAINT-VINCENT-ET-LES-GRENADINES":
                    return "VC";

                case "SAINTE-HÉLÈNE":
                    return "SH";

                case "SAINTE-LUCIE":
                    return "LC";

                case "SALOMON":
                    return "SB";

                case "SAMOA":
                    return "WS";

                case "SAMOA AMÉRICAINES":
                    return "AS";

                case "SAO TOMÉ-ET-PRINCIPE":
                    return "ST";

                case "SÉNÉGAL":
                    return "SN";

                case "SERBIE-ET-MONTÉNÉGRO":
                    return "CS";

                case "SEYCHELLES":
                    return "SC";

                case "SIERRA LEONE":
                    return "SL";

                case "SINGAPOUR":
                    return "SG";

                case "SLOVÉNIE":
                    return "SI";

                case "SOMALIE":
                    return "SO";

                case "SOUDAN":
                    return "SD";

                case "SRI LANKA":
                    return "LK";

                case "SUÈDE":
                    return "SE";
                case "SUEDE":
                    return "SE";

                case "SUISSE":
                    return "CH";

                case "SURINAME":
                    return "SR";

                case "SVALBARD ET ÎLE JAN MAYEN":
                    return "SJ";

                case "SWAZILAND":
                    return "SZ";

                case "SYRIE":
                    return "SY";

                case "TADJIKISTAN":
                    return "TJ";

                case "TAÏWAN":
                    return "TW";

                case "TANZANIE":
                    return "TZ";

                case "TCHAD":
                    return "TD";

                case "TERRES AUSTRALES FRANÇAISES":
                    return "TF";

                case "THAÏLANDE":
                    return "TH";

                case "TIMOR-LESTE":
                    return "TL";

                case "TOGO":
                    return "TG";

                case "TOKÉLAOU":
                    return "TK";

                case "TONGA":
                    return "TO";

                case "TRINITÉ-ET-TOBAGO":
                    return "TT";

                case "TUNISIE":
                    return "TN";

                case "TURKMÉNISTAN":
                    return "TM";

                case "TURKS ET CAIQUES":
                    return "TC";

                case "TURQUIE":
                    return "TR";

                case "TUVALU":
                    return "TV";

                case "UKRAINE":
                    return "UA";

                case "URUGUAY":
                    return "UY";

                case "VANUATU":
                    return "VU";

                case "VATICAN":
                    return "VA";

                case "VENEZUELA":
                    return "VE";

                case "VIET NAM":
                    return "VN";

                case "WALLIS ET FUTUNA":
                    return "WF";

                case "YÉMEN":
                    return "YE";

                case "ZAMBIE":
                    return "ZM";

                case "ZIMBABWE":
                    return "ZW";
            }
            // Any name without a case ends here. The empty result is what the address parser uses
            // to keep a line as a street line instead of a country.
            return "";
        }

        /// <summary>
        /// Reads the whole file into memory in one ReadBytes call, sized from the file's length on
        /// disk. Missing or locked files make the FileStream constructor throw, and the catch
        /// throws that exception again to the caller.
        /// </summary>
        public byte[] FileToByteArray(string _FileName)
        {
            byte[] _Buffer = null;

            try
            {
                FileStream _FileStream = new FileStream(_FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader _BinaryReader = new BinaryReader(_FileStream);

                long _TotalBytes = new FileInfo(_FileName).Length;

                // ReadBytes returns fewer bytes only if the stream ends early. For a regular file
                // it returns the full length obtained just above.
                _Buffer = _BinaryReader.ReadBytes((Int32)_TotalBytes);

                _FileStream.Close();
                _FileStream.Dispose();
                _BinaryReader.Close();
                _BinaryReader.Dispose();

            }
            catch (Exception _Exception)
            {
                throw _Exception;
            }

            return _Buffer;

        }

        /// <summary>
        /// Decomposes the string (FormD), drops every non-spacing mark, recomposes it, then strips
        /// the characters that Windows forbids in file names. For example "Équipe/Été?.pdf" becomes
        /// "EquipeEte.pdf". A null argument throws on Normalize.
        /// </summary>
        private String RemoveAccent(String stIn)
        {
            String stFormD = stIn.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                // After FormD decomposition, an accent is a separate non-spacing character, so
                // skipping these keeps only the base letters.
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            // Recomposing with FormC merges any remaining decomposed sequences that are not
            // accents. The Replace chain then removes path and wildcard characters so the result
            // can be used as a file name.
            return (sb.ToString().Normalize(NormalizationForm.FormC)
                .Replace("/", "")
                .Replace("\\", "")
                .Replace(">", "")
                .Replace("<", "")
                .Replace(":", "")
                .Replace("\"", "")
                .Replace("|", "")
                .Replace("?", "")
                .Replace("*", ""));
        }

        /// <summary>
        /// Concatenates the pages of every source, in array order, into a new file at targetPDF,
        /// replacing any existing file. It then reads that file back and returns its bytes with
        /// RetourFileName as the name. The merged file stays on disk at targetPDF.
        /// </summary>
        public EsycomFile CreateMergedPDF(String targetPDF, EsycomFile[] sourceFile, String RetourFileName)
        {
            EsycomFile NotreFichier = new EsycomFile();
            if (File.Exists(targetPDF))
            {
                File.Delete(targetPDF);
            }

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                // PdfCopy copies whole pages as they are. The A4 Document size only initialises
                // the writer; it does not resize the copied pages.
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                pdfDoc.Open();
                byte[] ret;
                // Each source is parsed from its in-memory FileData, so the sources need no files
                // on disk. Each reader is closed as soon as its pages have been copied.
                foreach (EsycomFile source in sourceFile)
                {
                    PdfReader reader = new PdfReader(source.FileData);
                    pdf.AddDocument(reader);
                    reader.Close();
                    reader = null;
                }

                if (pdfDoc != null)
                    pdfDoc.Close();
                if (pdf != null)
                    pdf.Close();

                stream.Close();
                stream.Dispose();

                // The stream was closed just above, so the PDF is complete on disk before being
                // read back into memory.
                ret = FileToByteArray(targetPDF);
                NotreFichier.FileData = ret;
                NotreFichier.FileName = RetourFileName;

            }
            return NotreFichier;
        }

        /// <summary>
        /// Merges like CreateMergedPDF, but pads each source to an even page count so the next
        /// document starts on a front page when printed on both sides. The last source is never
        /// padded. For example, sources of 3, 2 and 1 pages give 3+1+2+1 = 7 pages.
        /// </summary>
        public EsycomFile CreateMergedPDFRectoVerso(String targetPDF, EsycomFile[] sourceFile, String RetourFileName)
        {
            EsycomFile NotreFichier = new EsycomFile();
            if (File.Exists(targetPDF))
            {
                File.Delete(targetPDF);
            }

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                pdfDoc.Open();

                // The blank page comes from an embedded resource. It is imported once and added as
                // many times as padding is needed.
                PdfReader readerPageBlanche = new PdfReader(Properties.Resources.BlankPage);
                PdfWriter writer = pdf;
                PdfImportedPage PageBlanche = writer.GetImportedPage(readerPageBlanche, 1);

                int NbFichier = sourceFile.Count();
                int CptFichier = 0;
                byte[] ret;
                foreach (EsycomFile source in sourceFile)
                {
                    CptFichier += 1;
                    PdfReader reader = new PdfReader(source.FileData);
                    pdf.AddDocument(reader);
                    // CptFichier < NbFichier excludes the last source, so no trailing blank page
                    // is added at the end of the merged result.
                    if (reader.NumberOfPages % 2 == 1 && CptFichier < NbFichier)
                    {
                        pdf.AddPage(PageBlanche);
                    }
                    reader.Close();
                    reader = null;
                }
                // Any exception raised while closing the Document is discarded, so the PdfCopy and
                // stream are still closed and the file is still read back.
                try
                {
                    if (pdfDoc != null)
                        pdfDoc.Close();
                }
                catch (Exception EX)
                { }
                if (pdf != null)
                    pdf.Close();
                stream.Close();
                stream.Dispose();

                ret = FileToByteArray(targetPDF);
                NotreFichier.FileData = ret;
                NotreFichier.FileName = RetourFileName;
            }
            return NotreFichier;
        }

        /// <summary>
        /// Writes pages startPage to endPage (1-based, both included) of an open reader into a new
        /// file, replacing any existing one. The reader stays open, which lets the caller extract
        /// from it again.
        /// </summary>
        public void ExtractPages(ref PdfReader reader, String outputPdfPath, int startPage, int endPage)
        {
            try
            {
                // A start after the end is clamped to the end. For example (5, 3) writes only page
                // 3, not an empty file. Out-of-range page numbers are not checked here.
                if (startPage > endPage)
                {
                    startPage = endPage;
                }
                using (FileStream fs = new FileStream(outputPdfPath, FileMode.Create))
                {
                    Document document = new Document(PageSize.A4);
                    PdfImportedPage page;
                    PdfCopy copy = new PdfCopy(document, fs);
                    PdfWriter writer = copy;
                    document.Open();
                    for (int i = startPage; i <= endPage; i++)
                    {
                        page = writer.GetImportedPage(reader, i);
                        copy.AddPage(page);
                    }
                    copy.Close();
                    copy.Dispose();

                    fs.Close();
                    fs.Dispose();
                }
            }
            catch (Exception EX)
            {
                throw EX;
            }
        }

        /// <summary>
        /// Returns the text inside a rectangle of one page. Left, Witdh and Height are in
        /// millimetres, and Top is in centimetres from the top edge of an A4 page (297 mm high).
        /// "IUM" selects the Pdfium-based path; any other Methode selects iTextSharp's region
        /// filter. Both paths share the final re-encoding step.
        /// </summary>
        public String DecoupePdfReader(ref PdfReader doc, float Left, float Top, float Witdh, float Height, int PageNumber, String Methode, String Cible)
        {
            String Texte = "";
            String CheminAgeAnnexe;
            switch (Methode)
            {
                // Pdfium reads from a file path, so the requested page is first written to a
                // temporary single-page PDF. That file is deleted once the text has been read.
                case "IUM":
                    {
                        // The temporary name reuses the file name of LocalOriginePDFPath inside
                        // the user's Internet cache folder, so an earlier temporary file with the
                        // same name is overwritten.
                        CheminAgeAnnexe = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + @"\" + System.IO.Path.GetFileName(LocalOriginePDFPath);
                        ExtractPages(ref doc, CheminAgeAnnexe, PageNumber, PageNumber);
                        Texte = DecoupePdfIUM(CheminAgeAnnexe, Left, Top, Witdh, Height, PageNumber, Cible);
                        File.Delete(CheminAgeAnnexe);
                        break;
                    }
                default:
                    {
                        // iTextSharp's origin is the bottom-left corner, in points. Top is turned
                        // into millimetres (×10) and flipped. For example Top 5, Height 55 gives y
                        // = 297 − 50 − 55 = 192 mm, about 544.3 pt.
                        float PageRectanglexA4 = Utilities.MillimetersToPoints(Left);
                        float PageRectangleyA4 = Utilities.MillimetersToPoints(297 - (Top * 10) - Height);
                        float PageRectanglemillimeterwightA4 = Utilities.MillimetersToPoints(Left) + Utilities.MillimetersToPoints(Witdh);
                        float PageRectanglemillimeterheightA4 = Utilities.MillimetersToPoints(Height);

                        // The arguments are the x and y computed above, then the value Left+Witdh
                        // in points, then Height in points.
                        System.util.RectangleJ rectangle = new System.util.RectangleJ
                            (
                            PageRectanglexA4,
                            PageRectangleyA4,
                            PageRectanglemillimeterwightA4,
                            PageRectanglemillimeterheightA4
                            );

                        // Only text chunks that the filter places inside the rectangle reach the
                        // location strategy, which orders them into lines joined by '\n'.
                        RenderFilter[] filter = { new RegionTextRenderFilter(rectangle) };

                        ITextExtractionStrategy strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), filter);
                        Texte = PdfTextExtractor.GetTextFromPage(doc, PageNumber, strategy);
                        break;
                    }
            }

            // Encodes the text with the system default encoding, converts those bytes to UTF-8,
            // and decodes them. Characters the default encoding cannot represent come out as that
            // encoding's fallback character.
            Texte = Encoding.UTF8.GetString(Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(Texte)));

            return Texte;
        }

        /// <summary>
        /// Opens the single-page file written by DecoupePdfReader, so the text is always taken from
        /// page index 0. PageNumber only decides whether the library is released afterwards. The
        /// rectangle uses the same millimetre and centimetre convention as DecoupePdfReader.
        /// </summary>
        public String DecoupePdfIUM(String FichierSource, float Left, float Top, float Witdh, float Height, int PageNumber, String Cible)
        {

            // The library is initialised once and stays initialised across calls until Release
            // runs below.
            if (!PdfCommon.IsInitialize)
            {
                PdfCommon.Initialize("YOUR-PDFIUM-LICENSE-KEY", null);
            }

            Patagames.Pdf.Net.PdfDocument Pdf = Patagames.Pdf.Net.PdfDocument.Load(FichierSource, null, null);
            // Bottom edge of the region in millimetres from the page bottom. For Top 0 and Height
            // 297 it is 0, so the region covers the whole A4 page.
            float PageYCood = 297 - (Top * 10) - Height;

            Patagames.Pdf.Net.PdfPage page = Pdf.Pages[0];
            String Texte = "";
            // GetBoundedText takes left, top, right and bottom in points with a bottom-left
            // origin. That is why the top edge is PageYCood+Height and the bottom edge is
            // PageYCood.
            Texte = page.Text.GetBoundedText(Utilities.MillimetersToPoints(Left), Utilities.MillimetersToPoints(PageYCood + Height),
                                        Utilities.MillimetersToPoints(Left + Witdh), Utilities.MillimetersToPoints(PageYCood));

            page.Dispose();
            Pdf.Dispose();

            // The library is released only for page 1 or lower. For later pages it stays
            // initialised, and the check above skips initialisation on the next call.
            if (PageNumber <= 1)
                PdfCommon.Release();

            return Texte;

        }

        /// <summary>
        /// Creates or truncates the file and writes the whole array. A null array throws on Length
        /// after the file has already been created.
        /// </summary>
        public void TableauDeByteVersFicher(String CheminFichier, Byte[] TableauDeByte)
        {
            var fs = new FileStream(CheminFichier, FileMode.Create);
            fs.Write(TableauDeByte, 0, TableauDeByte.Length);
            fs.Close();
        }

        /// <summary>
        /// Splits a "postal code city" line on single spaces into [code, city]. "PARIS" gives ["",
        /// "PARIS"]. "75001 PARIS" is returned as split. "75001 PARIS CEDEX" gives ["75001", "PARIS
        /// CEDEX", "CEDEX"]: the array keeps its extra elements and callers read only the first
        /// two.
        /// </summary>
        public String[] RetourneCPVille(String Ligne)
        {
            String[] MyTab = Ligne.Split(' ');
            switch (MyTab.Count())
            {
                case 0:
                    {
                        Array.Resize(ref MyTab, 2);
                        MyTab[0] = "";
                        MyTab[1] = "";
                        break;
                    }
                // A lone token is treated as the city, and the postal-code slot is left empty.
                case 1:
                    {
                        Array.Resize(ref MyTab, 2);
                        MyTab[1] = MyTab[0];
                        MyTab[0] = "";
                        break;
                    }
                case 2:
                    {
                        break;
                    }
                // The city is rebuilt from the full line with the first token removed. Replace
                // removes every occurrence of that token, not only the leading one.
                default:
                    {
                        MyTab[1] = Ligne.Replace(MyTab[0], "").Trim();
                        break;
                    }
            }
            return MyTab;
        }

        /// <summary>
        /// Finds the value that follows a label (CodeRegroupement) in the text of a whole A4 page.
        /// With LngRef &gt; 0 it returns at most LngRef characters after the label. Otherwise it
        /// returns the first space-separated word after the label. For example, on "Ref: 12345 ABC"
        /// with label "Ref:", LngRef 0 gives "12345" and LngRef 3 gives "123". The result is ""
        /// when the label is empty, "Aucun" or not found.
        /// </summary>
        public String ChercheCodeRegroupementSolnetorDansPdf(ref PdfReader doc, String CodeRegroupement, int LngRef, int PageNumber, String Methode, String FileFullPath)
        {
            String ValeurTrouve = "";
            if (IsNull(CodeRegroupement, "") != "" && IsNull(CodeRegroupement, "") != "Aucun")
            {
                // The region 0,0,210,297 is the full A4 page, so the label can be anywhere on it.
                String Texte = DecoupePdfReader(ref doc, 0, 0, 210, 297, PageNumber, Methode, "CODE");
                bool IsVertical = false;
                bool IsOnOtherLine = false;
                // The label directly followed by a newline (comparing with all spaces removed)
                // means the value is printed on the next line. The loop then uses that line from
                // position 0.
                if (Texte.Replace(" ", "").Contains(CodeRegroupement.Replace(" ", "").TrimEnd() + "\n"))
                {
                    IsVertical = true;
                }

                char[] ListeDeLigne = new char[] { '\r', '\n' };
                // Splitting on '\r' and '\n' separately turns a "\r\n" pair into an empty entry
                // between the two lines.
                String[] LignesDeTexte = Texte.Split(ListeDeLigne);

                foreach (String MaLigne in LignesDeTexte)
                {
                    // Once IsOnOtherLine is set, the next line is processed even though it does
                    // not contain the label.
                    if ((MaLigne.Contains(CodeRegroupement)) | IsOnOtherLine)
                    {
                        // Trims a line in which the label appears twice so that IndexOf below
                        // finds the later occurrence.
                        String NewLine = SolnetorDedoubleLigneMatricule(MaLigne, CodeRegroupement);
                        // The line that holds the label only switches the loop to the next line.
                        // No value is taken from it.
                        if (IsVertical)
                        {
                            IsOnOtherLine = true;
                            IsVertical = false;
                            continue;
                        }
                        else
                        {
                            int pos;
                            if (IsOnOtherLine)
                            {
                                pos = 0;
                            }
                            else
                            {
                                pos = NewLine.IndexOf(CodeRegroupement);
                            }

                            String FinDeLigne = NewLine.Substring(pos);

                            if (LngRef > 0)
                            {
                                // Clamps LngRef to the length of what follows the label, so
                                // Substring cannot run past the end. For example, with "AB" after
                                // the label and LngRef 5, the result is "AB".
                                LngRef = ((LngRef >= FinDeLigne.Replace(CodeRegroupement, "").Trim().Length) ? (FinDeLigne.Replace(CodeRegroupement, "").Trim().Length) : LngRef);

                                try
                                {
                                    ValeurTrouve = FinDeLigne.Replace(CodeRegroupement, "").Trim().Substring(0, LngRef);
                                }
                                catch (Exception EX)
                                {
                                    var Erreur = EX.Message;
                                }
                            }
                            else
                            {
                                // Without a length, the value ends at the first space after the
                                // label. An empty remainder gives "".
                                ValeurTrouve = (FinDeLigne.Replace(CodeRegroupement, "").Trim()).Split(' ')[0];
                            }
                            break;
                        }
                    }

                }
            }
            return ValeurTrouve.Trim();
        }



        /// <summary>
        /// Builds one merged PDF for each distinct CodeRegroupement and returns one InfoEnvoi per
        /// group. Each group's files are ordered by Ordre, then NumPage. Each source file is
        /// deleted from disk after it has been read. The result takes its code, reference,
        /// recipient and page-break flag from the first file of the group. PathPDFDestination is
        /// joined to the name without a separator, so it must end with one.
        /// </summary>
        public InfoEnvoi[] OldGrouperPdf(InfoEnvoi[] ListeOrigine, String PathPDFOrigine, String PathPDFDestination, bool CommenceAuRecto)
        {

            InfoEnvoi[] RetourListeDesCourrierGroupeIndividuel = new InfoEnvoi[0];
            EsycomFile[] FichiersAGrouper = new EsycomFile[0];
            DestinataireCourrier DestOrigine = new DestinataireCourrier();
            DestinataireCourrier DestAvant = new DestinataireCourrier();

            // Counts the items per code. Nb picks the output name suffix, and each key drives one
            // iteration below.
            var ListeGrouper = from ItemGrouper in ListeOrigine
                               group ItemGrouper by ItemGrouper.CodeRegroupement
                                   into I
                                   select new
                                   {
                                       Code = I.Key,
                                       Nb = I.Count()
                                   };

            foreach (var ItemGroup in ListeGrouper)
            {
                var LesCourriersDuGroupe = (from item in ListeOrigine
                                            where item.CodeRegroupement == ItemGroup.Code
                                            orderby item.CodeRegroupement, item.Ordre, item.NumPage
                                            select item);

                String CodeRegroupement = LesCourriersDuGroupe.First().CodeRegroupement;
                String RefInterne = LesCourriersDuGroupe.First().RefInterne;
                DestOrigine = LesCourriersDuGroupe.First().Destinataire;
                bool Sautdepage = LesCourriersDuGroupe.First().AvecSautDePage;

                Array.Resize(ref FichiersAGrouper, 0);
                int NbPage = 0;
                int Ind = 0;
                foreach (InfoEnvoi PDF in LesCourriersDuGroupe)
                {
                    Ind++;
                    // With CommenceAuRecto, every file except the group's last one is rewritten on
                    // disk with a blank page appended when its page count is odd. This happens
                    // before the bytes are read, so the next file starts on a front page.
                    if (CommenceAuRecto && (Ind < LesCourriersDuGroupe.Count()))

                    {
                        InsertBlankPageToPDF(PDF.FullPathPdf, false);
                    }

                    var ret = FileToByteArray(PDF.FullPathPdf);
                    EsycomFile ClefPdf = new EsycomFile();
                    ClefPdf.FileData = ret;
                    ClefPdf.FileName = System.IO.Path.GetFileName(PDF.FullPathPdf);
                    int NewSize = FichiersAGrouper.Length;
                    Array.Resize(ref FichiersAGrouper, NewSize + 1);
                    FichiersAGrouper.SetValue(ClefPdf, NewSize);
                    ClefPdf = null;

                    // The source is removed once its bytes are in memory. From here on, the merge
                    // relies only on FichiersAGrouper.
                    File.Delete(PDF.FullPathPdf);

                    NbPage += PDF.NbPages;
                    // Keeps the page total in step with the padding done above. For example, with
                    // CommenceAuRecto, files of 3, 2 and 3 pages give 3+1+2+3 = 9. The padding is
                    // counted from PDF.NbPages, not from the rewritten file.
                    if (CommenceAuRecto && ((PDF.NbPages % 2) == 1) && (Ind < LesCourriersDuGroupe.Count()))
                    {
                        NbPage += 1;
                    }
                }

                //Ajout du fichier fusionné a la Liste des Envoyé
                int NbCourrier = RetourListeDesCourrierGroupeIndividuel.Length;
                Array.Resize(ref RetourListeDesCourrierGroupeIndividuel, NbCourrier + 1);
                InfoEnvoi NouveauCorrierFusionner = new InfoEnvoi();

                String NomFusion = "";
                // The first file name, including its ".pdf", stays in the result. For example
                // "Lettre.pdf" in a group of 3 gives "Lettre.pdf - 3 fichiers groupés.pdf", and a
                // group of one gives "Lettre.pdf - Sans regroupement.pdf".
                NomFusion = (ItemGroup.Nb != 1) ? RemoveAccent(FichiersAGrouper[0].FileName) + " - " + ItemGroup.Nb.ToString() + " fichiers groupés.pdf" :
                            RemoveAccent(FichiersAGrouper[0].FileName) + " - Sans regroupement.pdf";

                // Only the merged file written to disk is used. The returned bytes are discarded,
                // and the path is rebuilt below from the same parts.
                EsycomFile ResultFichierFinal = CreateMergedPDF(PathPDFDestination + NomFusion, FichiersAGrouper, NomFusion);
                ResultFichierFinal = null;

                NouveauCorrierFusionner.FullPathPdf = PathPDFDestination + NomFusion;
                NouveauCorrierFusionner.Destinataire = DestOrigine;
                NouveauCorrierFusionner.NbPages = NbPage;
                NouveauCorrierFusionner.AvecSautDePage = Sautdepage;
                NouveauCorrierFusionner.CodeRegroupement = CodeRegroupement;
                NouveauCorrierFusionner.RefInterne = RefInterne;

                RetourListeDesCourrierGroupeIndividuel.SetValue(NouveauCorrierFusionner, NbCourrier);
            }

            Array.Resize(ref ListeOrigine, 0);
            Array.Resize(ref FichiersAGrouper, 0);

            return RetourListeDesCourrierGroupeIndividuel;
        }



        /// <summary>
        /// When the image file exists, rewrites targetPDF in place with the image drawn under the
        /// content of the selected pages, scaled to fit A4 and anchored at the bottom-left corner.
        /// When it does not exist, the PDF is left untouched. The path is returned in both cases.
        /// </summary>
        public String AddFondDePageToPDF(String targetPDF, String FichierFondDePage, bool RectoVerso, InsertFondPageOptions InsertFondPageOu)
        {

            if (File.Exists(FichierFondDePage))
            {
                EsycomFile NotreFichier = new EsycomFile();

                bool isPaire = true;
                // The current PDF is loaded into memory before deletion, so the stamper can read
                // from memory while writing a new file at the same path.
                var ret = FileToByteArray(targetPDF);
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }

                using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
                {
                    PdfReader reader = new PdfReader(ret);
                    var image = Image.GetInstance(FichierFondDePage);
                    image.SetAbsolutePosition(0, 0);
                    image.ScaleToFit(PageSize.A4);
                    image.Alignment = Image.UNDERLYING;

                    using (PdfStamper pdfStamper = new PdfStamper(reader, stream))
                    {
                        for (int i = 1; i <= reader.NumberOfPages; i++)
                        {
                            // A page is skipped when RectoVerso is set and its number is even (a
                            // back page), or when only the first page is wanted. For example, 4
                            // pages with RectoVerso and ToutesPages get the image on pages 1 and
                            // 3. With PremierePage, only page 1 gets it.
                            if ((RectoVerso && i % 2 == 0) || (i > 1 && InsertFondPageOu == InsertFondPageOptions.PremierePage))
                            {
                                isPaire = false;
                            }

                            // isPaire is reset to true after every page, so each page is decided
                            // on its own.
                            if (isPaire)
                            {
                                PdfContentByte kbyte = pdfStamper.GetUnderContent(i);
                                kbyte.AddImage(image);
                            }
                            isPaire = true;
                        }
                        pdfStamper.Close();
                    }
                    stream.Close();
                    stream.Dispose();
                }
            }

            return targetPDF;

        }

        /// <summary>
        /// Rewrites targetPDF in place. With before set, one blank page is put first. Otherwise a
        /// blank page is appended only when the page count is odd. For example, 3 pages become 4
        /// and 4 pages stay 4. The blank page comes from the embedded resource.
        /// </summary>
        public String InsertBlankPageToPDF(String targetPDF, bool before = false)
        {

            var ret = FileToByteArray(targetPDF);
            if (File.Exists(targetPDF))
            {
                File.Delete(targetPDF);
            }
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document documentPdf = new Document(PageSize.A4);
                PdfReader readerPageBlanche = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy pdf = new PdfCopy(documentPdf, stream);
                PdfWriter writer = pdf;

                PdfImportedPage PageBlanche = writer.GetImportedPage(readerPageBlanche, 1);

                documentPdf.Open();

                PdfReader readerCourant = new PdfReader(ret);

                if (before)
                {
                    pdf.AddPage(PageBlanche);
                }

                for (int i = 1; i <= readerCourant.NumberOfPages; i++)
                {
                    PdfImportedPage pageCourant = writer.GetImportedPage(readerCourant, i);
                    pdf.AddPage(pageCourant);
                }

                // Padding after the content makes the page count even, so a following document in
                // a two-sided print run starts on a front page.
                if (!before)
                {
                    if (readerCourant.NumberOfPages % 2 == 1)
                    {
                        pdf.AddPage(PageBlanche);
                    }
                }
                readerCourant.Close();
                readerCourant = null;


                readerPageBlanche.Close();
                readerPageBlanche = null;

                // The Document is closed only when its PageNumber is above zero.
                if (documentPdf != null)
                {
                    if (documentPdf.PageNumber > 0)
                    {
                        documentPdf.Close();
                    }

                }

                pdf.Close();
                stream.Close();
                stream.Dispose();

            }
            return targetPDF;
        }



        /// <summary>
        /// Rewrites targetPDF in place, dropping every page whose extracted text contains the
        /// marker string checked below. The first page of PageFile is interleaved according to
        /// InsertIntoPage. For example, with 3 pages and DernierePage the order is p1, blank, p2,
        /// blank, p3, insert.
        /// </summary>
        public String InsertPageToPDF(String targetPDF, EsycomFile PageFile, InsertPageOptions InsertIntoPage, bool RectoVerso)
        {

            var ret = FileToByteArray(targetPDF);
            if (File.Exists(targetPDF))
            {
                File.Delete(targetPDF);
            }
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document documentPdf = new Document(PageSize.A4);
                PdfReader readerPageBlanche = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy pdfSortie = new PdfCopy(documentPdf, stream);
                PdfWriter writer = pdfSortie;

                PdfImportedPage PageBlanche = writer.GetImportedPage(readerPageBlanche, 1);

                documentPdf.Open();

                PdfReader readerCourant = new PdfReader(ret);
                PdfReader pageFileReader = new PdfReader(PageFile.FileData);
                // Only page 1 of PageFile is imported. That one imported page is reused for each
                // insertion.
                PdfImportedPage MaPageToImport = writer.GetImportedPage(pageFileReader, 1);

                //On insere la pages dans les pages
                for (int i = 1; i <= readerCourant.NumberOfPages; i++)
                {
                    String Texte = PdfTextExtractor.GetTextFromPage(readerCourant, i, new LocationTextExtractionStrategy());
                    PdfImportedPage pageCourant = writer.GetImportedPage(readerCourant, i);
                    // Pages carrying the marker text are removed. The insertion switch below still
                    // runs for such a page's position.
                    if (!Texte.Contains("IsMailevaOfficeBlankPage"))
                    {
                        pdfSortie.AddPage(pageCourant);
                    }


                    // The insertion always comes after the current source page. PremierePage
                    // places it after page 1, and ToutesPages after every page.
                    switch (InsertIntoPage)
                    {
                        case InsertPageOptions.PremierePage:
                            if (i == 1)
                            {
                                pdfSortie.AddPage(MaPageToImport);
                            }
                            break;

                        case InsertPageOptions.ToutesPages:
                            pdfSortie.AddPage(MaPageToImport);
                            break;

                        // Every page except the last is followed by a blank page, and the last
                        // page is followed by the inserted page.
                        case InsertPageOptions.DernierePage:
                            if (i == readerCourant.NumberOfPages)
                            {
                                pdfSortie.AddPage(MaPageToImport);
                            }
                            else
                            {
                                pdfSortie.AddPage(PageBlanche);
                            }

                            break;
                    }
                }

                pageFileReader.Close();
                readerCourant.Close();
                readerCourant = null;


                readerPageBlanche.Close();
                readerPageBlanche = null;

                if (documentPdf != null)
                {
                    if (documentPdf.PageNumber > 0)
                    {
                        documentPdf.Close();
                    }

                }

                pdfSortie.Close();
                stream.Close();
                stream.Dispose();

            }
            return targetPDF;
        }



        /// <summary>
        /// Merges the PDFs to send with the annexes, placing the annexes before or after them, into
        /// a file in the directory of PathDestinationFile. With RectoVerso, the merge pads
        /// odd-length parts to even. The output is named after the first PDF to send. If there is
        /// none, it is named after the first annex with ".pdf" removed and IndexFichier appended,
        /// so "notice.pdf" with index 2 gives "notice2.pdf". Both arrays empty throws on
        /// Listefichier[0].
        /// </summary>
        public EsycomFile AjouteAnnexe(String PathDestinationFile, EsycomFile[] PdfsAEnvoyer, EsycomFile[] Annexes, bool AnnexeDevant, bool RectoVerso, int IndexFichier)
        {

             EsycomFile[] Listefichier = new EsycomFile[0];
            int cpt = 0;

            
            // The array grows by one element per file, keeping the order in which the files are
            // merged.
            if (AnnexeDevant)
            {
                foreach (EsycomFile ItemEsy in Annexes)
                {
                    Array.Resize(ref Listefichier, cpt + 1);
                    Listefichier.SetValue(ItemEsy, cpt);
                    cpt++;
                }

                foreach (EsycomFile ItemEsy in PdfsAEnvoyer)
                {
                    Array.Resize(ref Listefichier, cpt + 1);
                    Listefichier.SetValue(ItemEsy, cpt);
                    cpt++;
                }
            }
            else
            {
                foreach (EsycomFile ItemEsy in PdfsAEnvoyer)
                {
                    Array.Resize(ref Listefichier, cpt + 1);
                    Listefichier.SetValue(ItemEsy, cpt);
                    cpt++;
                }


                foreach (EsycomFile ItemEsy in Annexes)
                {
                    Array.Resize(ref Listefichier, cpt + 1);
                    Listefichier.SetValue(ItemEsy, cpt);
                    cpt++;
                }
            }
        


            EsycomFile NotreNouveauFichier = new EsycomFile();
            int NbFichier = PdfsAEnvoyer.Count();
            String NomDeSortie = "";
            String NomFichierSortie = "";
            // With no main PDF, IndexFichier keeps the output names of successive calls that share
            // one annex apart.
            if (NbFichier==0)
            {
                NomDeSortie = Listefichier[0].FileName.Replace(".pdf", "") +IndexFichier + ".pdf";
                NomFichierSortie = System.IO.Path.GetDirectoryName(PathDestinationFile) + "\\" + Listefichier[0].FileName.Replace(".pdf", "")+IndexFichier + ".pdf";
            }
            else
            {
                NomDeSortie = PdfsAEnvoyer[0].FileName;
                NomFichierSortie = System.IO.Path.GetDirectoryName(PathDestinationFile) + "\\" + PdfsAEnvoyer[0].FileName;
            }

            
            if (RectoVerso)
            {
                NotreNouveauFichier = CreateMergedPDFRectoVerso(NomFichierSortie,Listefichier, NomDeSortie);
            }
            else
            {
                NotreNouveauFichier = CreateMergedPDF(NomFichierSortie, Listefichier, NomDeSortie);
            }
            return NotreNouveauFichier;
        }




        /// <summary>
        /// When the value occurs again after its first occurrence, returns the line starting at the
        /// last character of that first occurrence. Otherwise returns the line unchanged. For
        /// example "AB12AB12" with "AB" gives "B12AB12", and the caller then finds "AB" at index 3.
        /// </summary>
        private String SolnetorDedoubleLigneMatricule(String ligne, String Matricule)
        {
            int posA = ligne.IndexOf(Matricule);
            if (posA < 0)
            {
                return ligne;
            }
            // The search restarts one character before the end of the first match, so overlapping
            // occurrences are also detected.
            string Retour = ligne.Substring(posA + Matricule.Length - 1);
            if (Retour.IndexOf(Matricule) > 0)
            {
                ligne = Retour;
            }
            return ligne;
        }

        /// <summary>
        /// Collapses a line printed twice with one separator character in between. "PARIS PARIS"
        /// (11 characters, half 5) becomes "PARIS". Even-length lines, and lines whose halves
        /// differ, are returned unchanged.
        /// </summary>
        private String SolnetorDedoubleLigneAdresse(String ligne)
        {
            String MoitieA = "";
            String MoitieB = "";
            int Moitie = 0;
            if (ligne.Length > 1)
            {
                Moitie = ligne.Length / 2;
                // Only odd lengths 2n+1 qualify. The middle character at index n is taken as the
                // separator and compared with neither half.
                if (Moitie * 2 + 1 == ligne.Length)
                {
                    MoitieA = ligne.Substring(0, Moitie);
                    MoitieB = ligne.Substring(Moitie + 1, Moitie);
                    if (MoitieA == MoitieB)
                    {
                        ligne = MoitieA;
                    }
                }
            }
            return ligne;
        }

        public void SolnetorChercheAdresseDansPdf(ref PdfReader doc, float distanceInCmFromBottom, int pageNumber, ref DestinataireCourrier courrier, String Email, String Mobile, String Methode)
        {
            String Pays = "";
            String Cle = "";
            bool OutPaysTrouver = false;
            // x = 105 mm and width 105 mm cover the right half of a 210 mm page.
            String Texte = DecoupePdfReader(ref doc, 105, distanceInCmFromBottom, 105, 55, pageNumber, Methode, "ADRESSE");

            char[] ListeDeLigne = new char[] { '\r', '\n' };
            String[] LignesDeTexte = Texte.Split(ListeDeLigne);
            String ligne = "";
            Pays = "";
            foreach (String MaLigne in LignesDeTexte)
            {
                // Each line is checked against the duplicate pattern before parsing, because the
                // region can yield a line printed twice.
                ligne = MaLigne.ToString();
                ligne = SolnetorDedoubleLigneAdresse(ligne);
                if (IsNull(ligne.Trim(), "") != "")
                {
                    // Computed for every non-blank line. A non-empty code marks the line as a
                    // country line, while "" means a street or city line.
                    Pays = CodePays(ligne);
                    // The line after a French postal code is read only as a country. Its code, or
                    // FR when none is recognised (including "FRANCE"), ends the parse.
                    if (OutPaysTrouver)
                    {
                        courrier.DestPays = ((Pays == "") ? ("FR") : (Pays));
                        break;
                    }

                    // The first whitespace-separated token, lower-cased, is the postal-code
                    // candidate.
                    Regex rgx = new Regex(@"\s");
                    String[] MonArray = rgx.Split(ligne.Trim().ToLower());
                    Cle = MonArray[0];
                    // A French postal code fixes the code, the city (the rest of the line,
                    // de-duplicated) and FR at once. The next non-blank line then decides the
                    // final country.
                    if (Regex.IsMatch(Cle, ZIP_REGEX))
                    {
                        ///code postal
                        courrier.DestCP = Cle;
                        courrier.DestCity = SolnetorDedoubleLigneAdresse(ligne.Replace(Cle, "").Trim());
                        courrier.DestPays = "FR";
                        OutPaysTrouver = true;
                    }
                    else ///adresse
                    {
                        // Street lines fill slots 1 to 5 in order. A country name is recognised
                        // only from slot 3 on, so the first two lines are always stored as they
                        // are.
                        if (IsNull(courrier.DestAdrsLine1, "") == "") { courrier.DestAdrsLine1 = ligne.Trim(); }
                        else if (IsNull(courrier.DestAdrsLine2, "") == "") { courrier.DestAdrsLine2 = ligne.Trim(); }
                        else if (IsNull(courrier.DestAdrsLine3, "") == "")
                        {
                            // For a foreign address, the city line comes just before the country
                            // line. For example "1000 BRUXELLES" then "BELGIQUE" gives CP 1000,
                            // city BRUXELLES and country BE, and the city line's slot is cleared.
                            if (Pays == "")
                            {
                                courrier.DestAdrsLine3 = ligne.Trim();
                            }
                            else
                            {
                                courrier.DestPays = Pays;
                                String[] CPVille = RetourneCPVille(courrier.DestAdrsLine2);
                                courrier.DestCP = CPVille[0].Trim();
                                courrier.DestCity = SolnetorDedoubleLigneAdresse(CPVille[1].Trim());
                                courrier.DestAdrsLine2 = "";
                                break;
                            }
                        }
                        else if (IsNull(courrier.DestAdrsLine4, "") == "")
                        {
                            if (Pays == "")
                            {
                                courrier.DestAdrsLine4 = ligne.Trim();
                            }
                            else
                            {
                                courrier.DestPays = Pays;
                                String[] CPVille = RetourneCPVille(courrier.DestAdrsLine3);
                                courrier.DestCP = CPVille[0].Trim();
                                courrier.DestCity = SolnetorDedoubleLigneAdresse(CPVille[1].Trim());
                                courrier.DestAdrsLine3 = "";
                                break;
                            }
                        }
                        else if (IsNull(courrier.DestAdrsLine5, "") == "")
                        {
                            if (Pays == "")
                            {
                                courrier.DestAdrsLine5 = ligne.Trim();
                            }
                            else
                            {
                                courrier.DestPays = Pays;
                                String[] CPVille = RetourneCPVille(courrier.DestAdrsLine4);
                                courrier.DestCP = CPVille[0].Trim();
                                courrier.DestCity = SolnetorDedoubleLigneAdresse(CPVille[1].Trim());
                                courrier.DestAdrsLine4 = "";
                                break;
                            }
                        }
                        else
                        {
                            if (Pays != "")
                            {
                                courrier.DestPays = Pays;
                                String[] CPVille = RetourneCPVille(courrier.DestAdrsLine5);
                                courrier.DestCP = CPVille[0].Trim();
                                courrier.DestCity = SolnetorDedoubleLigneAdresse(CPVille[1].Trim());
                                courrier.DestAdrsLine5 = "";
                            }

                            break;
                        }
                    }
                }
            }
            // With LngRef 0, each lookup returns the first word after the label found anywhere on
            // the page. An empty or "Aucun" label gives "".
            courrier.DestEmail = ChercheCodeRegroupementSolnetorDansPdf(ref doc, Email, 0, pageNumber, Methode, "");
            courrier.DestGSMNumber = ChercheCodeRegroupementSolnetorDansPdf(ref doc, Mobile, 0, pageNumber, Methode, "");
            // No first address line means no usable address was found, so the postal code is
            // cleared.
            if (IsNull(courrier.DestAdrsLine1, "") == "")
            {
                courrier.DestCP = null;
            }
        }




        /// <summary>
        /// Where InsertPageToPDF puts the inserted page: after page 1, after every page, or after
        /// the last page with blank pages after the others.
        /// </summary>
        public enum InsertPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2,
            DernierePage = 3,
        }

        /// <summary>
        /// Only PremierePage is tested in AddFondDePageToPDF. ToutesPages stamps every page, still
        /// subject to the recto-verso rule.
        /// </summary>
        public enum InsertFondPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2,

        }
    }
}
