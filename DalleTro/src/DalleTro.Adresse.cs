/*
 * Reads a recipient's postal address, e-mail and mobile number from a region of a PDF page into a
 * DestinataireCourrier, maps country lines to ISO codes, attaches resource-based tooltips to
 * picture boxes, and extracts a customer code from a PDF file name using a "Nom(...)" rule.
 * Address parsing takes the region's text from DecoupePdfReader, checks each line with CodePays,
 * and splits a postal-code/city line with RetourneCPVille. E-mail, mobile and, in one mode, the
 * first address line come from ChercheCodeRegroupementDansPdf. The tooltip overloads walk the
 * control tree, each one descending into a different set of container types.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using ZALLELOR.WebServicesWrapper.ToolsService;
using DalleTro.Resources;

namespace DalleTro
{
    public partial class DalleTro : IDisposable
    {
        public string LocalOriginePDFPath = "";

        /// <summary>
        /// Returns true when every character is a letter or a hyphen, so "Jean-Luc" gives true and
        /// "Jean2" gives false; an empty string has no characters and gives true.
        /// </summary>
        public bool isLetter(string sReceive)
        {
            bool isLetter = true;

            char[] sTable = sReceive.ToCharArray();


            foreach (var item in sTable)
            {
                if (!Char.IsLetter(item) && item != '-')
                {
                    isLetter = false;
                    break;
                }
            }

            return isLetter;
        }

        /// <summary>
        /// Code ISO du pays nommé sur une ligne d'adresse ("" si la ligne n'est pas un pays).
        /// </summary>
        public string CodePays(string NomPays)
        {
            // A new SpecSolnetorDalleTro is created and disposed on each call, so nothing is
            // cached between lines checked by the address parser.
            using (var Spec = new SpecSolnetorDalleTro())
            {
                return Spec.CodePays(NomPays);
            }
        }

        /// <summary>
        /// Fills courrier from one page: the address is either looked up with NomPrenom or parsed
        /// line by line from the given rectangle; then e-mail and mobile are searched; finally an
        /// optional address book of "code;email;type" entries can swap the e-mail and set IsChorus.
        /// </summary>
        public void ChercheAdresseDansPdf(ref PdfReader doc, float Left, float Top, float Witdh, float Height, int pageNumber, ref DestinataireCourrier courrier, string Email, string Mobile, string Methode, string NomPrenom = "", string[] CarnetAdresse = null)
        {
            string codepays = "";
            string CP = "";
            bool adresseTrouve = false;

            // When a name is given, only DestAdrsLine1 is set from the lookup and no rectangle
            // text is parsed, so CP, city and country stay as they were on courrier.
            if (!string.IsNullOrEmpty(NomPrenom))
            {
                courrier.DestAdrsLine1 = ChercheCodeRegroupementDansPdf(ref doc, NomPrenom, -1, pageNumber, Methode);
            }
            else
            {
                string ChaineAdresse = DecoupePdfReader(ref doc, (float)Left, (float)Top, (float)Witdh, (float)Height, pageNumber, Methode, "ADRESSE");

                char[] delimiterChars = { '\r', '\n' };
                // Splitting on both '\r' and '\n' turns each "\r\n" into an extra empty entry; the
                // non-blank test below skips those.
                string[] Ligne = ChaineAdresse.Split(delimiterChars);
                codepays = "";

                foreach (string L in Ligne)
                {

                    if (IsNull(L.Trim(), "") != "")
                    {
                        codepays = CodePays(L);
                        // Once a postal-code/city line has been read, the next non-blank line ends
                        // the parse: it gives the country if CodePays recognises it, otherwise
                        // "FR".
                        if (adresseTrouve)
                        {
                            courrier.DestPays = codepays == "" ? "FR" : codepays;
                            break;
                        }
                        Regex rx = new Regex(@"\s");
                        string[] Mot = rx.Split(L.Trim().ToLower());
                        // The first whitespace-separated word, lowercased, is the postal-code
                        // candidate; the city is later taken from the untrimmed original line with
                        // that word removed.
                        CP = Mot[0];

                        // For example, for "75001 Paris", if "75001" matches ZIP_REGEX and "paris"
                        // is not numeric, DestCP becomes "75001", DestCity "Paris" and DestPays
                        // "FR". A matching first word with no second word, or with a numeric
                        // second word, drops the line entirely.
                        if (Regex.IsMatch(CP, ZIP_REGEX))
                        {
                            if (Mot.Length > 1)
                            {
                                if (!IsNumeric(Mot[1]))
                                {
                                    courrier.DestCP = CP;
                                    courrier.DestCity = L.Replace(CP, "").Trim();
                                    adresseTrouve = true;
                                    courrier.DestPays = "FR";
                                }
                            }
                        }
                        else
                        {
                            // Non-postal lines go into the first empty slot from DestAdrsLine1 to
                            // DestAdrsLine5, so values already on courrier are kept and new lines
                            // follow them.
                            if (IsNull(courrier.DestAdrsLine1, "") == "")
                            {
                                courrier.DestAdrsLine1 = L.Trim();
                            }
                            else if (IsNull(courrier.DestAdrsLine2, "") == "")
                            {
                                courrier.DestAdrsLine2 = L.Trim();
                            }
                            else if (IsNull(courrier.DestAdrsLine3, "") == "")
                            {
                                // From slot 3 onwards a recognised country ends the address: the
                                // previous slot is treated as the "CP city" line. Slots 1 and 2
                                // take any line, even a country name.
                                if (codepays == "")
                                    courrier.DestAdrsLine3 = L.Trim();
                                else
                                {
                                    courrier.DestPays = codepays;
                                    // Example: "John Smith", "10 Main St", "London SW1",
                                    // "ROYAUME-UNI". If only the last line is recognised, "London
                                    // SW1" fills slot 3 and the last line fills slot 4's branch.
                                    // In that case the country is set and slot 3 is split by
                                    // RetourneCPVille into CP and city, then emptied.
                                    string[] CPVILLE = RetourneCPVille(courrier.DestAdrsLine2);
                                    courrier.DestCP = CPVILLE[0].Trim();
                                    courrier.DestCity = CPVILLE[1].Trim();
                                    courrier.DestAdrsLine2 = "";
                                    break;
                                }
                            }
                            else if (IsNull(courrier.DestAdrsLine4, "") == "")
                            {
                                if (codepays == "")
                                    courrier.DestAdrsLine4 = L.Trim();
                                else
                                {
                                    courrier.DestPays = codepays;
                                    string[] CPVILLE = RetourneCPVille(courrier.DestAdrsLine3);
                                    courrier.DestCP = CPVILLE[0].Trim();
                                    courrier.DestCity = CPVILLE[1].Trim();
                                    courrier.DestAdrsLine3 = "";
                                    break;
                                }
                            }
                            else if (IsNull(courrier.DestAdrsLine5, "") == "")
                            {
                                if (codepays == "")
                                    courrier.DestAdrsLine5 = L.Trim();
                                else
                                {
                                    courrier.DestPays = codepays;
                                    string[] CPVILLE = RetourneCPVille(courrier.DestAdrsLine4);
                                    courrier.DestCP = CPVILLE[0].Trim();
                                    courrier.DestCity = CPVILLE[1].Trim();
                                    courrier.DestAdrsLine4 = "";
                                    break;
                                }
                            }
                            else
                            {
                                // A sixth non-postal line always stops the loop; it is used only
                                // if it is a recognised country, in which case slot 5 becomes CP
                                // and city.
                                if (codepays != "")
                                {
                                    courrier.DestPays = codepays;
                                    string[] CPVILLE = RetourneCPVille(courrier.DestAdrsLine5);
                                    courrier.DestCP = CPVILLE[0].Trim();
                                    courrier.DestCity = CPVILLE[1].Trim();
                                    courrier.DestAdrsLine5 = "";
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // Without a first address line, any CP or city found is discarded as null, which also
            // makes the address-book step below skip.
            if (IsNull(courrier.DestAdrsLine1, "") == "")
            {
                courrier.DestCity = null;
                courrier.DestCP = null;
            }
            string Code = ChercheCodeRegroupementDansPdf(ref doc, Email, 0, pageNumber, Methode);

            // By default the raw value found for the e-mail tag is kept as the destination e-mail.
            string destEmail = Code;

            // The address book is consulted only when a city was found; IsChorus is reset to false
            // here and otherwise left untouched.
            if (!string.IsNullOrEmpty(courrier.DestCity))
            {
                courrier.IsChorus = false;
                if (CarnetAdresse != null)
                {
                    if (CarnetAdresse.Length > 0)
                    {
                        foreach (string L in CarnetAdresse)
                        {
                            // Each entry is "code;email;type". A matched entry must have at least
                            // three fields, and its type gives IsChorus when it contains "chorus"
                            // in any case.
                            string[] CodeCarnet = L.Split(';');
                            if (CodeCarnet[0] == Code)
                            {
                                destEmail = CodeCarnet[1];
                                courrier.IsChorus = CodeCarnet[2].ToLower().Contains("chorus");
                                break;
                            }
                            else
                            {
                                // Every non-matching entry rewrites destEmail, so after a loop
                                // with no match it is the found code if it matches EMAIL_REGEX and
                                // "" otherwise.
                                if (Regex.IsMatch(Code, EMAIL_REGEX, RegexOptions.IgnoreCase))
                                {
                                    destEmail = Code;
                                }
                                else
                                {
                                    destEmail = "";
                                }
                            }
                        }
                    }
                }
            }

            courrier.DestEmail = destEmail;
            // The mobile number is searched with the Mobile tag and 20 as the numeric argument,
            // where the e-mail search used 0.
            courrier.DestGSMNumber = ChercheCodeRegroupementDansPdf(ref doc, Mobile, 20, pageNumber, Methode);
        }

        private bool disposed = false;
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle set to true, so it holds no real operating-system
        /// handle.
        /// </summary>
        private SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, true);

        /// <summary>
        /// Members start at 1, so the default value 0 of these enums matches no named option.
        /// </summary>
        public enum InsertPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2,
            DernierePage = 3,
        }

        public enum InsertFondPageOptions
        {
            PremierePage = 1,
            ToutesPages = 2,
        }

        /// <summary>
        /// Gives every PictureBox a tooltip whose text is the InfoBulle resource named like the
        /// control. It then recurses into Panel and RadPanel children. Exact GetType comparison
        /// excludes subclasses of these types.
        /// </summary>
        public void Info(System.Windows.Forms.Form sender)
        {
            //Parcours tous les controles du form
            foreach (System.Windows.Forms.Control control in sender.Controls)
            {
                //Vérifie que le control est une image
                if (control.GetType() == typeof(System.Windows.Forms.PictureBox))
                {
                    // A new ToolTip is created per picture box on each call, so calling this twice
                    // on the same form attaches two tooltips. AutoPopDelay keeps the text visible
                    // for 30 seconds.
                    System.Windows.Forms.ToolTip TT_moins = new System.Windows.Forms.ToolTip();
                    TT_moins.BackColor = System.Drawing.Color.White;
                    TT_moins.InitialDelay = 0;
                    TT_moins.AutoPopDelay = 30000;
                    //Obtient la valeur du texte correspondant au contrôle.
                    TT_moins.SetToolTip(control, InfoBulle.ResourceManager.GetString(control.Name));
                    TT_moins.Active = true;
                }
                if (control.GetType() == typeof(System.Windows.Forms.Panel))
                {
                    Info((System.Windows.Forms.Panel)control);
                }
                if (control.GetType() == typeof(Telerik.WinControls.UI.RadPanel))
                {
                    Info((Telerik.WinControls.UI.RadPanel)control);
                }
            }
        }
        /// <summary>
        /// Same as Info(Form) except that RadPanel children are not visited; nested Panels go
        /// through Info(Panel).
        /// </summary>
        public void InfoInstall(System.Windows.Forms.Form sender)
        {
            //Parcours tous les controles du form
            foreach (System.Windows.Forms.Control control in sender.Controls)
            {
                //Vérifie que le control est une image
                if (control.GetType() == typeof(System.Windows.Forms.PictureBox))
                {
                    System.Windows.Forms.ToolTip TT_moins = new System.Windows.Forms.ToolTip();
                    TT_moins.BackColor = System.Drawing.Color.White;
                    TT_moins.InitialDelay = 0;
                    TT_moins.AutoPopDelay = 30000;
                    //Obtient la valeur du texte correspondant au contrôle.
                    TT_moins.SetToolTip(control, InfoBulle.ResourceManager.GetString(control.Name));
                    TT_moins.Active = true;
                }
                if (control.GetType() == typeof(System.Windows.Forms.Panel))
                {
                    Info((System.Windows.Forms.Panel)control);
                }
            }
        }

        /// <summary>
        /// Recurses only into nested Panels, so a RadPanel inside a Panel is not visited.
        /// </summary>
        public void Info(System.Windows.Forms.Panel sender)
        {
            //Parcours tous les controles du panel
            foreach (System.Windows.Forms.Control control in sender.Controls)
            {
                //Vérifie que le control est une image
                if (control.GetType() == typeof(System.Windows.Forms.PictureBox))
                {
                    System.Windows.Forms.ToolTip TT_moins = new System.Windows.Forms.ToolTip();
                    TT_moins.BackColor = System.Drawing.Color.White;
                    TT_moins.InitialDelay = 0;
                    TT_moins.AutoPopDelay = 30000;
                    //Obtient la valeur du texte correspondant au contrôle.
                    TT_moins.SetToolTip(control, InfoBulle.ResourceManager.GetString(control.Name));
                    TT_moins.Active = true;
                }
                if (control.GetType() == typeof(System.Windows.Forms.Panel))
                {
                    Info((System.Windows.Forms.Panel)control);
                }
            }
        }

        /// <summary>
        /// Recurses only into nested RadPanels, so a Panel inside a RadPanel is not visited.
        /// </summary>
        public void Info(Telerik.WinControls.UI.RadPanel sender)
        {
            //Parcours tous les controles du panel
            foreach (System.Windows.Forms.Control control in sender.Controls)
            {
                //Vérifie que le control est une image
                if (control.GetType() == typeof(System.Windows.Forms.PictureBox))
                {
                    System.Windows.Forms.ToolTip TT_moins = new System.Windows.Forms.ToolTip();
                    TT_moins.BackColor = System.Drawing.Color.White;
                    TT_moins.InitialDelay = 0;
                    TT_moins.AutoPopDelay = 30000;
                    //Obtient la valeur du texte correspondant au contrôle.
                    TT_moins.SetToolTip(control, InfoBulle.ResourceManager.GetString(control.Name));
                    TT_moins.Active = true;
                }
                if (control.GetType() == typeof(Telerik.WinControls.UI.RadPanel))
                {
                    Info((Telerik.WinControls.UI.RadPanel)control);
                }
            }
        }

        /// <summary>
        /// Visits the page's own picture boxes and those directly inside its RadPanels, one level
        /// deep only; deeper containers are not searched.
        /// </summary>
        public void Info(Telerik.WinControls.UI.RadPageViewPage sender)
        {
            //Parcours tous les controles de la page
            foreach (System.Windows.Forms.Control control in sender.Controls)
            {
                //Vérifie que le control est une image
                if (control.GetType() == typeof(System.Windows.Forms.PictureBox))
                {
                    System.Windows.Forms.ToolTip TT_moins = new System.Windows.Forms.ToolTip();
                    TT_moins.BackColor = System.Drawing.Color.White;
                    TT_moins.InitialDelay = 0;
                    TT_moins.AutoPopDelay = 30000;
                    //Obtient la valeur du texte correspondant au contrôle.
                    TT_moins.SetToolTip(control, InfoBulle.ResourceManager.GetString(control.Name));
                    TT_moins.Active = true;
                }
                if (control.GetType() == typeof(Telerik.WinControls.UI.RadPanel))
                {
                    foreach (System.Windows.Forms.Control ctl in control.Controls)
                    {
                        //Vérifie que le control est une image
                        if (ctl.GetType() == typeof(System.Windows.Forms.PictureBox))
                        {
                            System.Windows.Forms.ToolTip TT_moins = new System.Windows.Forms.ToolTip();
                            TT_moins.BackColor = System.Drawing.Color.White;
                            TT_moins.InitialDelay = 0;
                            TT_moins.AutoPopDelay = 30000;
                            //Obtient la valeur du texte correspondant au contrôle.
                            TT_moins.SetToolTip(ctl, InfoBulle.ResourceManager.GetString(ctl.Name));
                            TT_moins.Active = true;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Récupérer le code client dans le nom du fichier PDF via la règle de gestion
        /// </summary>
        public static string GetRechercheNomFichier(string pRechercheNomFichier, string pFileName)
        {
            // The rule is "Nom(debut;nombre;debutsep;finsep)" with -1 or an empty field meaning
            // unused. Any parse or Substring error, such as fewer than four fields or a file name
            // too short, returns "".
            string CodeClient = "";

            try
            {

                //exemple de valeur pRechercheNomFichier = "Nom(8;7;_;)"; le code client est les 7 characteres à partir de la position 8 dans pFileName
                string straux = pRechercheNomFichier.Replace("Nom(", "").Replace(")", "");
                string[] CRR = straux.Split(';');
                int debut = int.Parse(CRR[0]);
                int nombre = int.Parse(CRR[1]);
                string debutsep = CRR[2];
                string finsep = CRR[3];

                // Example "Nom(8;7;_;)" on "FACTURE_C000123_X.pdf": Substring(8,7) gives
                // "C000123". The later branches are reached only when debut or nombre is -1.
                if (debut != -1 && nombre != -1)
                {
                    //sachant que debut defini la position de départ du code client et nombre la taille. comme dans le Substring
                    CodeClient = pFileName.Substring(debut, nombre);
                }
                else if (!string.IsNullOrEmpty(debutsep) && !string.IsNullOrEmpty(finsep))
                {

                    // Example "Nom(-1;-1;_;.)" on "FAC_C12.pdf": debutsep is at 3 and "." is found
                    // from 4 at 7, so the length is 7-1-3=3 and the result is "C12". A debutsep in
                    // last position is excluded.
                    if (pFileName.IndexOf(debutsep) != -1 && pFileName.IndexOf(debutsep) != pFileName.Length - 1 )
                    {
                        // If finsep does not occur after debutsep, IndexOf gives -1, the length is
                        // negative and Substring throws, so the result falls back to "".
                        CodeClient = pFileName.Substring(pFileName.IndexOf(debutsep) + 1, pFileName.IndexOf(finsep, pFileName.IndexOf(debutsep) + 1) - 1 - pFileName.IndexOf(debutsep));
                    }
                }
                else if (string.IsNullOrEmpty(debutsep) && !string.IsNullOrEmpty(finsep) && debut > -1)
                {
                    // Example "Nom(4;-1;;.)" on "FAC_C12.pdf": "." is searched from index 4 and
                    // found at 7, so Substring(4,3) gives "C12". The check is against the first
                    // finsep in the whole name.
                    if (pFileName.IndexOf(finsep) != 0)
                    {
                        CodeClient = pFileName.Substring(debut, pFileName.IndexOf(finsep,debut) - debut);
                    }
                }
                else if (!string.IsNullOrEmpty(debutsep) && string.IsNullOrEmpty(finsep) && nombre > -1)
                {
                    if (pFileName.IndexOf(debutsep) != -1)
                    {
                        // Takes nombre characters right after the first debutsep, assuming a
                        // one-character separator. If debutsep is absent, no code is read.
                        CodeClient = pFileName.Substring(pFileName.IndexOf(debutsep) + 1, nombre);
                    }
                }

            }
            catch (Exception)
            {
                CodeClient = "";
            }

            return CodeClient;
        }

    }
}
