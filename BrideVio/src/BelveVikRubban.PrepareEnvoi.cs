/*
 * Reads one spreadsheet row of a mailing table into a recipient record and a list of attached
 * documents, using a title row to decide what each column holds. Columns whose header contains
 * "Fichier" name a document: a full path is copied into the send folder from the parameters and
 * then used by name, while a bare name is looked up in that folder. Each document found is loaded
 * as bytes into fsList. Every other recognised header fills one field of LettreARCtrl. Both
 * results go back through the ref parameters.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.ClassLibrary;
using ZALLELOR.WebServicesWrapper.ToolsService;
using System;
using System.IO;
using System.Windows.Forms;
using ZALLELOR.MOFDll;
using System.Net;

namespace BrideVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        /// <summary>
        /// Fills LettreARCtrl and fsList from row LigneEnCours, using the headers in row
        /// LigneTitre. A file that cannot be copied or read empties fsList, so the row is
        /// reported like a row without its file. Any other exception ends the scan silently and
        /// keeps whatever was filled up to that point.
        /// </summary>
        private void PrepareEnvoi(int LigneEnCours, int LigneTitre, _Worksheet workSheet, ref EsycomFile[] fsList, ref DestinataireCourrier LettreARCtrl, bool IsSignature)
        {
            // str3 holds the send folder, str2 the file named in the cell (later reduced to a bare
            // name), and str the full path that is checked and read. num counts the files added in
            // this call and is the next free index in fsList.
            string str = "";
            string str2 = "";
            string str3 = "";
            int num = 0;

            // Echec turns true at the first column with a header, so empty columns before the
            // table are skipped, but the first empty header after it ends the scan.
            bool Echec = false;
            try
            {
                // The folder read here is where documents are looked up and where full-path
                // documents are copied. When it is empty, every file column is skipped and fsList
                // is left as it was passed in.
                if (IsSignature)
                {
                    str3 = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false);
                }
                else
                {
                    str3 = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false);
                }

                // Credentials are loaded from the add-in's global parameters only while no login
                // is set, so a login already present on co is kept.
                if (Utils.IsNull(co.Login, "") == "")
                {
                    co.Login = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User, "", false);
                    co.Password = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true);
                    co.UserName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName, "", false);
                }

                // Values are read through Text, which is what Excel displays, so a formatted
                // number or date is taken exactly as shown. If the title row has no header at all,
                // every column of the sheet is visited.
                foreach (Range cell in workSheet.Columns)
                {
                    // Example: with headers in B to E and F empty, A is skipped, B to E are read,
                    // and the loop stops at F, so anything in G is ignored.
                    if (cell.Rows[LigneTitre, Type.Missing].Text != "")  //afin d'éviter de prendre les colonnes vides
                    {
                        Echec = true;
                        string strTitre = cell.Rows[LigneTitre, Type.Missing].Text;
                        // The match is case-sensitive and needs only the substring. A header such
                        // as "Fichier 2" is also a file column, and several file columns give
                        // several files in column order.
                        if (strTitre.Contains("Fichier"))
                        {
                            // A file column with an empty cell on this row adds nothing and is not
                            // an error.
                            if ((str3 != "") && (cell.Rows[LigneEnCours, Type.Missing].Text != ""))
                            {
                                try
                                {
                                    str2 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    if (str2.Contains("\\"))           //Gestion du chemin complet des fichiers
                                    {
                                        string str4 = Path.GetFileName(str2);
                                        // The copy happens only when no file of that name is
                                        // already in the send folder. If one exists, it is kept
                                        // and used in place of the source.
                                        if (!System.IO.File.Exists(str3 + @"\" + str4))
                                        {
                                            System.IO.File.Copy(str2, str3 + @"\" + str4, true);
                                            try
                                            {
                                                //On efface le fichier d'origine pour éviter fichier doublant etc
                                                string strRefus = _ParamDllActif.GetParametre(ParamName.DossierEnvoyer, "", false) + "\\Erreurs";
                                                // The source is deleted only when its folder string
                                                // exactly equals the sent folder plus "\Erreurs".
                                                // For example, with that parameter set to
                                                // "C:\Envoi", "C:\Envoi\Erreurs\a.pdf" is removed
                                                // after the copy, while a file in any other folder
                                                // stays.
                                                if (Path.GetDirectoryName(str2) == strRefus)
                                                {
                                                    System.IO.File.Delete(str2);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                //On considère que ce n'est pas important, fichier présent ailleurs...
                                            }
                                        }
                                        // From here on, the document is referred to by its bare
                                        // name, which is also the FileName stored in fsList.
                                        str2 = str4;
                                    }
                                    else                               //Gestion direct si pas .pdf
                                    {
                                        // A bare name without ".pdf" gets it appended. For
                                        // example, "lettre1" becomes "lettre1.pdf", while
                                        // "lettre1.pdf" is kept as is.
                                        if (!str2.Contains(".pdf"))
                                        {
                                            str2 = str2 + ".pdf";
                                        }
                                    }

                                    str = str3 + @"\" + str2;
                                    // A document missing from the send folder is silently left
                                    // out. fsList just has one entry fewer, and no exception is
                                    // raised.
                                    if (System.IO.File.Exists(str))
                                    {
                                        // Because num starts at 0, the files found in this call
                                        // replace fsList from index 0, and the array ends with
                                        // exactly their count. Array.Resize creates the array when
                                        // fsList is null. If no file is found, fsList is not
                                        // touched.
                                        Array.Resize<EsycomFile>(ref fsList, (num + 1));
                                        EsycomFile fsCtrl = new EsycomFile();
                                        byte[] fileData = Utils.FileToByteArray(str);
                                        fsCtrl.FileData = fileData;
                                        fsCtrl.FileName = str2;
                                        fsList.SetValue(fsCtrl, num);
                                        num++;
                                        fsCtrl = null;
                                    }
                                }
                                catch (Exception)
                                {
                                    // Leaving at this point means recipient fields in columns to
                                    // the right of this one are never read. Fields already filled
                                    // from columns to the left stay set.
                                    Array.Resize<EsycomFile>(ref fsList, 0);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Headers are matched in lower case, so "Ville" and "VILLE" both work,
                            // but accents must match one of the listed spellings. When several
                            // columns map to the same field, the rightmost one wins. For example,
                            // "Adresse" in C and "Nom du destinataire" in E leave DestAdrsLine1
                            // with the value from E.
                            switch (strTitre.ToLower())
                            {
                                case "":
                                    break;
                                case "nom":
                                    LettreARCtrl.DestNom = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "prénom":
                                    LettreARCtrl.DestPrenom = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "prenom":
                                    LettreARCtrl.DestPrenom = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "société":
                                    LettreARCtrl.DestCompany = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "societe":
                                    LettreARCtrl.DestCompany = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "service":
                                    LettreARCtrl.DestService = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "email":
                                    LettreARCtrl.DestEmail = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "tel":
                                    LettreARCtrl.DestPhoneNumber = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "mobile":
                                    LettreARCtrl.DestGSMNumber = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "appartement":
                                    LettreARCtrl.DestAdrsLine1 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "adresse ligne 1":
                                    LettreARCtrl.DestAdrsLine1 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "nom du destinataire":
                                    LettreARCtrl.DestAdrsLine1 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "adresse ligne 2":
                                    LettreARCtrl.DestAdrsLine2 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "adresse ligne 3":
                                    LettreARCtrl.DestAdrsLine3 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "adresse ligne 4":
                                    LettreARCtrl.DestAdrsLine4 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;

                                case "adresse ligne 5":
                                    LettreARCtrl.DestAdrsLine5 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;

                                case "adresse":
                                    LettreARCtrl.DestAdrsLine1 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "batiment":
                                    LettreARCtrl.DestAdrsLine2 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "bâtiment":
                                    LettreARCtrl.DestAdrsLine2 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "rue":
                                    LettreARCtrl.DestAdrsLine3 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "lieudit":
                                    LettreARCtrl.DestAdrsLine4 = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "cp":
                                    LettreARCtrl.DestCP = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "ville":
                                    LettreARCtrl.DestCity = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "pays":
                                    LettreARCtrl.DestPays = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "sujet":
                                    LettreARCtrl.Sujet = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "texte":
                                    String strTexte = System.Net.WebUtility.HtmlEncode(cell.Rows[LigneEnCours, Type.Missing].Text);
                                    // The cell text is HTML-encoded before wrapping, so "<"
                                    // becomes "&lt;" and cannot inject markup. Line breaks are not
                                    // turned into tags, so the whole text ends up in a single
                                    // paragraph.
                                    LettreARCtrl.HTMLContent = @"<html xmlns:v=""urn:schemas-microsoft-com:vml"" xmlns:o=""urn:schemas-microsoft-com:office:office"" xmlns:w=""urn:schemas-microsoft-com:office:word"" xmlns:m=""http://schemas.microsoft.com/office/2004/12/omml"" xmlns=""http://www.w3.org/TR/REC-html40""><head></head><body><div><p><span>" + strTexte + "</span></p></div></body></html>";
                                    break;
                                case "accord":
                                    // Any displayed text counts as agreement, including a value
                                    // such as "non". Only an empty cell gives false.
                                    LettreARCtrl.PriorAgeement = cell.Rows[LigneEnCours, Type.Missing].Text != "";
                                    break;
                                case "réf interne":
                                    // "réf interne", "codeinterne" and "matricule" all feed
                                    // ExternalID, so the last such column in the row decides its
                                    // value.
                                    LettreARCtrl.ExternalID = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "codeinterne":
                                    LettreARCtrl.ExternalID = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "matricule":
                                    LettreARCtrl.ExternalID = cell.Rows[LigneEnCours, Type.Missing].Text;
                                    break;
                                case "resultat":
                                    // IsChorus is cleared as soon as a "resultat" column exists,
                                    // whatever the cell on this row contains.
                                    LettreARCtrl.IsChorus = false;
                                    break;
                                // Headers that match no case are ignored and leave LettreARCtrl
                                // unchanged.
                                default:
                                    break;
                            }
                        }
                    }
                    else if (Echec) break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
