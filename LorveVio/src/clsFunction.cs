/*
 * Helpers for a Word add-in that mail documents: they count working days, manage files and
 * folders, merge PDFs held in memory, read and write custom properties of the active document,
 * copy recipient records, fill drop-down lists, reset the shared attachments and load an address
 * book from Excel. The methods keep no state of their own. They read and change shared state on
 * Globals: the active Word document, the add-in's file lists, the ribbon's controls and its active
 * parameter set. The two PDF methods go through a file on disk and hand back its bytes via
 * FileToByteArray. The address book and ribbon list come from paths and column names taken from
 * the active parameter set.
 */
using System;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ZALLELOR.WebServicesWrapper.ToolsService;
using iTextSharp.text;
using System.Net;
using System.Threading;
using ZALLELOR.MOFDll;
using log4net;
using Telerik.WinControls.UI;
using Microsoft.Office.Tools.Ribbon;

namespace LorveVio
{
    /// <summary>
    /// Holds a log4net logger registered under the ThisAddIn type rather than this class, and
    /// ZIP_REGEX. The regex takes a two-character prefix of 01–98, 2A or 2B, then exactly three
    /// digits. So "75001" and "2A004" match, while "00100", "99000" and "7500" do not.
    /// </summary>
    class clsFunction
    {
        /// <summary>
        /// Gestion des logs
        /// </summary>
        private static readonly ILog _log = log4net.LogManager.GetLogger(typeof(ThisAddIn));

        /// <summary>
        /// Expression régulière du code postal
        /// </summary>
        public const string ZIP_REGEX = @"^(0[1-9]|[1-8][0-9]|9[0-8]|(2A)|(2B))[0-9]{3}$";

        #region Utilitaires
        /// <summary>
        /// Returns a duration in working days of 420 minutes, rounded to two decimals. If endDate
        /// is before startDate the result is 0.
        /// </summary>
        public double NbWorkingDaysMinute(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
                return 0;
            // A same-day span is measured by its real elapsed minutes, whatever the weekday.
            if (endDate.Year == startDate.Year && endDate.Month == startDate.Month && endDate.Day == startDate.Day)
            {
                TimeSpan tsc = endDate - startDate;
                // Example: 09:00 to 12:30 is 210 minutes, and 210 / 420 gives 0.5.
                return (double)Math.Round((decimal)(tsc.TotalMinutes / 420), 2);
            }
            double sum = 0;
            {
                // Walks back one day at a time from endDate's day to the day after startDate. The
                // start day itself is never counted, and the time of day is ignored. Example:
                // Monday to Wednesday checks Wednesday and Tuesday, which gives 840 minutes and
                // then 2.0.
                while (endDate.Date > startDate.Date)
                {
                    // Weekends and the same eight fixed-date holidays as EstFerie add nothing. The
                    // Easter-based days that EstFerie also checks are not excluded here.
                    if (endDate.DayOfWeek == DayOfWeek.Sunday)
                        sum += 0;
                    else if (endDate.DayOfWeek == DayOfWeek.Saturday)
                        sum += 0;
                    else if (endDate.Month == 1 && endDate.Day == 1)
                        sum += 0;
                    else if (endDate.Month == 5 && endDate.Day == 1)
                        sum += 0;
                    else if (endDate.Month == 5 && endDate.Day == 8)
                        sum += 0;
                    else if (endDate.Month == 7 && endDate.Day == 14)
                        sum += 0;
                    else if (endDate.Month == 8 && endDate.Day == 15)
                        sum += 0;
                    else if (endDate.Month == 11 && endDate.Day == 1)
                        sum += 0;
                    else if (endDate.Month == 11 && endDate.Day == 11)
                        sum += 0;
                    else if (endDate.Month == 12 && endDate.Day == 25)
                        sum += 0;
                    else
                        sum += 420;
                    endDate = endDate.AddDays(-1);
                }
                // The sum is always a multiple of 420, so the result is a whole number of days.
                return (double)Math.Round((decimal)(sum / 420), 2);
            }
        }

        /// <summary>
        /// If the folder exists and holds files, asks the user whether to delete them all. Nothing
        /// is deleted on No.
        /// </summary>
        public void ControleDossierAEnvoyer(string myDirectory)
        {
            string fichier = "";
            if (Directory.Exists(myDirectory) && Directory.GetFiles(myDirectory).Length != 0)
            {
                if (MessageBox.Show("Attention, il existe des fichiers dans le répertoire de stockage des fichiers à envoyer, souhaitez vous les supprimer ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // Deleting stops at the first failure. The files before it are already
                        // gone, and the ones after it are kept.
                        foreach (string f in Directory.GetFiles(myDirectory))
                        {
                            // Records the current file before deleting it, so the warning names
                            // the file that failed.
                            fichier = f.ToString();
                            File.Delete(f);

                        }
                    }
                    catch (Exception)
                    {
                        // If the failure happened before any file was reached, no message is
                        // shown.
                        if (fichier != "")
                        {
                            MessageBox.Show("Zenrevio vous informe que le fichier '" + fichier + "' est déjà en cours d’utilisation." + Environment.NewLine + " Vous devez fermer le fichier avant de le supprimer. ", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for Saturdays, Sundays, eight fixed holidays, Easter Monday, Ascension and
        /// Whit Monday in dtDate's year. Any exception gives false.
        /// </summary>
        public bool EstFerie(DateTime dtDate)
        {
            try
            {
                bool bIsJourChome = false;

                // The entries are added in calendar order, which keeps the array sorted as
                // Array.BinarySearch requires. They are midnight values, so a dtDate carrying a
                // time of day never matches one.
                Array aryJourFeries = Array.CreateInstance(typeof(System.DateTime), 8);
                //Trie du tableau des jours fériés
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 1, 1), 0);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 5, 1), 1);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 5, 8), 2);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 7, 14), 3);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 8, 15), 4);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 11, 1), 5);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 11, 11), 6);
                aryJourFeries.SetValue(new System.DateTime(dtDate.Year, 12, 25), 7);

                // The Easter-based dates are only computed when this first test fails.
                bIsJourChome = dtDate.DayOfWeek == DayOfWeek.Sunday || dtDate.DayOfWeek == DayOfWeek.Saturday || Array.BinarySearch(aryJourFeries, dtDate) >= 0 ? true : false;

                if (!bIsJourChome)
                {

                    //Gestion du lundis de Pâques
                    int a2 = (dtDate.Year % 19);
                    // Integer arithmetic that yields Easter Monday, stored as dtPaques. Example
                    // for 2024: a2=10, b2=20, c2=4, d2=4, e2=1, f2=3, g2=3, h2=31.
                    int b2 = (dtDate.Year / 100);
                    int c2 = ((b2 - (b2 / 4)) - (((8 * b2) + 13) / 25) + (19 * a2) + 15) % 30;
                    int d2 = (c2 - ((c2 / 28) * (1 - (c2 / 28) * (29 / (c2 + 1)) * ((21 - a2) / 11))));
                    int e2 = ((dtDate.Year + (dtDate.Year / 4) + d2 + 2 - b2) + (b2 / 4)) % 7;
                    int f2 = d2 - e2;
                    int g2 = 3 + ((f2 + 40) / 44);
                    int h2 = f2 + 28 - (31 * (g2 / 4));
                    // If h2 reaches 31, the day rolls into the next month. In 2024 this gives
                    // month 4, h2=0 and a date of April 1.
                    if (h2 >= 31) { h2 = 0; g2++; }
                    DateTime dtPaques = new DateTime(dtDate.Year, g2, h2 + 1);
                    // Counted from that Monday: +38 is Ascension Thursday (9 May 2024), and +49 is
                    // Whit Monday (20 May 2024).
                    DateTime dtAscension = dtPaques.AddDays(38);
                    DateTime dtPentecote = dtPaques.AddDays(49);

                    bIsJourChome = DateTime.Compare(dtPaques, dtDate) == 0 || DateTime.Compare(dtAscension, dtDate) == 0 || DateTime.Compare(dtPentecote, dtDate) == 0 ? true : false;

                }

                return bIsJourChome;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns RemplacePar when Texte is null or empty, and Texte otherwise.
        /// </summary>
        public string IsNull(String Texte, String RemplacePar)
        {
            if (String.IsNullOrEmpty(Texte))
            { Texte = RemplacePar; }
            return Texte;
        }

        /// <summary>
        /// Parses with the current thread culture, so whether "1,5" or "1.5" is accepted depends on
        /// that culture.
        /// </summary>
        public bool IsNumeric(string s)
        {
            float output;
            return float.TryParse(s, out output);
        }

        /// <summary>
        /// Turns every comma and dot into the culture's currency decimal separator. Example: with a
        /// "," separator, "12.5" becomes "12,5". If the result does not parse, defaut is normalized
        /// the same way and returned without being checked. Number must not be null.
        /// </summary>
        public string FormatNumber(string Number, string defaut)
        {
            string decimalSeparateur = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            Number = Number.Replace(",", decimalSeparateur).Replace(".", decimalSeparateur);
            if (!IsNumeric(Number))
                Number = defaut.Replace(",", decimalSeparateur).Replace(".", decimalSeparateur);
            return Number;
        }
        #endregion

        #region Fonctions
        /// <summary>
        /// Builds "Major.Minor", adding ".Build" only when Build is not 0. For example, 3.2.0 gives
        /// "3.2" and 3.2.5 gives "3.2.5". Revision is never shown.
        /// </summary>
        public string GetProductVersion()
        {
            //Retourne le numéro de version courante    
            Version vrs = Assembly.GetExecutingAssembly().GetName().Version;
            string addon = (vrs.Build == 0 ? "" : "." + vrs.Build.ToString());
            return vrs.Major.ToString() + "." +
            vrs.Minor.ToString() + addon;
        }
        /// <summary>
        /// Reads the "version" attribute of the first child of the document's second node. The file
        /// is the ".manifest" next to the executing assembly's local path. Loading throws if that
        /// file is missing.
        /// </summary>
        public string GetAssemblyVersion()
        {
            //Retourne version de l'assembly courant
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources named in the manifest are not fetched.
            doc.XmlResolver = null;
            //Récupération du fichier du manifest de l'assembly
            string AssemblyName = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
            doc.Load(AssemblyName + ".manifest");
            string version = string.Empty;
            if (doc.HasChildNodes)
            {
                version = doc.ChildNodes[1].ChildNodes[0].Attributes.GetNamedItem("version").Value.ToString();
            }
            return version;
        }
        /// <summary>
        /// Replaces the process-wide certificate callback used by every later HTTPS request made
        /// through ServicePointManager.
        /// </summary>
        public void AutoriseCertificatSigne()
        {
            // override de la fonction de callback de la validation du certificat 
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((obj, certificate, chain, errors) =>
            {
                if (errors == SslPolicyErrors.None)
                    return true;
                // Any error other than chain errors alone, or a missing chain, is refused.
                if (errors != SslPolicyErrors.RemoteCertificateChainErrors || chain == null)
                    return false;
                // With chain errors reported, the certificate is refused if any element of
                // ChainStatus carries a flag other than NoError.
                foreach (X509ChainStatus status in chain.ChainStatus)
                {
                    if (status.Status != X509ChainStatusFlags.NoError)
                        return false;
                }
                return true;
            });
        }
        /// <summary>
        /// Reads the whole file into memory. On any error it shows a message box and returns null,
        /// so callers may receive null data.
        /// </summary>
        public byte[] FileToByteArray(string _FileName)
        {
            byte[] _Buffer = null;

            try
            {
                // Open file for reading
                System.IO.FileStream _FileStream = new System.IO.FileStream(_FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // attach filestream to binary reader
                System.IO.BinaryReader _BinaryReader = new BinaryReader(_FileStream);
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
                MessageBox.Show("Erreur : " + _Exception.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _Buffer = null;
            }

            return _Buffer;
        }
        /// <summary>
        /// Deletes targetPDF, then writes into it every page of each source in array order. It
        /// reads the finished file back as bytes and returns them under RetourFileName. targetPDF
        /// is left on disk.
        /// </summary>
        public EsycomFile CreateMergedPDF(string targetPDF, EsycomFile[] sourceFile, string RetourFileName)
        {
            EsycomFile mergedFile = new EsycomFile();
            clsFunction myFunction = new clsFunction();
            if (File.Exists(targetPDF))
                File.Delete(targetPDF);
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4);
                // PdfCopy imports whole pages from each reader. The A4 size is only what the
                // Document is created with.
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);

                pdfDoc.Open();
                foreach (EsycomFile reader in sourceFile)
                {
                    // Each source is parsed from its in-memory FileData.
                    PdfReader mReader = new PdfReader(reader.FileData);
                    pdf.AddDocument(mReader);
                    mReader.Close();
                    mReader = null;
                }
                if (pdfDoc != null)
                    pdfDoc.Close();

                // The writer and stream must be closed before the read below, so the file is
                // complete and no longer locked.
                pdf.Close();
                stream.Close();
                stream.Dispose();

                //on lit le document généré en mémoire pour que la libération du fichier sur le disque dur fonctionne
                Byte[] mergedFileData = myFunction.FileToByteArray(targetPDF);

                // If the read fails, FileData is null.
                mergedFile.FileData = mergedFileData;
                mergedFile.FileName = RetourFileName;
            }
            return mergedFile;
        }
        /// <summary>
        /// Same steps as CreateMergedPDF. The only difference is that the Document is created with
        /// a landscape A4 size.
        /// </summary>
        public EsycomFile RotatePDF(String targetPDF, EsycomFile[] sourceFile, string RetourFileName)
        {
            EsycomFile rotatedFile = new EsycomFile();
            clsFunction myFunction = new clsFunction();

            if (File.Exists(targetPDF))
                File.Delete(targetPDF);
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document pdfDoc = new Document(PageSize.A4.Rotate());
                PdfCopy pdf = new PdfCopy(pdfDoc, stream);

                pdfDoc.Open();
                foreach (EsycomFile reader in sourceFile)
                {
                    PdfReader mReader = new PdfReader(reader.FileData);
                    pdf.AddDocument(mReader);
                    mReader.Close();
                    mReader = null;
                }
                if (pdfDoc != null)
                    pdfDoc.Close();

                pdf.Close();
                stream.Close();
                stream.Dispose();

                //on lit le document généré en mémoire pour que la libération du fichier sur le disque dur fonctionne
                Byte[] rotatedFileData = myFunction.FileToByteArray(targetPDF);

                rotatedFile.FileData = rotatedFileData;
                rotatedFile.FileName = RetourFileName;
            }
            return rotatedFile;
        }

        /// <summary>
        /// Parses the in-memory PDF to get its page count. Invalid data throws.
        /// </summary>
        public int CountPageNo(EsycomFile strFileName)
        {

            PdfReader reader = new PdfReader(strFileName.FileData);
            return reader.NumberOfPages;

        }

        /// <summary>
        /// Parses the in-memory PDF and returns the length iTextSharp reports for it.
        /// </summary>
        public long FileLenght(EsycomFile strFileName)
        {

            PdfReader reader = new PdfReader(strFileName.FileData);
            return reader.FileLength;

        }

        /// <summary>
        /// Returns the first custom property of the active Word document whose name matches. It
        /// returns null when none matches, when there is no active document, or when any other
        /// exception occurs.
        /// </summary>
        public string ReadDocumentProperty(string propertyName)
        {
            try
            {
                foreach (Microsoft.Office.Core.DocumentProperty item in (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties)
                {
                    if (item.Name == propertyName)
                    {
                        return item.Value.ToString();
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes the matching custom property. Every exception is swallowed, including a missing
        /// document or property.
        /// </summary>
        public void DeleteDocumentProperty(string propertyName)
        {
            try
            {
                Microsoft.Office.Core.DocumentProperties properties = (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties;
                foreach (Microsoft.Office.Core.DocumentProperty prop in properties)
                {
                    if (prop.Name == propertyName)
                    {
                        properties[propertyName].Delete();
                    }
                }
            }
            catch (Exception)
            {
                //On ne fait pas planter la GED si la property n'a pas été trouvé
            }
        }
        /// <summary>
        /// Creates the property as text when ReadDocumentProperty gives null, then sets its value.
        /// Nothing is caught here, so errors such as having no active document reach the caller.
        /// </summary>
        public void WriteDocumentProperty(string propertyName, string Value)
        {
            Microsoft.Office.Core.DocumentProperties properties = (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveDocument.CustomDocumentProperties;
            if (ReadDocumentProperty(propertyName) == null)
            {
                Object missing = Type.Missing;
                // The initial text passed to Add is overwritten on the next line.
                properties.Add(propertyName, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, "Zenrevio", missing);
            }
            properties[propertyName].Value = Value;
        }

        /// <summary>
        /// Tries to open the file for read and write with no sharing. Success means no other
        /// process holds it, so the result is false. Any IOException gives true. A missing file
        /// also gives true, because FileNotFoundException is an IOException. Other exceptions, such
        /// as denied access, propagate.
        /// </summary>
        public bool fileIsOpen(string file)
        {
            //Methode de contrôle d'état de lecteour de fichier natif windows
            try
            {
                FileStream stream = File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                if (stream != null)
                {
                    stream.Close();
                    return false;
                }
                return true;
            }
            catch (IOException)
            {
                return true;
            }
        }

        #endregion

        #region Destinataire
        /// <summary>
        /// Copies each recipient field into a new object. Null input gives null.
        /// </summary>
        public DestinataireCourrier CopyDestinataire(DestinataireCourrier DllDestinataire)
        {
            DestinataireCourrier dest = new DestinataireCourrier();

            //Gestuion du cas ou value n'existe pas
            //On protège l'application
            if (DllDestinataire == null)
            {
                dest = null;
            }
            else
            {
                dest.DestAdrsLine1 = DllDestinataire.DestAdrsLine1;
                dest.DestAdrsLine2 = DllDestinataire.DestAdrsLine2;
                dest.DestAdrsLine3 = DllDestinataire.DestAdrsLine3;
                dest.DestAdrsLine4 = DllDestinataire.DestAdrsLine4;
                dest.DestAdrsLine5 = DllDestinataire.DestAdrsLine5;
                dest.DestCP = DllDestinataire.DestCP;
                dest.DestCity = DllDestinataire.DestCity;
                dest.DestPays = DllDestinataire.DestPays;
                dest.DestNom = DllDestinataire.DestNom;
                dest.DestPrenom = DllDestinataire.DestPrenom;
                dest.DestTitre = DllDestinataire.DestTitre;
                dest.DestCompany = DllDestinataire.DestCompany;
                dest.DestEmail = DllDestinataire.DestEmail;
                dest.DestGSMNumber = DllDestinataire.DestGSMNumber;
                dest.DestPhoneNumber = DllDestinataire.DestPhoneNumber;
                dest.IsChorus = DllDestinataire.IsChorus;
            }

            return dest;
        }

        /// <summary>
        /// Copies the same fields as CopyDestinataire into the LreService recipient type, except
        /// IsChorus. Null input gives null.
        /// </summary>
        public ZALLELOR.WebServicesWrapper.LreService.DestinataireCourrier CopyDestinataireLRE(DestinataireCourrier DllDestinataire)
        {
            ZALLELOR.WebServicesWrapper.LreService.DestinataireCourrier dest = new ZALLELOR.WebServicesWrapper.LreService.DestinataireCourrier();

            //Gestuion du cas ou value n'existe pas
            //On protège l'application
            if (DllDestinataire == null)
            {
                dest = null;
            }
            else
            {
                dest.DestAdrsLine1 = DllDestinataire.DestAdrsLine1;
                dest.DestAdrsLine2 = DllDestinataire.DestAdrsLine2;
                dest.DestAdrsLine3 = DllDestinataire.DestAdrsLine3;
                dest.DestAdrsLine4 = DllDestinataire.DestAdrsLine4;
                dest.DestAdrsLine5 = DllDestinataire.DestAdrsLine5;
                dest.DestCP = DllDestinataire.DestCP;
                dest.DestCity = DllDestinataire.DestCity;
                dest.DestPays = DllDestinataire.DestPays;
                dest.DestNom = DllDestinataire.DestNom;
                dest.DestPrenom = DllDestinataire.DestPrenom;
                dest.DestTitre = DllDestinataire.DestTitre;
                dest.DestCompany = DllDestinataire.DestCompany;
                dest.DestEmail = DllDestinataire.DestEmail;
                dest.DestGSMNumber = DllDestinataire.DestGSMNumber;
                dest.DestPhoneNumber = DllDestinataire.DestPhoneNumber;
            }

            return dest;
        }
        #endregion

        #region Chargement des combo Telerik et chargement de la galerie Office
        /// <summary>
        /// Refills the list with "Aucun" first, then one entry per file in Path, without its
        /// extension. For example, "fond.pdf" becomes "fond". The text is then set to
        /// BackgroundPage, or "Aucun" when that is empty. An empty Path lists only "Aucun". Errors
        /// are logged and not rethrown.
        /// </summary>
        public void ChargeComboTelerik(string Path, RadDropDownList combo, string BackgroundPage)
        {
            try
            {
                combo.Items.Clear();
                combo.Items.Add("Aucun");
                if (Path != "")
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(Path);
                    foreach (FileInfo fileInfo in dirInfo.GetFiles())
                    {
                        // Replace strips every occurrence of the extension text in the name, not
                        // only the trailing one.
                        string nomFichier = fileInfo.Extension == "" ? fileInfo.Name : fileInfo.Name.Replace(fileInfo.Extension, "");
                        combo.Items.Add(nomFichier);
                    }
                }
                combo.Text = IsNull(BackgroundPage, "Aucun");
            }
            catch (Exception ex)
            {
                _log.Error("Erreur lors du chargement d'une RadDropDownList!", ex);
            }
        }
        /// <summary>
        /// Same listing as ChargeComboTelerik, using ribbon items. The selected text is the
        /// FondDePage value of the active parameter set, defaulting to "Aucun".
        /// </summary>
        public void ChargeComboRibbon(string Path, RibbonComboBox combo)
        {
            try
            {
                combo.Items.Clear();
                var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();

                //Ajout item Aucun
                item.Label = "Aucun";
                combo.Items.Add(item);


                //Lecture repertoire
                if (Path != "")
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(Path);
                    foreach (FileInfo fileInfo in dirInfo.GetFiles())
                    {
                        // A new item is made for each file, because one ribbon item cannot be
                        // added twice.
                        item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                        item.Label = fileInfo.Extension == "" ? fileInfo.Name : fileInfo.Name.Replace(fileInfo.Extension, "");
                        combo.Items.Add(item);
                    }
                }
                combo.Text = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.FondDePage, "Aucun", false);
            }
            catch (Exception ex)
            {
                _log.Error("Erreur lors du chargement des fonds de pages!", ex);
            }
        }
        #endregion

        #region Joindre des annexes communes
        /// <summary>
        /// Removes each shared attachment's name once from ImportedFiles, then empties GlobalFiles
        /// and resets the ribbon's three attachment buttons.
        /// </summary>
        public void PurgeAnnex()
        {
            foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
            {
                // Scans backwards and stops at the first hit, so only the last matching entry
                // goes. Example: ImportedFiles [a, b, a] with GlobalFiles [a] becomes [a, b].
                for (int iii = Globals.ThisAddIn.ImportedFiles.Count - 1; iii >= 0; iii--)
                {
                    if (Globals.ThisAddIn.ImportedFiles[iii] == file.FileName)
                    {
                        Globals.ThisAddIn.ImportedFiles.RemoveAt(iii);
                        break;
                    }
                }
            }
            Array.Resize(ref Globals.ThisAddIn.GlobalFiles, 0);
            Globals.Ribbons.BelveVikRubban.btnAddGlobalFile.Label = "Joindre des annexes communes";
            Globals.Ribbons.BelveVikRubban.btnAnnexe.Label = "Joindre des annexes communes";
            Globals.Ribbons.BelveVikRubban.btnAnnexDigiposte.Label = "Joindre des annexes communes";
        }
        #endregion

        #region CarnetAdresse
        /// <summary>
        /// Fills CarnetAdresse with "id;email" strings from the active sheet of the configured
        /// Excel workbook. The result stays empty when the file path or either column name is
        /// unset.
        /// </summary>
        public void ChargeCarnetAdresse(ref string[] CarnetAdresse)
        {
            CarnetAdresse = new string[0];

            string fichier = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.CarnetAdresse, "", false);
            string colID_name = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.ColonneId, "", false);
            string colEmail_name = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.ColonneEmail, "", false);

            if (!string.IsNullOrEmpty(fichier) && !string.IsNullOrEmpty(colID_name) && !string.IsNullOrEmpty(colEmail_name))
            {
                try
                {
                    if (CarnetAdresse.Length == 0)
                    {
                        Object missing = System.Reflection.Missing.Value;
                        try
                        {
                            // A hidden Excel instance with alerts turned off, so opening the
                            // workbook shows no prompts.
                            Microsoft.Office.Interop.Excel.Application myApp = new Microsoft.Office.Interop.Excel.Application();
                            myApp.Visible = false;
                            myApp.DisplayAlerts = false;

                            Microsoft.Office.Interop.Excel.Workbook myBook = myApp.Workbooks.Open(fichier, missing, missing, missing, missing,
                                        missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

                            Microsoft.Office.Interop.Excel.Worksheet mySheet = (Microsoft.Office.Interop.Excel.Worksheet)myBook.ActiveSheet;
                            int nbError = 0;
                            // Blank ID rows are counted across the whole sheet, not only
                            // consecutive ones. The sixth blank row ends the read.
                            for (int i = 1; i < mySheet.Rows.Count + 1; i++)
                            {

                                // Columns are addressed by the configured names, such as a column
                                // letter.
                                if (mySheet.Cells[i, colID_name] == null || ((Microsoft.Office.Interop.Excel.Range)mySheet.Cells[i, colID_name]).Value2 == null)
                                {
                                    nbError += 1;
                                    if (nbError > 5)
                                        break;
                                    continue;
                                }

                                int j = CarnetAdresse.Length;
                                Array.Resize(ref CarnetAdresse, j + 1);
                                // Cell Text gives the displayed value, so numbers keep their
                                // on-sheet formatting.
                                CarnetAdresse.SetValue(mySheet.Cells[i, colID_name].Text + ";" + mySheet.Cells[i, colEmail_name].Text, j);

                            }
                            myApp.Visible = true;
                            // Closes without saving and quits Excel. An exception before this
                            // point is swallowed, and any rows already read stay in the array.
                            myBook.Close(false, Type.Missing, Type.Missing);
                            myApp.Quit();
                        }
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }
            }
        }
        #endregion
    }
}
