/*
 * Helper methods for an Excel add-in. They read, add and delete custom properties of the active
 * workbook, and find sheets in it. They replace @title placeholders with values from a row, copy
 * recipient records and fill drop-down lists from the files in a folder. They also keep the shared
 * lists of imported files and common annexes held on Globals.ThisAddIn. Most methods act on
 * whatever workbook or sheet is active when they are called. ReadDocumentProperty decides whether
 * DeleteDocumentProperty and WriteDocumentProperty act at all.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using log4net;
using Telerik.WinControls.UI;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Excel = Microsoft.Office.Interop.Excel;

namespace BrideVio
{
    /// <summary>
    /// Fonctions utilitaires du complément Excel : propriétés du classeur actif, onglets, annexes,
    /// fichiers importés et carnet d'adresses. Les utilitaires que DalleTro porte déjà lui sont
    /// confiés.
    /// </summary>
    class clsFunction
    {
        /// <summary>
        /// Gestion des logs
        /// </summary>
        private static readonly ILog _log = log4net.LogManager.GetLogger(typeof(ThisAddIn));

        /// <summary>
        /// Created once per clsFunction object; IsNull, FormatNumber and FileToByteArray pass their
        /// arguments to it unchanged and return its result.
        /// </summary>
        private readonly DalleTro.DalleTro dll = new DalleTro.DalleTro();

        #region Utilitaires
        public string IsNull(String Texte, String RemplacePar)
        {
            return dll.IsNull(Texte, RemplacePar);
        }

        public string FormatNumber(string Number, string defaut)
        {
            return dll.FormatNumber(Number, defaut);
        }

        public byte[] FileToByteArray(string _FileName)
        {
            return dll.FileToByteArray(_FileName);
        }
        #endregion

        #region Fonctions
        public string GetProductVersion()
        {
            //Retourne le numéro de version courante    
            Version vrs = Assembly.GetExecutingAssembly().GetName().Version;
            // The build number is added only when it is not zero, so version 2.5.0 gives "2.5" and
            // 2.5.3 gives "2.5.3"; the revision is never shown.
            string addon = (vrs.Build == 0 ? "" : "." + vrs.Build.ToString());
            return vrs.Major.ToString() + "." +
            vrs.Minor.ToString() + addon;
        }

        public int CountPageNo(EsycomFile strFileName)
        {
            // Pages are counted from the bytes held in FileData, not by reading a path from disk.
            PdfReader reader = new PdfReader(strFileName.FileData);
            return reader.NumberOfPages;
        }

        public void ControleDossierAEnvoyer(bool IsSignature)
        {
            string fichier = "";
            // The folder comes from the signature parameters when IsSignature is true, otherwise
            // from the parameter set active on the ribbon.
            string myDirectory = (IsSignature ? Globals.ThisAddIn.ParamDllSignature : Globals.Ribbons.BelveVikRubban._ParamDllActif).GetParametre(ParamName.DossierAEnvoyer);
            // The user is asked only when the folder exists and holds at least one file;
            // subfolders do not count.
            if (Directory.Exists(myDirectory) && Directory.GetFiles(myDirectory).Length != 0)
            {
                if (MessageBox.Show("Attention, il existe des fichiers dans le répertoire de stockage des fichiers à envoyer, souhaitez vous les supprimer ?", "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // Deletion stops at the first file that fails, so the files after it are
                        // kept, and fichier still names the failed file for the warning.
                        foreach (string f in Directory.GetFiles(myDirectory))
                        {
                            fichier = f.ToString();
                            File.Delete(f);
                        }
                    }
                    catch (Exception)
                    {
                        // fichier stays empty when the failure happens before any file is reached,
                        // for example while listing the folder; then no message is shown.
                        if (fichier != "")
                        {
                            MessageBox.Show("Zenrevio vous informe que le fichier '" + fichier + "' est déjà en cours d’utilisation." + Environment.NewLine + " Vous devez fermer le fichier avant de le supprimer. ", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }
        #endregion

        #region Propriétés du classeur actif
        public string ReadDocumentProperty(string propertyName)
        {
            try
            {
                // The first property whose name matches exactly, case included, supplies the
                // result.
                foreach (Microsoft.Office.Core.DocumentProperty item in (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties)
                {
                    if (item.Name == propertyName)
                    {
                        return item.Value.ToString();
                    }
                }
                // Null covers both a missing property and any error, such as having no active
                // workbook, so callers cannot tell the two apart.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void DeleteDocumentProperty(string propertyName)
        {
            try
            {
                Microsoft.Office.Core.DocumentProperties properties = (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties;
                // Checking first avoids indexing a name that does not exist; any other error is
                // swallowed by the empty catch as well.
                if (ReadDocumentProperty(propertyName) != null)
                {
                    properties[propertyName].Delete();
                }
            }
            catch (Exception)
            {
                //On ne fait pas planter le classeur si la property n'a pas été trouvée
            }
        }

        public void WriteDocumentProperty(string propertyName, string Value)
        {
            Microsoft.Office.Core.DocumentProperties properties = (Microsoft.Office.Core.DocumentProperties)Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties;
            // A missing property is first added as a string property not linked to content, with
            // an initial value that the next line overwrites; errors here are not caught.
            if (ReadDocumentProperty(propertyName) == null)
            {
                Object missing = Type.Missing;
                properties.Add(propertyName, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, "Zenrevio", missing);
            }
            properties[propertyName].Value = Value;
        }
        #endregion

        #region Onglets du classeur actif
        /// <summary>
        /// L'onglet du classeur actif qui porte ce nom, ou null.
        /// </summary>
        public Excel.Worksheet ChercheOnglet(string NomOnglet)
        {
            // Sheet names are compared with C# string equality, which is case-sensitive, and the
            // first match is returned.
            foreach (Excel.Worksheet Onglet in Globals.ThisAddIn.Application.ActiveWorkbook.Worksheets)
            {
                if (Onglet.Name == NomOnglet)
                {
                    return Onglet;
                }
            }
            return null;
        }

        /// <summary>
        /// Le message où chaque @Titre (titre d'une colonne sur la ligne des titres) est remplacé
        /// par la valeur de cette colonne sur la ligne donnée.
        /// </summary>
        public string RetourneMessageWithVariable(object Message, Excel.Range Ligne)
        {
            string Texte = Convert.ToString(Message);
            dynamic Feuille = Globals.ThisAddIn.Application.ActiveSheet;
            // The title row number is read from the ribbon as text; a value that is not a whole
            // number makes int.Parse throw.
            int LigneTitre = int.Parse(Globals.Ribbons.BelveVikRubban.NumLigne);
            // Every column of the used range is visited, and its title is read from the title row
            // at the same column index.
            foreach (Excel.Range Colonne in Feuille.UsedRange.Columns)
            {
                string Titre = Feuille.Cells[LigneTitre, Colonne.Column].Text;
                if (Titre != "")
                {
                    // Titles match as plain substrings, column by column, left to right. With
                    // "Ville" as the title of column C and "Paris" in C on the given row, "Envoi à
                    // @Ville" becomes "Envoi à Paris". A title "Nom" would also replace the start
                    // of "@Nombre".
                    Texte = Texte.Replace("@" + Titre, Feuille.Cells[Ligne.Row, Colonne.Column].Text);
                }
            }
            return Texte;
        }
        #endregion

        #region Destinataire
        public DestinataireCourrier CopyDestinataire(DestinataireCourrier DllDestinataire)
        {
            // A new object is built and the listed fields are copied one by one; any field not
            // listed keeps its default value in the copy.
            DestinataireCourrier dest = new DestinataireCourrier();

            //Gestuion du cas ou value n'existe pas
            //On protège l'application
            if (DllDestinataire == null)
            {
                // A null source gives a null result rather than an empty recipient.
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
        #endregion

        #region Chargement des combo Telerik
        public void ChargeComboTelerik(string Path, RadDropDownList combo, string BackgroundPage)
        {
            try
            {
                // The list is rebuilt on every call, and "Aucun" is always its first item.
                combo.Items.Clear();
                combo.Items.Add("Aucun");
                // An empty path leaves only "Aucun". A null path makes DirectoryInfo throw, which
                // the catch below logs.
                if (Path != "")
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(Path);
                    foreach (FileInfo fileInfo in dirInfo.GetFiles())
                    {
                        // Replace removes every occurrence of the extension text, not only the
                        // trailing one: "modele.pdf" gives "modele", and "a.pdf.pdf" gives "a".
                        string nomFichier = fileInfo.Extension == "" ? fileInfo.Name : fileInfo.Name.Replace(fileInfo.Extension, "");
                        combo.Items.Add(nomFichier);
                    }
                }
                combo.Text = IsNull(BackgroundPage, "Aucun");
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the list may be left partly filled.
                _log.Error("Erreur lors du chargement d'une RadDropDownList!", ex);
            }
        }
        #endregion

        #region Joindre des annexes communes
        public void PurgeAnnex()
        {
            foreach (EsycomFile file in Globals.ThisAddIn.GlobalFiles)
            {
                // For each common annex, only the last matching name is removed. The search runs
                // backwards and stops at the first hit, so RemoveAt shifts no index that has yet
                // to be checked.
                for (int iii = Globals.ThisAddIn.ImportedFiles.Count - 1; iii >= 0; iii--)
                {
                    if (Globals.ThisAddIn.ImportedFiles[iii] == file.FileName)
                    {
                        Globals.ThisAddIn.ImportedFiles.RemoveAt(iii);
                        break;
                    }
                }
            }
            // The common annex array is emptied only after the scan above, and the three ribbon
            // buttons get their default label back.
            Array.Resize(ref Globals.ThisAddIn.GlobalFiles, 0);
            Globals.Ribbons.BelveVikRubban.btnAddGlobalFile.Label = "Joindre des annexes communes";
            Globals.Ribbons.BelveVikRubban.btnAddAnnexeSignature.Label = "Joindre des annexes communes";
            Globals.Ribbons.BelveVikRubban.btnAnnexDigiposte.Label = "Joindre des annexes communes";
        }

        /// <summary>
        /// Ajoute les pages des annexes communes au nombre de pages (colonne "Nb Pages") de chaque
        /// courrier de l'onglet d'envoi actif, à partir de la ligne 3.
        /// </summary>
        public void AddAnnexNbPage(int NbPage)
        {
            dynamic Feuille = Globals.ThisAddIn.Application.ActiveSheet;
            // The loop starts at row 3 and stops at the first row whose column A is blank; an
            // NbPage of zero or less changes nothing.
            for (int Ligne = 3; NbPage > 0 && Feuille.Cells[Ligne, 1].Text != ""; Ligne++)
            {
                // Column B must hold a whole number, or int.Parse throws. For example, "4" with
                // NbPage 2 becomes "6".
                Feuille.Cells[Ligne, 2] = (int.Parse(Feuille.Cells[Ligne, 2].Text) + NbPage).ToString();
            }
        }
        #endregion

        #region Fichiers importés
        public bool IsImportedFile(string Fichier)
        {
            // The folder part is dropped, so a file counts as imported if its bare name is in the
            // list, whatever its folder.
            return Globals.ThisAddIn.ImportedFiles.Contains(Path.GetFileName(Fichier));
        }

        public void PurgeImportInError(string[] Fichiers)
        {
            foreach (string Fichier in Fichiers)
            {
                // Names are removed by bare file name, which is the same form IsImportedFile
                // checks.
                Globals.ThisAddIn.ImportedFiles.Remove(Path.GetFileName(Fichier));
            }
        }

        public void InitialiseImportedFile()
        {
            Globals.ThisAddIn.ImportedFiles.Clear();
        }
        #endregion

        #region CarnetAdresse
        public void ChargeCarnetAdresse(ref string[] CarnetAdresse)
        {
            // The caller's array is reset first, so it stays empty when a parameter is missing or
            // reading fails.
            CarnetAdresse = new string[0];

            string fichier = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.CarnetAdresse, "", false);
            string colID_name = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.ColonneId, "", false);
            string colEmail_name = Globals.Ribbons.BelveVikRubban._ParamDllActif.GetParametre(ParamName.ColonneEmail, "", false);

            // All three parameters must be non-empty, or the address book is not read.
            if (!string.IsNullOrEmpty(fichier) && !string.IsNullOrEmpty(colID_name) && !string.IsNullOrEmpty(colEmail_name))
            {
                Object missing = System.Reflection.Missing.Value;
                try
                {
                    // A separate hidden Excel instance opens the address book, so the user's open
                    // workbooks and the active workbook are not touched.
                    Excel.Application myApp = new Excel.Application();
                    myApp.Visible = false;
                    myApp.DisplayAlerts = false;

                    Excel.Workbook myBook = myApp.Workbooks.Open(fichier, missing, missing, missing, missing,
                                missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

                    Excel.Worksheet mySheet = (Excel.Worksheet)myBook.ActiveSheet;
                    int nbError = 0;
                    // Empty ID cells are counted in total, not in a row. The scan ends at the
                    // sixth one, so five gaps anywhere are tolerated.
                    for (int i = 1; i < mySheet.Rows.Count + 1; i++)
                    {
                        if (mySheet.Cells[i, colID_name] == null || ((Excel.Range)mySheet.Cells[i, colID_name]).Value2 == null)
                        {
                            nbError += 1;
                            if (nbError > 5)
                                break;
                            continue;
                        }

                        int j = CarnetAdresse.Length;
                        // The array grows by one for each row with an ID. Each entry is the
                        // displayed ID text, a semicolon, then the displayed email text.
                        Array.Resize(ref CarnetAdresse, j + 1);
                        CarnetAdresse.SetValue(mySheet.Cells[i, colID_name].Text + ";" + mySheet.Cells[i, colEmail_name].Text, j);
                    }
                    // The address book is closed without saving and the hidden instance is shut
                    // down; errors anywhere above go to the empty catch.
                    myBook.Close(false, Type.Missing, Type.Missing);
                    myApp.Quit();
                }
                catch (Exception) { }
            }
        }
        #endregion
    }
}
