/*
 * Groups helpers for reading, rewriting, merging and stamping PDF files with iTextSharp, and for
 * pulling a grouping code and a postal address out of millimetre rectangles of a PDF page. The
 * grouping routine ties the file helpers together: it groups InfoEnvoi entries by
 * CodeRegroupement, pads sources with blank pages, loads them as bytes, deletes them and merges
 * them into one file per group. Address extraction runs region text through a line parser that
 * uses the country table, the postal-code pattern and the postcode/city splitter, then reuses the
 * code search for e-mail and mobile labels. Several methods read a file into memory, delete it and
 * write the result back to the same path. The only instance state is the disposal flag and its
 * handle.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Text.RegularExpressions;
using System.util;
using iTextSharp.text.pdf.parser;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace DalleTro
{
    /// <summary>
    /// Classe contenant les méthodes spécifiques à FENLENIX
    /// </summary>
   public class SpecFENLENIXDalleTro : IDisposable
    {

        #region "Attributs"

        /// <summary>
        /// Set once Dispose(bool) has run, so the handle is released at most once.
        /// </summary>
        bool disposed = false;
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle true; it is the only resource the dispose methods
        /// release.
        /// </summary>
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);
        public string LocalOriginePDFPath = "";
        /// <summary>
        /// Matches a five-character token: a two-character prefix from 01 to 98, or the literal 2A
        /// or 2B, followed by three digits. "75001" and "2A004" match; "1000" (four digits) and
        /// "99000" (prefix 99) do not.
        /// </summary>
        private const string ZIP_REGEX = "^(0[1-9]|[1-8][0-9]|9[0-8]|(2A)|(2B))[0-9]{3}$";
        #endregion

        #region "Fonctions spécifiques"

        /// <summary>
        /// Gère les chaînes de caractères à null
        /// </summary>
        public string IsNull(string Texte, string RemplacePar)
        {
            // Only null and "" are replaced; a string of spaces is returned unchanged, so callers
            // trim first when blanks must count as empty.
            if (string.IsNullOrEmpty(Texte))
                Texte = RemplacePar;
            return Texte;
        }

        /// <summary>
        /// Traduit un nom de pays en code à deux lettres (ISO 3166-1)
        /// </summary>
        public string CodePays(string NomPays)
        {
            string CpVilleTemplate = "";
            // The name is trimmed and upper-cased before the lookup, so "  algérie " matches
            // "ALGÉRIE". Accented and unaccented spellings are separate cases; only the spellings
            // listed here match. A null name throws on TrimEnd.
            switch (NomPays.TrimEnd().ToUpper().Trim())
            {
                case "AFGHANISTAN": CpVilleTemplate = "AF"; break;
                case "AFRIQUE DU SUD": CpVilleTemplate = "ZA"; break;
                case "ALBANIE": CpVilleTemplate = "AL"; break;
                case "ALGÉRIE": CpVilleTemplate = "DZ"; break;
                case "ALLEMAGNE": CpVilleTemplate = "DE"; break;
                case "ANDORRE": CpVilleTemplate = "AD"; break;
                case "ANGOLA": CpVilleTemplate = "AO"; break;
                case "ANGUILLA": CpVilleTemplate = "AI"; break;
                case "ANTARCTIQUE": CpVilleTemplate = "AQ"; break;
                case "ANTIGUA ET BARBUDA": CpVilleTemplate = "AG"; break;
                case "ANTILLES NÉERLANDAISES": CpVilleTemplate = "AN"; break;
                case "ARABIE SAOUDITE": CpVilleTemplate = "SA"; break;
                case "ARGENTINE": CpVilleTemplate = "AR"; break;
                case "ARMÉNIE": CpVilleTemplate = "AM"; break;
                case "ARUBA": CpVilleTemplate = "AW"; break;
                case "AUSTRALIE": CpVilleTemplate = "AU"; break;
                case "AUTRICHE": CpVilleTemplate = "AT"; break;
                case "AZERBAIDJAN": CpVilleTemplate = "AZ"; break;
                case "BAHAMAS": CpVilleTemplate = "BS"; break;
                case "BAHREIN": CpVilleTemplate = "BH"; break;
                case "BANGLADESH": CpVilleTemplate = "BD"; break;
                case "BARBADE": CpVilleTemplate = "BB"; break;
                case "BÉLARUS": CpVilleTemplate = "BY"; break;
                case "BELGIQUE": CpVilleTemplate = "BE"; break;
                case "BELIZE": CpVilleTemplate = "BZ"; break;
                case "BÉNIN": CpVilleTemplate = "BJ"; break;
                case "BERMUDES": CpVilleTemplate = "BM"; break;
                case "BHOUTAN": CpVilleTemplate = "BT"; break;
                case "BOLIVIE": CpVilleTemplate = "BO"; break;
                case "BOSNIE-HERZÉGOVINE": CpVilleTemplate = "BA"; break;
                case "BOTSWANA": CpVilleTemplate = "BW"; break;
                case "BOUVET": CpVilleTemplate = "BV"; break;
                case "BRÉSIL": CpVilleTemplate = "BR"; break;
                case "BRUNEI DARUSSALAM": CpVilleTemplate = "BN"; break;
                case "BULGARIE": CpVilleTemplate = "BG"; break;
                case "BURKINA FASO": CpVilleTemplate = "BF"; break;
                case "BURUNDI": CpVilleTemplate = "BI"; break;
                case "CAÏMANS": CpVilleTemplate = "KY"; break;
                case "CAMBODGE": CpVilleTemplate = "KH"; break;
                case "CAMEROUN": CpVilleTemplate = "CM"; break;
                case "CANADA": CpVilleTemplate = "CA"; break;
                case "CAP-VERT": CpVilleTemplate = "CV"; break;
                case "CENTRAFRIQUE": CpVilleTemplate = "CF"; break;
                case "CHILI": CpVilleTemplate = "CL"; break;
                case "CHINE": CpVilleTemplate = "CN"; break;
                case "CHRISTMAS": CpVilleTemplate = "CX"; break;
                case "CHYPRE": CpVilleTemplate = "CY"; break;
                case "COCOS": CpVilleTemplate = "CC"; break;
                case "COLOMBIE": CpVilleTemplate = "CO"; break;
                case "COMORES": CpVilleTemplate = "KM"; break;
                case "CONGO": CpVilleTemplate = "CG"; break;
                case "CONGO, LA RÉPUBLIQUE DÉMOCRATIQUE DU": CpVilleTemplate = "CD"; break;
                case "COOK": CpVilleTemplate = "CK"; break;
                case "CORÉE": CpVilleTemplate = "KR"; break;
                case "CORÉE POPULAIRE": CpVilleTemplate = "KP"; break;
                case "COSTA RICA": CpVilleTemplate = "CR"; break;
                case "CÔTE D'IVOIRE": CpVilleTemplate = "CI"; break;
                case "CROATIE": CpVilleTemplate = "HR"; break;
                case "CUBA": CpVilleTemplate = "CU"; break;
                case "DANEMARK": CpVilleTemplate = "DK"; break;
                case "DJIBOUTI": CpVilleTemplate = "DJ"; break;
                case "DOMINIQUE": CpVilleTemplate = "DM"; break;
                case "EGYPTE": CpVilleTemplate = "EG"; break;
                case "EL SALVADOR": CpVilleTemplate = "SV"; break;
                case "EMIRATS ARABES UNIS": CpVilleTemplate = "AE"; break;
                case "EQUATEUR": CpVilleTemplate = "EC"; break;
                case "ERYTHRÉE": CpVilleTemplate = "ER"; break;
                case "ESPAGNE": CpVilleTemplate = "ES"; break;
                case "ESTONIE": CpVilleTemplate = "EE"; break;
                case "ETATS-UNIS": CpVilleTemplate = "US"; break;
                // Several spellings map to one code, so "USA" and "ETATS-UNIS" both give "US".
                case "USA": CpVilleTemplate = "US"; break;
                case "ETHIOPIE": CpVilleTemplate = "ET"; break;
                case "FALKLAND": CpVilleTemplate = "FK"; break;
                case "FÉROÉ": CpVilleTemplate = "FO"; break;
                case "FIDJI": CpVilleTemplate = "FJ"; break;
                case "FINLANDE": CpVilleTemplate = "FI"; break;
                case "GABON": CpVilleTemplate = "GA"; break;
                case "GAMBIE": CpVilleTemplate = "GM"; break;
                case "GÉORGIE": CpVilleTemplate = "GE"; break;
                case "GÉORGIE DU SUD ET LES ILES SANDWICH DU SUD": CpVilleTemplate = "GS"; break;
                case "GHANA": CpVilleTemplate = "GH"; break;
                case "GIBRALTAR": CpVilleTemplate = "GI"; break;
                case "GRÈCE": CpVilleTemplate = "GR"; break;
                case "GRENADE": CpVilleTemplate = "GD"; break;
                case "GROENLAND": CpVilleTemplate = "GL"; break;
                case "GUADELOUPE": CpVilleTemplate = "GP"; break;
                case "GUAM": CpVilleTemplate = "GU"; break;
                case "GUATEMALA": CpVilleTemplate = "GT"; break;
                case "GUINÉE": CpVilleTemplate = "GN"; break;
                case "GUINÉE-BISSAU": CpVilleTemplate = "GW"; break;
                case "GUINÉE ÉQUATORIALE": CpVilleTemplate = "GQ"; break;
                case "GUYANA": CpVilleTemplate = "GY"; break;
                case "GUYANE FRANÇAISE": CpVilleTemplate = "GF"; break;
                case "HAÏTI": CpVilleTemplate = "HT"; break;
                case "HEARD ET MC DONALD": CpVilleTemplate = "HM"; break;
                case "HONDURAS": CpVilleTemplate = "HN"; break;
                case "HONG-KONG": CpVilleTemplate = "HK"; break;
                case "HONGRIE": CpVilleTemplate = "HU"; break;
                case "ILES MINEURES DES ETATS-UNIS": CpVilleTemplate = "UM"; break;
                case "ILES VIERGES BRITANNIQUES": CpVilleTemplate = "VG"; break;
                case "ILES VIERGES DES ETATS-UNIS": CpVilleTemplate = "VI"; break;
                case "INDE": CpVilleTemplate = "IN"; break;
                case "INDONÉSIE": CpVilleTemplate = "ID"; break;
                case "IRAN": CpVilleTemplate = "IR"; break;
                case "IRAQ": CpVilleTemplate = "IQ"; break;
                case "IRLANDE": CpVilleTemplate = "IE"; break;
                case "ISLANDE": CpVilleTemplate = "IS"; break;
                case "ISRAËL": CpVilleTemplate = "IL"; break;
                case "ITALIE": CpVilleTemplate = "IT"; break;
                case "JAMAÏQUE": CpVilleTemplate = "JM"; break;
                case "JAPON": CpVilleTemplate = "JP"; break;
                case "JORDANIE": CpVilleTemplate = "JO"; break;
                case "KAZAKHSTAN": CpVilleTemplate = "KZ"; break;
                case "KENYA": CpVilleTemplate = "KE"; break;
                case "KIRGHIZISTAN": CpVilleTemplate = "KG"; break;
                case "KIRIBATI": CpVilleTemplate = "KI"; break;
                case "KOWEÏT": CpVilleTemplate = "KW"; break;
                case "LAOS": CpVilleTemplate = "LA"; break;
                case "LESOTHO": CpVilleTemplate = "LS"; break;
                case "LETTONIE": CpVilleTemplate = "LV"; break;
                case "LIBAN": CpVilleTemplate = "LB"; break;
                case "LIBÉRIA": CpVilleTemplate = "LR"; break;
                case "LIBYE": CpVilleTemplate = "LY"; break;
                case "LIECHTENSTEIN": CpVilleTemplate = "LI"; break;
                case "LITUANIE": CpVilleTemplate = "LT"; break;
                case "LUXEMBOURG": CpVilleTemplate = "LU"; break;
                case "MACAO": CpVilleTemplate = "MO"; break;
                case "MACÉDOINE, L'EX-RÉPUBLIQUE YOUGOSLAVE DE": CpVilleTemplate = "MK"; break;
                case "MADAGASCAR": CpVilleTemplate = "MG"; break;
                case "MALAISIE": CpVilleTemplate = "MY"; break;
                case "MALAWI": CpVilleTemplate = "MW"; break;
                case "MALDIVES": CpVilleTemplate = "MV"; break;
                case "MALI": CpVilleTemplate = "ML"; break;
                case "MALTE": CpVilleTemplate = "MT"; break;
                case "MARIANNES SEPTENTRIONALES": CpVilleTemplate = "MP"; break;
                case "MAROC": CpVilleTemplate = "MA"; break;
                case "MARSHALL": CpVilleTemplate = "MH"; break;
                case "MARTINIQUE": CpVilleTemplate = "MQ"; break;
                case "MAURICE": CpVilleTemplate = "MU"; break;
                case "MAURITANIE": CpVilleTemplate = "MR"; break;
                case "MAYOTTE": CpVilleTemplate = "YT"; break;
                case "MEXIQUE": CpVilleTemplate = "MX"; break;
                case "MICRONÉSIE": CpVilleTemplate = "FM"; break;
                case "MOLDAVIE": CpVilleTemplate = "MD"; break;
                case "MONACO": CpVilleTemplate = "MC"; break;
                case "MONGOLIE": CpVilleTemplate = "MN"; break;
                case "MONTSERRAT": CpVilleTemplate = "MS"; break;
                case "MOZAMBIQUE": CpVilleTemplate = "MZ"; break;
                case "MYANMAR": CpVilleTemplate = "MM"; break;
                case "NAMIBIE": CpVilleTemplate = "NA"; break;
                case "NAURU": CpVilleTemplate = "NR"; break;
                case "NÉPAL": CpVilleTemplate = "NP"; break;
                case "NICARAGUA": CpVilleTemplate = "NI"; break;
                case "NIGER": CpVilleTemplate = "NE"; break;
                case "NIGÉRIA": CpVilleTemplate = "NG"; break;
                case "NIOUÉ": CpVilleTemplate = "NU"; break;
                case "NORFOLK": CpVilleTemplate = "NF"; break;
                case "NORVÈGE": CpVilleTemplate = "NO"; break;
                case "NOUVELLE-CALÉDONIE": CpVilleTemplate = "NC"; break;
                case "NOUVELLE-ZÉLANDE": CpVilleTemplate = "NZ"; break;
                case "OCÉAN INDIEN": CpVilleTemplate = "IO"; break;
                case "OMAN": CpVilleTemplate = "OM"; break;
                case "OUGANDA": CpVilleTemplate = "UG"; break;
                case "OUZBEKISTAN": CpVilleTemplate = "UZ"; break;
                case "PAKISTAN": CpVilleTemplate = "PK"; break;
                case "PALAU": CpVilleTemplate = "PW"; break;
                case "PALESTINIEN OCCUPÉ, TERRITOIRE": CpVilleTemplate = "PS"; break;
                case "PANAMA": CpVilleTemplate = "PA"; break;
                case "PAPOUASIE-NOUVELLE-GUINÉE": CpVilleTemplate = "PG"; break;
                case "PARAGUAY": CpVilleTemplate = "PY"; break;
                case "PAYS-BAS": CpVilleTemplate = "NL"; break;
                // Hyphenated and spaced spellings of the same country are both accepted.
                case "PAYS BAS": CpVilleTemplate = "NL"; break;
                case "PÉROU": CpVilleTemplate = "PE"; break;
                case "PHILIPPINES": CpVilleTemplate = "PH"; break;
                case "PITCAIRN": CpVilleTemplate = "PN"; break;
                case "POLOGNE": CpVilleTemplate = "PL"; break;
                case "POLYNÉSIE FRANÇAISE": CpVilleTemplate = "PF"; break;
                case "PORTO RICO": CpVilleTemplate = "PR"; break;
                case "PORTUGAL": CpVilleTemplate = "PT"; break;
                case "QATAR": CpVilleTemplate = "QA"; break;
                case "RÉPUBLIQUE SLOVAQUE": CpVilleTemplate = "SK"; break;
                case "RÉPUBLIQUE TCHÈQUE": CpVilleTemplate = "CZ"; break;
                case "RÉPUBLIQUE DOMINICAINE": CpVilleTemplate = "DO"; break;
                case "RÉUNION": CpVilleTemplate = "RE"; break;
                case "ROUMANIE": CpVilleTemplate = "RO"; break;
                // Eight spellings map to "GB" here, including names of its constituent countries,
                // with and without accents.
                case "ROYAUME-UNI": CpVilleTemplate = "GB"; break;
                case "ROYAUME UNI": CpVilleTemplate = "GB"; break;
                case "GRANDE BRETAGNE": CpVilleTemplate = "GB"; break;
                case "GRANDE-BRETAGNE": CpVilleTemplate = "GB"; break;
                case "ANGLETERRE": CpVilleTemplate = "GB"; break;
                case "ENGLAND": CpVilleTemplate = "GB"; break;
                case "ECOSSE": CpVilleTemplate = "GB"; break;
                case "ÉCOSSE": CpVilleTemplate = "GB"; break;
                case "SCOTLAND": CpVilleTemplate = "GB"; break;
                case "RUSSIE": CpVilleTemplate = "RU"; break;
                case "RWANDA": CpVilleTemplate = "RW"; break;
                case "SAHARA OCCIDENTAL": CpVilleTemplate = "EH"; break;
                case "SAINT-KITTS-ET-NEVIS": CpVilleTemplate = "KN"; break;
                case "SAINT-MARIN": CpVilleTemplate = "SM"; break;
                case "SAINT-PIERRE-ET-MIQUELON": CpVilleTemplate = "PM"; break;
                case "SAINT-VINCENT-ET-LES-GRENADINES": CpVilleTemplate = "VC"; break;
                case "SAINTE-HÉLÈNE": CpVilleTemplate = "SH"; break;
                case "SAINTE-LUCIE": CpVilleTemplate = "LC"; break;
                case "SALOMON": CpVilleTemplate = "SB"; break;
                case "SAMOA": CpVilleTemplate = "WS"; break;
                case "SAMOA AMÉRICAINES": CpVilleTemplate = "AS"; break;
                case "SAO TOMÉ-ET-PRINCIPE": CpVilleTemplate = "ST"; break;
                case "SÉNÉGAL": CpVilleTemplate = "SN"; break;
                case "SERBIE-ET-MONTÉNÉGRO": CpVilleTemplate = "CS"; break;
                case "SEYCHELLES": CpVilleTemplate = "SC"; break;
                case "SIERRA LEONE": CpVilleTemplate = "SL"; break;
                case "SINGAPOUR": CpVilleTemplate = "SG"; break;
                case "SLOVÉNIE": CpVilleTemplate = "SI"; break;
                case "SOMALIE": CpVilleTemplate = "SO"; break;
                case "SOUDAN": CpVilleTemplate = "SD"; break;
                case "SRI LANKA": CpVilleTemplate = "LK"; break;
                case "SUÈDE": CpVilleTemplate = "SE"; break;
                case "SUEDE": CpVilleTemplate = "SE"; break;
                case "SUISSE": CpVilleTemplate = "CH"; break;
                case "SURINAME": CpVilleTemplate = "SR"; break;
                case "SVALBARD ET ÎLE JAN MAYEN": CpVilleTemplate = "SJ"; break;
                case "SWAZILAND": CpVilleTemplate = "SZ"; break;
                case "SYRIE": CpVilleTemplate = "SY"; break;
                case "TADJIKISTAN": CpVilleTemplate = "TJ"; break;
                case "TAÏWAN": CpVilleTemplate = "TW"; break;
                case "TANZANIE": CpVilleTemplate = "TZ"; break;
                case "TCHAD": CpVilleTemplate = "TD"; break;
                case "TERRES AUSTRALES FRANÇAISES": CpVilleTemplate = "TF"; break;
                case "THAÏLANDE": CpVilleTemplate = "TH"; break;
                case "TIMOR-LESTE": CpVilleTemplate = "TL"; break;
                case "TOGO": CpVilleTemplate = "TG"; break;
                case "TOKÉLAOU": CpVilleTemplate = "TK"; break;
                case "TONGA": CpVilleTemplate = "TO"; break;
                case "TRINITÉ-ET-TOBAGO": CpVilleTemplate = "TT"; break;
                case "TUNISIE": CpVilleTemplate = "TN"; break;
                case "TURKMÉNISTAN": CpVilleTemplate = "TM"; break;
                case "TURKS ET CAIQUES": CpVilleTemplate = "TC"; break;
                case "TURQUIE": CpVilleTemplate = "TR"; break;
                case "TUVALU": CpVilleTemplate = "TV"; break;
                case "UKRAINE": CpVilleTemplate = "UA"; break;
                case "URUGUAY": CpVilleTemplate = "UY"; break;
                case "VANUATU": CpVilleTemplate = "VU"; break;
                case "VATICAN": CpVilleTemplate = "VA"; break;
                case "VENEZUELA": CpVilleTemplate = "VE"; break;
                case "VIET NAM": CpVilleTemplate = "VN"; break;
                case "WALLIS ET FUTUNA": CpVilleTemplate = "WF"; break;
                case "YÉMEN": CpVilleTemplate = "YE"; break;
                case "ZAMBIE": CpVilleTemplate = "ZM"; break;
                case "ZIMBABWE": CpVilleTemplate = "ZW"; break;
            }
            // Any name not listed, including "FRANCE", yields "". The address parser reads "" as
            // "no country recognised".
            return CpVilleTemplate;
        }

        /// <summary>
        /// Converti un fichier en un tableau d'octets
        /// </summary>
        public Byte[] FileToByteArray(string _FileName)
        {
            Byte[] _Buffer = null;
            try
            {
                // The file must exist and be readable. Any exception from the open or the read is
                // rethrown to the caller.
                FileStream _FileStream = new FileStream(_FileName, FileMode.Open, FileAccess.Read);

                BinaryReader _BinaryReader = new BinaryReader(_FileStream);
                // The length is taken from FileInfo and cast to Int32, so ReadBytes is asked for
                // the whole file in one call.
                long _TotalBytes = new FileInfo(_FileName).Length;
                _Buffer = _BinaryReader.ReadBytes((Int32)_TotalBytes);

                // Both the stream and the reader are closed before the buffer is returned, so the
                // same path can then be deleted or rewritten.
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
        /// Supprime les accents d'un mot/phrase
        /// </summary>
        public string RemoveAccent(string stIn)
        {
            // FormD splits each accented letter into a base letter and a combining mark, e.g. "é"
            // becomes "e" plus U+0301.
            string stFormD = stIn.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]);
                // Combining marks have the NonSpacingMark category; dropping them turns "Crème"
                // into "Creme".
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[ich]);
                }
            }

            // After recomposing, the characters / \ > < : " | ? * are stripped, which are the
            // characters Windows forbids in file names. The result is used to build merged file
            // names.
            return (sb.ToString().Normalize(NormalizationForm.FormC)
                    .Replace("/", "").Replace("\\", "").Replace(">", "").Replace("<", "").Replace(":", "").Replace("\"", "").Replace("|", "").Replace("?", "").Replace("*", "")
                    );

        }

        /// <summary>
        /// Insère une page blanche en dernière position d'un PDF si son nombre de pages est impair
        /// </summary>
        public string InsertBlankPageToPDF(string targetPDF, bool before = false)
        {
            // The whole source is loaded into memory first, because the same path is deleted and
            // recreated as the output just below.
            byte[] bytes = FileToByteArray(targetPDF);

            // From here the original exists only in the bytes array, so a failure before the copy
            // finishes leaves the path empty or partly written.
            if (File.Exists(targetPDF)) File.Delete(targetPDF);
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document doc = new Document(PageSize.A4);
                // The blank page comes from an embedded resource and is imported once; that single
                // imported page is added wherever padding is needed.
                PdfReader readerPageBlanche = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy pdfCopie = new PdfCopy(doc, stream);

                PdfWriter writer = pdfCopie;

                PdfImportedPage pageBlanche = writer.GetImportedPage(readerPageBlanche, 1);
                doc.Open();

                PdfReader reader = new PdfReader(bytes);
                // With before set, a blank page is always put first, whatever the page count. With
                // before left false, a blank page is appended only when the count is odd: 3 pages
                // become 4, and 4 stay 4.
                if (before == true) pdfCopie.AddPage(pageBlanche);
                for (int k = 1; k <= reader.NumberOfPages; k++)
                {
                    PdfImportedPage page = writer.GetImportedPage(reader, k);
                    pdfCopie.AddPage(page);
                }
                if (before == false)
                {
                    // A count is odd when its low bit is 1; e.g. 5 & 1 == 1 adds a page, 6 & 1 ==
                    // 0 does not.
                    if ((reader.NumberOfPages & 1) == 1) pdfCopie.AddPage(pageBlanche);
                }
                reader.Close();
                reader = null;
                readerPageBlanche.Close();
                readerPageBlanche = null;
                if (doc != null)
                {
                    // The document is closed only when its page counter is above zero; PdfCopy is
                    // then closed to finish writing the output stream.
                    if (doc.PageNumber > 0) doc.Close();
                }
                pdfCopie.Close();
                stream.Close();
                stream.Dispose();

                return (targetPDF);

            }
        }
         
        /// <summary>
        /// Fusionne plusieurs fichiers .pdf
        /// </summary>
        public EsycomFile CreateMergedPDF(string targetPDF, EsycomFile[] sourceFile, string RetourFileName)
        {
            // Merges the sources in array order into targetPDF, then reads that file back so the
            // returned EsycomFile carries the merged bytes under RetourFileName. The merged file
            // stays on disk at targetPDF.
            EsycomFile targetObleroFile = new EsycomFile();

            // Any existing file at targetPDF is replaced.
            if (File.Exists(targetPDF)) File.Delete(targetPDF);
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                pdfDoc.Open();

                // Each source is parsed from its in-memory FileData, so the sources do not need to
                // exist on disk.
                foreach (EsycomFile _sourceFile in sourceFile)
                {
                    PdfReader reader = new PdfReader(_sourceFile.FileData);

                    pdf.AddDocument(reader);
                    reader.Close();
                    reader = null;
                }

                if (pdfDoc != null) pdfDoc.Close();
                pdf.Close();
                stream.Close();
                stream.Dispose();

                // The file is read back only after the document, the copy and the stream are
                // closed, so the bytes hold the finished PDF.
                byte[] bytes = FileToByteArray(targetPDF);

                targetObleroFile.FileData = bytes;
                targetObleroFile.FileName = RetourFileName;


            }
            return targetObleroFile;
        }

        /// <summary>
        /// Fusionne plusieurs fichiers .pdf declinaison Recto/Verso
        /// </summary>
        public EsycomFile CreateMergedPDFRectoVerso(string targetPDF, EsycomFile[] sourceFile, string RetourFileName)
        {
            EsycomFile targetObleroFile = new EsycomFile();

            if (File.Exists(targetPDF)) File.Delete(targetPDF);
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                pdfDoc.Open();

                // Same flow as the plain merge, but odd-length sources are padded so that each
                // following source starts on a front side.
                PdfReader readerPageBlanche = new PdfReader(Properties.Resources.BlankPage);
                PdfWriter writer = pdf;
                PdfImportedPage pageBlanche = writer.GetImportedPage(readerPageBlanche, 1);
                // The total is kept so that the last source is never padded: trailing padding
                // would only add a blank back.
                int iCpt = sourceFile.Count();
                int iCptIter = 0;


                foreach (EsycomFile _sourceFile in sourceFile)
                {
                    iCptIter++;
                    PdfReader reader = new PdfReader(_sourceFile.FileData);

                    pdf.AddDocument(reader);
                    // Example with sources of 3, 2 and 5 pages: the first gets a blank (4), the
                    // second is even (2), and the last is not padded (5), giving 11 pages.
                    if (((reader.NumberOfPages & 1) == 1) && iCptIter < iCpt) pdf.AddPage(pageBlanche);
                    reader.Close();
                    reader = null;
                }

                // Any exception from closing the document is swallowed, so pdf.Close, the stream
                // close and the read-back still run.
                try
                {
                    if (pdfDoc != null) pdfDoc.Close();
                }
                catch (Exception)
                { 
                }
                pdf.Close();
                stream.Close();
                stream.Dispose();

                // The merged file is read back from disk to fill the returned object; targetPDF
                // remains on disk.
                byte[] bytes = FileToByteArray(targetPDF);

                targetObleroFile.FileData = bytes;
                targetObleroFile.FileName = RetourFileName;


            }
            return targetObleroFile;
        }

        /// <summary>
        /// Extrait des pages d'un fichier .pdf
        /// </summary>
        public void ExtractPages(ref PdfReader reader, string outputPdfPath, int startPage, int endPage)
        {
            try
            {
                // When startPage is past endPage, only endPage is copied; e.g. 7..5 becomes 5..5.
                // Page numbers are 1-based, as iTextSharp expects.
                if (startPage > endPage)
                    startPage = endPage;

                // FileMode.Create overwrites any existing output. The reader is passed in by
                // reference and is left open, so the caller still owns it and must close it.
                using (var fs = new FileStream(outputPdfPath, FileMode.Create))
                {
                    var document = new Document(PageSize.A4);
                    PdfImportedPage page;
                    PdfCopy pdfCopyProvider = new PdfCopy(document, fs);
                    PdfWriter PdfWriter = pdfCopyProvider;
                    document.Open();
                    // Pages are copied in order, both ends included; 2..4 gives three pages.
                    for (var i = startPage; i <= endPage; i++)
                    {
                        page = PdfWriter.GetImportedPage(reader, i);
                        pdfCopyProvider.AddPage(page);
                    }

                    // Closing the copy writes the PDF trailer to fs; it must happen before fs is
                    // closed.
                    pdfCopyProvider.Close();
                    pdfCopyProvider.Dispose();
                    fs.Close();
                    fs.Dispose();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Ecrit un tableau d'octets dans un fichier
        /// </summary>
        public void TableauDeByteVersFicher(string CheminFichier, byte[] TableauDeByte)
        {
            // FileMode.Create overwrites any existing file. The whole array is written in one
            // call, and the stream is closed afterwards.
            System.IO.FileStream _NewFileFichier = new System.IO.FileStream(CheminFichier, System.IO.FileMode.Create);

            _NewFileFichier.Write(TableauDeByte, 0, TableauDeByte.Length);

            _NewFileFichier.Close();
        }

        /// <summary>
        /// Sépare la ligne contenant le le Code postal et la ville en deux membre d'un tableau (cp ,ville)
        /// </summary>
        public string[] RetourneCPVille(string Ligne)
        {
            // Splits on single spaces. "75001 PARIS" gives ["75001","PARIS"]. Callers read only
            // indexes 0 and 1, as postcode and city.
            string[] retour = Ligne.Split(' ');
            switch (retour.Count())
            {
                case 0:
                    {
                        Array.Resize(ref retour, 2);
                        retour[0] = "";
                        retour[1] = "";
                        break;
                    }
                // A line with no space, e.g. "PARIS" or "", is treated as a city with an empty
                // postcode: ["","PARIS"] or ["",""].
                case 1:
                    {
                        Array.Resize(ref retour, 2);

                        retour[1] = retour[0];
                        retour[0] = "";

                        break;
                    }
                // Exactly two words are already postcode and city.
                case 2:
                    {
                        break;
                    }
                default:
                    {
                        // With three or more words, element 1 gets the whole line minus the first
                        // word: "1000 SAINT GILLES" gives [1]="SAINT GILLES". Replace removes
                        // every occurrence of that first word, and the extra elements stay in the
                        // array.
                        retour[1] = Ligne.Replace(retour[0], "").Trim();
                        break;
                    }
            }
            return retour;
        }

        /// <summary>
        /// Ajout d'un fond de page .pdf sur le .pdf source
        /// </summary>
        public string AddFondDePageToPDF(string targetPDF, string FichierFondDePage, bool RectoVerso, InsertFondPageOptions InsertFondPageOu)
        {
            // When the background file does not exist, nothing is changed and the path is returned
            // as is.
            if (File.Exists(FichierFondDePage))
            {
                EsycomFile targetObleroFile = new EsycomFile();
                bool PasDeFondDePage = true;
                // The PDF is loaded into memory before its path is deleted, because the stamped
                // output is written back to the same path.
                byte[] bytes = FileToByteArray(targetPDF);

                if (File.Exists(targetPDF)) File.Delete(targetPDF);
                using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
                {
                    PdfReader reader = new PdfReader(bytes);
                    // The image is anchored at the bottom-left corner, scaled to fit an A4 box and
                    // set to draw under the content, so it sits behind the page's own text.
                    Image img = Image.GetInstance(FichierFondDePage);
                    img.SetAbsolutePosition(0, 0);
                    img.ScaleToFit(iTextSharp.text.PageSize.A4);
                    img.Alignment = Image.UNDERLYING;

                    using (PdfStamper stamper = new PdfStamper(reader, stream))
                    {

                        for (int i = 1; i <= reader.NumberOfPages; i++)
                        {

                            // A page is skipped when recto-verso is on and the page is even, or
                            // when only the first page is wanted and the page is past 1. Example
                            // with 4 pages: recto-verso with ToutesPages stamps 1 and 3;
                            // PremierePage stamps only 1.
                            if (((RectoVerso == true) && (i % 2 == 0)) || ((i > 1) && (InsertFondPageOu == InsertFondPageOptions.PremierePage)))
                                PasDeFondDePage = false;
                            if (PasDeFondDePage)
                            {
                                PdfContentByte under = stamper.GetUnderContent(i);
                                under.AddImage(img);
                            }
                            // The flag is reset on every page, so one page's skip decision never
                            // carries over to the next.
                            PasDeFondDePage = true;
                        }
                        stamper.Close();
                    }
                    stream.Close();
                    stream.Dispose();

                }
            }
            return targetPDF;
        }

        /// <summary>
        /// Fonction du Traitement du regroupement des PDF;
        /// </summary>
        public InfoEnvoi[] OldGrouperPdf(InfoEnvoi[] ListeOrigine, string PathPDFOrigine, string PathPDFDestination, bool CommenceAuRecto)
        {
            //Variables Du Traitement;
            InfoEnvoi[] RetVal = new InfoEnvoi[0];
            EsycomFile[] TempFichiersSource = new EsycomFile[0];
            DestinataireCourrier courrier = new DestinataireCourrier();
            DestinataireCourrier tempCourrier = new DestinataireCourrier();


            // One group per distinct CodeRegroupement, with its entry count. The count chooses the
            // file-name suffix below.
            var TempGroupePdf = from ItemGrouper in ListeOrigine
                                group ItemGrouper by ItemGrouper.CodeRegroupement into I
                                select new {Key=I.Key, Value=I.Count()};


            //Pour Tous les regroupements (Regroupement libre);
            foreach (var ItemGroup in TempGroupePdf)
            {
                //Je Recupere les entetes de la liste.
                var TempEntetes = from item in ListeOrigine
                                  where item.CodeRegroupement == ItemGroup.Key
                                  orderby item.CodeRegroupement, item.Ordre, item.NumPage
                                  select item;

                //Charge les donées des l'entete de regroupement.;
                string CodeRegroupement = TempEntetes.First().CodeRegroupement;
                // The recipient, reference and page-break flag of the merged entry all come from
                // the first entry in Ordre/NumPage order. TempEntetes is a deferred query, so each
                // First() and Count() runs the query again over ListeOrigine.
                string RefInterne = TempEntetes.First().RefInterne;
                courrier = TempEntetes.First().Destinataire;
                bool AvecSautDePage = TempEntetes.First().AvecSautDePage;

                // The source buffer is emptied for each group, so files from one group never reach
                // the next merge.
                Array.Resize(ref TempFichiersSource, 0);
                int NbPages = 0;
                int IteratorPos = 0;
                foreach (InfoEnvoi TempItem in TempEntetes)
                {
                    IteratorPos++;

                    //Suivant le choix créé les pages blanches nécessaires en derniere position sur les fichiers source
                    if (CommenceAuRecto == true )
                    {
                        // When CommenceAuRecto is set, each source file except the last is padded
                        // to an even page count in place before it is read. This keeps every
                        // following document on a front side.
                        if (IteratorPos < TempEntetes.Count()) InsertBlankPageToPDF(TempItem.FullPathPdf, false);
                    }
                    EsycomFile tempSrc = new EsycomFile();

                    // The file is read after any padding so the bytes include the blank page. The
                    // source file is then deleted, and the merged output becomes the only copy.
                    byte[] bytes = FileToByteArray(TempItem.FullPathPdf);
                    tempSrc.FileData = bytes;
                    tempSrc.FileName = System.IO.Path.GetFileName(TempItem.FullPathPdf);
                    int arrayPosition = TempFichiersSource.Length;
                    Array.Resize(ref TempFichiersSource, arrayPosition + 1);
                    TempFichiersSource.SetValue(tempSrc, arrayPosition);
                    tempSrc = null;

                    File.Delete(TempItem.FullPathPdf);
                    NbPages = NbPages + TempItem.NbPages;
                    // NbPages is computed from the declared page counts, not from the files. It
                    // adds one for each odd, non-last entry when CommenceAuRecto is set. Example:
                    // counts 3, 2, 1 give 3+1+2+1 = 7.
                    if ((CommenceAuRecto == true) && ((TempItem.NbPages & 1) == 1) && IteratorPos < TempEntetes.Count())
                    {
                        NbPages = NbPages + 1;
                    }
                }
                int arrPos = RetVal.Length;
                Array.Resize(ref RetVal, arrPos + 1);

                //Notifie du pdf dans la fiche .
                InfoEnvoi TempEnvoi = new InfoEnvoi();

                string TempNouveauPDFFileName = "";
                // The output name starts with the first source file's name with accents and
                // forbidden characters removed. A one-entry group gets "- Sans regroupement.pdf";
                // a group of 3 gets "- 3 fichiers groupés.pdf".
                if (ItemGroup.Value == 1)
                {
                    TempNouveauPDFFileName = RemoveAccent(TempFichiersSource[0].FileName) + " - Sans regroupement.pdf";
                } else
                {
                    TempNouveauPDFFileName = RemoveAccent(TempFichiersSource[0].FileName) + " - " + ItemGroup.Value.ToString() + " fichiers groupés.pdf";
                }

                // The destination path is built by plain concatenation, so PathPDFDestination must
                // already end with a directory separator.
                EsycomFile tmpPDF = CreateMergedPDF(PathPDFDestination + TempNouveauPDFFileName, TempFichiersSource, TempNouveauPDFFileName);
                tmpPDF = null;


                // The returned entry points to the merged file and carries the recomputed page
                // count, not the per-file counts.
                TempEnvoi.FullPathPdf = PathPDFDestination + TempNouveauPDFFileName;
                TempEnvoi.Destinataire = courrier;
                TempEnvoi.NbPages = NbPages;
                TempEnvoi.AvecSautDePage = AvecSautDePage;
                TempEnvoi.CodeRegroupement = CodeRegroupement;
                TempEnvoi.RefInterne = RefInterne;

                //Valorise le PDF dans le tableau de retour.
                RetVal.SetValue(TempEnvoi, arrPos);
            }
            // Resizing the parameter only changes this method's local reference; the caller's
            // array is not changed.
            Array.Resize(ref ListeOrigine, 0);
            Array.Resize(ref TempFichiersSource, 0);
            return RetVal;
        }

        /// <summary>
        /// Recherche un code de regroupement dans le PDF
        /// </summary>
        public string FenlenixChercheCodeRegroupementDansPdf(ref PdfReader doc, float Left, float Top, float Witdh, float Height, string CodeRegroupement, int LngRef, int PageNumber, string Methode, string FileFullPath)
        {
            //Retour de fonction = Code Chargé (Sur la gauche sur le bord de la page).
            string RetVal = "";
            // An empty or null label, or the literal "Aucun", means there is no code to search
            // for, and "" is returned.
            if (IsNull(CodeRegroupement, "") != "" && IsNull(CodeRegroupement, "") != "Aucun")
            {
                // Only the text inside the given millimetre rectangle of the page is searched.
                string Texte = DecoupePdfReader(ref doc,  Left, Top, Witdh, Height, PageNumber, Methode, "CODE");
                //Recherche le code de regroupement dans la page PDF.
                bool LineFound = false;
                bool FirstMatch = false;
                // Spaces are removed from both sides, then the test checks whether the label is
                // followed directly by a line break. That means the label ends its line, so the
                // value sits on the next line.
                if (Texte.Replace(" ", "").Contains(CodeRegroupement.Replace(" ", "").TrimEnd() + "\n"))
                    LineFound = true;

                // Splitting on '\r' and '\n' separately means a "\r\n" pair yields an empty
                // element between them.
                string[] lines = Texte.Split(new char[] { '\r', '\n' });
                foreach (string line in lines)
                {
                    int? pos;
                    // The non-short-circuit | evaluates both sides. FirstMatch forces the next
                    // line to be accepted even when it does not contain the label.
                    if (line.Contains(CodeRegroupement) | FirstMatch)
                    {
                        // If the label ends its line, this line is skipped and the following one
                        // is read from its start.
                        if (LineFound)
                        {
                            FirstMatch = true;
                            LineFound = false;
                            continue;
                        }

                        // A value on the next line is taken from position 0. A value on the
                        // label's own line is taken from where the label starts.
                        if (FirstMatch)
                            pos = 0;
                        else
                            pos = line.IndexOf(CodeRegroupement);

                        var CodeComplet = line.Substring((int)pos);
                        if (LngRef > 0)
                        {
                            // LngRef is capped at the length that remains once the label is
                            // removed and the text trimmed. Example: "Réf: AB12" with label "Réf:"
                            // and LngRef 3 gives "AB1"; with LngRef 10 it gives "AB12".
                            LngRef = LngRef >= CodeComplet.Replace(CodeRegroupement, "").Trim().Length ? CodeComplet.Replace(CodeRegroupement, "").Trim().Length : LngRef;
                            try
                            {
                                // If the substring throws, the exception is swallowed and RetVal
                                // stays "".
                                RetVal = CodeComplet.Replace(CodeRegroupement, "").Trim().Substring(0, (int)(LngRef));
                            }
                            catch(Exception ex)
                            {
                                string exptmp = ex.Message.ToString();
                            }
                        }
                        else
                        {
                            // With no length given, the value is the first space-separated word
                            // after the label: "Tel: 0600 11" with label "Tel:" gives "0600".
                            RetVal = CodeComplet.Replace(CodeRegroupement, "").Trim().Split(' ')[0];
                        }
                        break;
                    }
                }
            }
            // Only the first line that matches is used, and the result is trimmed.
            return RetVal.Trim();
        }

        /// <summary>
        /// Découpe une page PDF d'un document suivant la position demandée, et renvoi ce contenu sous forme de texte.
        /// </summary>
        public string DecoupePdfReader(ref PdfReader doc, float Left, float Top, float Witdh, float Height, int PageNumber, string Methode, string Cible)
        {
            string Texte = "";
            // Methode "IUM" extracts nothing and returns "" after the re-encoding below. Any other
            // value uses region extraction. Cible does not affect the result.
            switch (Methode)
            {
                case "IUM":
                    break;
                default:
                    {
                        //Convertit les mm passé en paramètres en point.
                        float fpLeft = Utilities.MillimetersToPoints(Left); //Gauche en Milimètre converti en point.
                        // Top is measured from the top edge in millimetres, while PDF y runs up
                        // from the bottom. The bottom edge is therefore 297 minus Top minus
                        // Height; e.g. Top 40 and Height 30 give 227 mm.
                        float fpBottom = Utilities.MillimetersToPoints((297 - Top - Height)); //Bas calculé depuis le haut en Millimètre, converti en points.
                        float fpWidth = Utilities.MillimetersToPoints(Witdh); //Largeur en Millimètre converti en Point.
                        float fpHeight = Utilities.MillimetersToPoints(Height); //Hauteur en Millimètre converti en Point.
                        // RectangleJ takes x, y, width and height, so width and height are passed
                        // as sizes, not as far corners.
                        RectangleJ area = new RectangleJ(fpLeft, fpBottom, fpWidth, fpHeight);

                        // The region filter keeps only text rendered inside the rectangle. The
                        // location strategy then orders that text by position and breaks lines
                        // where the y coordinate changes.
                        RenderFilter[] filter = { new RegionTextRenderFilter(area) };
                        ITextExtractionStrategy strategy = new FilteredTextRenderListener(new LocationTextExtractionStrategy(), filter);


                        // PageNumber is 1-based, and the reader passed in is not closed here.
                        Texte = PdfTextExtractor.GetTextFromPage(doc, PageNumber, strategy);
                        break;
                    }
            }



            // The text is encoded with the system default code page and decoded again, so
            // characters that code page cannot hold may come back changed.
            Texte = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.UTF8, Encoding.Default.GetBytes(Texte)));
            return Texte;
        }

        /// <summary>
        /// Recherche les informations de l'adresse de destination sur le document PDF.
        /// </summary>
        public void FenlenixChercheAdresseDansPdf(ref PdfReader doc, float Left, float Top, float Width, float Height, int pageNumber, ref DestinataireCourrier courrier, string Email, string Mobile, string Methode, string RefPlanningDestinataire)
        {
            //Variable de Traitement
            string PaysTrouveCourrier = "";
            // CPDetected records that a postcode was found in an earlier segment; the next
            // non-blank segment is then read only as a country.
            string CpCourrier = "";
            bool CPDetected = false; //Si le Code postal a été détecté la suite des lignes suivantes seront extraites.

            //Caractères de Séparation des lignes.
            char[] LineFeed = new char[] { '\r', '\n' };

            //Découpe l'adresse sous forme texte présente sur le PDF dans le rectangle passé en paramètre.

            string Texte = DecoupePdfReader(ref doc, Left, Top, Width, Height, pageNumber, Methode, "ADRESSE");
            // Exactly two lines are expected: the first holds the name or street, the second holds
            // dash-separated address parts.
            var strLines = Texte.Split(LineFeed); //Divise le texte en lignes (chaine de caractère ponctué par des "retour chariot").

            string TempStreet = ""; //Variable temporaire, c'est celle qui est affectée progressivement à l'adresse du destinataire.
            PaysTrouveCourrier = "";
            // Any other line count puts a fixed message in DestAdrsLine1 and skips parsing.
            // Because that line is then non-empty, DestCP is not nulled at the end.
            if (strLines.Count() != 2)
            {
                courrier.DestAdrsLine1 = "aucune adresse trouvée respectant les règles spécifiques";
            }
            else
            {
                TempStreet = strLines[0].ToString();
                // The first line is used only when the caller has not already filled
                // DestAdrsLine1; values already set on courrier are kept.
                if (IsNull(courrier.DestAdrsLine1, "") == "")
                {
                    if (TempStreet.Length > 0)
                    {
                        //On a trouvé quelque chose.
                        int iPosTel = TempStreet.IndexOf("Tel :", 1);
                        // The search for "Tel :" starts at index 1, so a match at index 0 is
                        // ignored. On a match, everything from "Tel :" onward is removed.
                        if(iPosTel >0)
                        {
                            TempStreet = TempStreet.Replace(TempStreet.Substring(iPosTel), "").Trim();
                        }
                        // Colons are removed, and then any RefPlanningDestinataire text, so a
                        // reference printed on the name line does not end up in the address.
                        TempStreet = TempStreet.Replace(":", "");
                        if (RefPlanningDestinataire == "")
                        {
                            courrier.DestAdrsLine1 = TempStreet.Trim();
                        } else
                        {
                            courrier.DestAdrsLine1 = TempStreet.Replace(RefPlanningDestinataire,"").Trim();
                        }

                    }
                }
                //Traitement de la 2ème ligne (adresse postale).
                TempStreet = strLines[1].ToString(); //Je lis la 2eme ligne.
                // Each dash-separated segment is examined in order. Example line: "Rue A 1 - 1000
                // BRUXELLES - BELGIQUE".
                var Ligne2 = TempStreet.Split('-');
                foreach (string IteratorLignePostale in Ligne2)
                {
                    TempStreet = IteratorLignePostale.ToString();
                    //Detecte un pays.
                    if (IsNull(TempStreet.Trim(), "") != "")
                    {
                        // A segment is first looked up as a country name. "" means it is not a
                        // country, so it may be a postcode, a city or a street.
                        PaysTrouveCourrier = CodePays(TempStreet);

                        //Traitement quand le Code postal a été trouvé.
                        if (CPDetected)
                        {
                            // Once a postcode has been found, the next non-blank segment ends the
                            // loop. "FRANCE" is not in the table, so it gives "", and the country
                            // then defaults to "FR".
                            courrier.DestPays = (PaysTrouveCourrier == "" ? "FR" : PaysTrouveCourrier);
                            break;
                        }

                        Regex rx = new Regex(@"\s");
                        // The segment is lower-cased and split on whitespace; only its first token
                        // is tested as a postcode.
                        var temp1 = rx.Split(TempStreet.Trim().ToLower());
                        string CpVilleTemp = temp1[0];
                        // "75001 PARIS" matches: DestCP becomes "75001", DestCity "PARIS" and
                        // DestPays "FR". "1000 BRUXELLES" does not match, because the token has
                        // four characters.
                        if (Regex.IsMatch(CpVilleTemp, ZIP_REGEX))
                        {
                            courrier.DestCP = CpVilleTemp;
                            // The city is the segment with the postcode text removed, then
                            // trimmed.
                            courrier.DestCity = TempStreet.Replace(CpVilleTemp, "").Trim();
                            courrier.DestPays = "FR";
                            CPDetected = true;

                        }
                        else
                        {
                            if (IsNull(courrier.DestAdrsLine1, "") == "") { courrier.DestAdrsLine1 = TempStreet.Trim(); }

                            else if (IsNull(courrier.DestAdrsLine2, "") == "") { courrier.DestAdrsLine2 = TempStreet.Trim(); }

                            else if (IsNull(courrier.DestAdrsLine3, "") == "")
                            {
                                if (PaysTrouveCourrier == "") courrier.DestAdrsLine3 = TempStreet.Trim(); //Si on a dépassé l'adresse postale
                                else
                                {
                                    courrier.DestPays = PaysTrouveCourrier;
                                    var retour = RetourneCPVille(courrier.DestAdrsLine2);
                                    courrier.DestCP = retour[0].Trim();
                                    courrier.DestCity = retour[1].Trim();
                                    courrier.DestAdrsLine2 = "";
                                    break;

                                }
                            }
                            else if (IsNull(courrier.DestAdrsLine4, "") == "")
                            {
                                if (PaysTrouveCourrier == "") courrier.DestAdrsLine4 = TempStreet.Trim(); //Si on a dépassé l'adresse postale
                                else
                                {
                                    courrier.DestPays = PaysTrouveCourrier;
                                    var retour = RetourneCPVille(courrier.DestAdrsLine3);
                                    courrier.DestCP = retour[0].Trim();
                                    courrier.DestCity = retour[1].Trim();
                                    courrier.DestAdrsLine3 = "";
                                    break;
                                }
                            }


                            else if (IsNull(courrier.DestAdrsLine5, "") == "")
                            {
                                if (PaysTrouveCourrier == "") courrier.DestAdrsLine5 = TempStreet.Trim(); //Si on a dépassé l'adresse postale
                                else
                                {
                                    courrier.DestPays = PaysTrouveCourrier;
                                    var retour = RetourneCPVille(courrier.DestAdrsLine4);
                                    courrier.DestCP = retour[0].Trim();
                                    courrier.DestCity = retour[1].Trim();
                                    courrier.DestAdrsLine4 = "";
                                    break;
                                }
                            }


                            else
                            {
                                if (PaysTrouveCourrier != "")
                                {
                                    courrier.DestPays = PaysTrouveCourrier;
                                    var retour = RetourneCPVille(courrier.DestAdrsLine5);
                                    courrier.DestCP = retour[0].Trim();
                                    courrier.DestCity = retour[1].Trim();
                                    courrier.DestAdrsLine5 = "";
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // E-mail and mobile use the code search with length 0, so each is the first word after
            // its label inside the same rectangle. An empty label gives "".
            courrier.DestEmail = FenlenixChercheCodeRegroupementDansPdf(ref doc, Left, Top, Width, Height, Email, 0, pageNumber,Methode,"");
            courrier.DestGSMNumber = FenlenixChercheCodeRegroupementDansPdf(ref doc, Left, Top, Width, Height, Mobile, 0, pageNumber,Methode,"");
            // A recipient with no first address line gets a null postcode, even when a postcode
            // was parsed.
            if (IsNull(courrier.DestAdrsLine1, "") == "") { courrier.DestCP = null; }
        }

        /// <summary>
        /// Ajout des marges sur le .pdf source
        /// </summary>
        public Byte[] AjouterMargeFenlenixPDF(string targetPDF, float leftMarging, float RightMarging, float TopMarging, float BottomMarging, bool paysage = false)
        {
            // The output is built in memory, because the source file at targetPDF is read fully
            // and then overwritten.
            MemoryStream bufferPdf = new MemoryStream();
            PdfReader reader = new PdfReader(new MemoryStream(File.ReadAllBytes(targetPDF)));
            // The margins are given in millimetres and converted to points; e.g. 10 mm is about
            // 28.35 pt on an A4 page of about 595×842 pt.
            Document document = new Document(PageSize.A4, //Taille de la page (celle-ci est en portrait.)
                   Utilities.MillimetersToPoints(leftMarging),    //Gauche
                   Utilities.MillimetersToPoints(RightMarging),    //Droite
                   Utilities.MillimetersToPoints(TopMarging),    //Haut
                   Utilities.MillimetersToPoints(BottomMarging));    //Bas

            // Pages are placed as templates on the direct content, so each source page is scaled
            // and moved, not reflowed.
            PdfWriter writer = PdfWriter.GetInstance(document, bufferPdf);

            document.Open();

            PdfContentByte cb = writer.DirectContent;

            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                // Each source page gets its own new output page before it is drawn.
                document.NewPage();

                PdfImportedPage page = writer.GetImportedPage(reader, i);

                float scaleX = 0F;  // this will be the X scale factor
                float scaleY = 0F;  // this will be the Y scale factor
                float leftMargin = 0F;
                float topMargin = 0F;



                // Pages taller than wide keep their orientation. A square page goes to the other
                // branch.
                if (page.Height > page.Width)
                {
                    // scale factors so that the page fits within the margins
                    scaleX = (document.PageSize.Width - document.LeftMargin - document.RightMargin) / page.Width;
                    scaleY = (document.PageSize.Height - document.TopMargin - document.BottomMargin) / page.Height;
                    leftMargin = document.LeftMargin;
                    // Example with 10 mm margins and a 595×842 source: scaleX ≈ 538.6/595 ≈ 0.905,
                    // scaleY ≈ 785.2/842 ≈ 0.933, and the vertical offset ≈ (842−785.6)/2 ≈ 28.2
                    // pt. X and Y are scaled separately, so the proportions can change.
                    topMargin = (document.PageSize.Height - page.Height * scaleY) / 2;

                    // When the first page is flagged as landscape, negated factors turn it half a
                    // turn. The offsets page.Width − topMargin and page.Height − leftMargin bring
                    // it back into view.
                    if (paysage == true && i == 1)
                    {
                        float m = -scaleY;
                        float n = 0F;
                        float o = 0F;
                        float p = -scaleX;
                        float q = page.Width - topMargin;
                        float r = page.Height - leftMargin;

                        cb.AddTemplate(page, m, n, o, p, q, r);
                    }
                    else
                    {
                        // this now adds the PDF to the new doc at the specified offsets
                        cb.AddTemplate(page, scaleX, 0, 0, scaleY, leftMargin, topMargin);
                    }
                }
                else
                {
                    // Wider pages are turned a quarter turn, so the source height spans the usable
                    // width and the source width spans the usable height. The scale factors divide
                    // by the swapped dimensions.
                    scaleX = (document.PageSize.Width - document.LeftMargin - document.RightMargin) / page.Height;
                    scaleY = (document.PageSize.Height - document.TopMargin - document.BottomMargin) / page.Width;
                    leftMargin = document.LeftMargin;
                    // The vertical offset centres the scaled source width in the page height.
                    topMargin = (document.PageSize.Height - page.Width * scaleY) / 2;

                    if (paysage == true && i == 1)
                    {
                        // For the first page flagged as landscape, the quarter turn runs the other
                        // way: matrix (0, −scaleY, scaleX, 0).
                        cb.AddTemplate(page, 0, -scaleY, scaleX, 0, leftMargin, page.Width - topMargin);
                    }
                    else
                    {
                        // Matrix (0, scaleY, −scaleX, 0) maps source x to output y and source y to
                        // negative output x. The x offset page.Height − leftMargin moves the
                        // turned page to the right.
                        cb.AddTemplate(page, 0, scaleY, -scaleX, 0, page.Height - leftMargin, topMargin);
                    }
                }

            }

            if (document != null) document.Close();
            // The file is overwritten only after the document is closed, which flushes the buffer.
            // It is then read back so the returned bytes match the file on disk.
            File.WriteAllBytes(targetPDF, bufferPdf.ToArray());
            bufferPdf.Close();
            Byte[] bytes = FileToByteArray(targetPDF);
            return bytes;
        }

        /// <summary>
        /// Insère le bloc d'adresse (Font ADOBESANS ou MAILEVA) sur le document PDF en mémoire au niveau de la fenetre de l'enveloppe.
        /// </summary>
        /// <param name="SourceData">Tableau d'octets contenant le fichier source.</param>
        public void AjoutPaveAdresse(Byte[] SourceData, string PdfPath = "", string Adresse = "", bool Paysage = false, bool DoubleFenetre = false)
        {
            // TempConnect is only created and disposed around the stamping; the stamping itself
            // does not use it.
            using (DalleTro TempConnect = new DalleTro())
            {
                // The source comes in as bytes, so the output path can be deleted first even when
                // it held the same PDF.
                if (File.Exists(PdfPath)) File.Delete(PdfPath);
                // Only page 1 is stamped, and its rotated size is read for the Document below.
                PdfReader reader = new PdfReader(SourceData); //Lit le fichier entrant en Tableau de Byte.
                Rectangle r = reader.GetPageSizeWithRotation(1);
                Document doc = new Document(r);

                using (FileStream stream = new FileStream(PdfPath, System.IO.FileMode.Create))
                {
                    using (var stamper = new PdfStamper(reader, stream))
                    {
                        // Over-content draws above the existing page content, so the address stays
                        // visible on top of any background.
                        PdfContentByte cb = stamper.GetOverContent(1);
                        //Copie le fichier ADOBESANS si nécessaire sur le PC.
                        string LocalFont = @Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\MailevaOffice\Font\Maileva.ttf"; //Accès Windows Embedded en lecture seule sur un dossier dans mes documents.
                        // The font folder is created under the user's Personal folder and marked
                        // hidden the first time.
                        if (!Directory.Exists(System.IO.Path.GetDirectoryName(LocalFont)))
                        {
                            DirectoryInfo di = Directory.CreateDirectory(System.IO.Path.GetDirectoryName(LocalFont));
                            di.Attributes = FileAttributes.Hidden;
                        }

                        // The font is written from the embedded resource only when the file is
                        // absent; an existing file at that path is reused as is.
                        if (!File.Exists(LocalFont)) File.WriteAllBytes(LocalFont, Properties.Resources.adobesansmm);
                        //La police existe (elle est distribuée avec le produit).
                        BaseFont tempBaseFont = BaseFont.CreateFont(LocalFont, BaseFont.CP1252, BaseFont.EMBEDDED);
                        // The font is embedded with the CP1252 encoding, so the address text must
                        // fit that code page.
                        cb.SetColorFill(iTextSharp.text.BaseColor.Black);
                        cb.SetFontAndSize(tempBaseFont, 10);

                        string LigneDivertissement = Environment.NewLine;
                        // The address is preceded by four line breaks, which push it down inside
                        // the column.
                        string TextePaveAdresse = Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + Adresse;
                        float iLeft = 0;
                        float iBottom = 0;
                        float iRight = 0;
                        float iTop = 0;
                        // The rectangle is fixed, in millimetres from the bottom-left corner, and
                        // differs between landscape and portrait; e.g. portrait runs from x 110 to
                        // 205 mm and from y 215 to 258 mm.
                        if (Paysage)
                        {
                            iLeft = Utilities.MillimetersToPoints(148);
                            iBottom = Utilities.MillimetersToPoints(50);
                            iRight = Utilities.MillimetersToPoints(263);
                            iTop = Utilities.MillimetersToPoints(100);
                        }
                        else
                        {
                            iLeft = Utilities.MillimetersToPoints(110);
                            iBottom = Utilities.MillimetersToPoints(215);
                            iRight = Utilities.MillimetersToPoints(205);
                            iTop = Utilities.MillimetersToPoints(258);
                        }
                        Rectangle TempRect = new Rectangle(iLeft, iBottom, iRight, iTop);
                        ColumnText ct = new ColumnText(cb);
                        // The column starts 6 mm in from the rectangle's left edge and reaches 1
                        // mm above its top.
                        ct.SetSimpleColumn(iLeft + Utilities.MillimetersToPoints(6), iBottom, iRight, iTop + Utilities.MillimetersToPoints(1), 0, Element.ALIGN_LEFT);
                        Font TempFont = new Font(tempBaseFont, 8);
                        // The first pass lays out a single line break at 8 pt with a leading of
                        // 10.
                        ct.AddElement(new Paragraph(10, LigneDivertissement, TempFont));
                        ct.Go();

                        // The column is set to the same rectangle again before the address
                        // paragraph, which uses 10 pt text with a leading of 10.
                        ct.SetSimpleColumn(iLeft + Utilities.MillimetersToPoints(6), iBottom, iRight, iTop + Utilities.MillimetersToPoints(1), 0, Element.ALIGN_LEFT);
                        TempFont = new Font(tempBaseFont, 10);
                        ct.AddElement(new Paragraph(10, TextePaveAdresse, TempFont));
                        ct.Go();

                        cb.Fill();
                        cb.Stroke();
                        stamper.Close();
                    }
                    stream.Close();
                }
                doc.Close();
                reader.Close();
            }
        }

        /// <summary>
        /// Insère la page de bourrage en première position du document PDF.
        /// </summary>
        public void InsertPagePorteAdresse(Byte[] SourceData, string PdfPath = "", bool Paysage = false)
        {
            // FileMode.Create overwrites PdfPath. The source comes in as bytes, so it can be the
            // same file.
            using (FileStream stream = new FileStream(PdfPath, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                PdfImportedPage beforePag;

                // The blank page from the embedded resource is imported once, before the document
                // is opened, and is added only at the start.
                PdfReader readerPageBlanche = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);
                PdfWriter writer = pdf;
                PdfImportedPage pageBlanche = writer.GetImportedPage(readerPageBlanche, 1);
                pdfDoc.Open();

                PdfReader reader = new PdfReader(SourceData);
                // In landscape, the Rotate entry of the blank page's dictionary in its reader is
                // set to 90 before the page is added.
                if (Paysage)
                {
                    PdfDictionary page = readerPageBlanche.GetPageN(1);

                    // Rotate the current page
                    page.Put(PdfName.Rotate, new PdfNumber(90));
                }
                // The blank page always comes first, followed by every source page in order, so
                // the output has one more page than the source.
                pdf.AddPage(pageBlanche);
                for (int p = 1; p <= reader.NumberOfPages; p++)
                {
                    beforePag = writer.GetImportedPage(reader, p);
                    pdf.AddPage(beforePag);
                }
                reader.Close();
                reader = null;
                readerPageBlanche.Close();
                readerPageBlanche = null;
                if (pdfDoc != null)
                {
                    if (pdfDoc.PageNumber > 0) pdfDoc.Close();
                }
                pdf.Close();
                stream.Close();
                stream.Dispose();
            }

        }
        #endregion

        #region "Fonctions du Dispose"
        /// <summary>
        /// Disposing from Dispose() releases the handle once. Later calls only set the flag again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
                if (disposing) handle.Dispose();

            disposed = true;
        }

        /// <summary>
        /// Suppresses finalization after the handle is released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region "Enumérations"
        /// <summary>
        /// Used by the background stamping: PremierePage limits the background to page 1, and any
        /// other value puts no page limit on it.
        /// </summary>
        public enum InsertFondPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2
        }

        public enum InsertPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2,
            DernierePage = 3
        }
        #endregion
    }


}
