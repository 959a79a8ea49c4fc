/*
 * Builds a preview PDF for the row of the active cell and shows it in a frmBAT dialog, as the
 * click handler of a ribbon button that is also shared with other buttons. Header texts in the
 * sheet's title row decide which columns are read. A file column supplies the PDF, which is copied
 * into a hidden BAT folder under ThisAddIn._ParamPath; when it supplies none, the add-in's global
 * files are merged there instead. The same handler then fills the shared pdfs field from
 * _RibbonParameters, has dll build the final PDF, stamps a signature image where the PDF asks for
 * one, and shows the dialog while Excel is hidden. InitialiseRibbonParameters runs first.
 * RefreshActiveTabRibbonParameters runs only when the handler reaches its end, so the early
 * returns skip it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;

using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;

using System.Data.SqlTypes;
using System.Security.Policy;

using System.Data.OleDb;
using Microsoft.VisualBasic;
using ZALLELOR.ClassLibrary;

using static BrideVio.ThisAddIn;



namespace BrideVio
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]

    public partial class BelveVikRubban : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Handles the click for btnBAT and for any other button wired to it. The sender's name
        /// changes only the recipient address step. Guard, enable and disable steps always use
        /// btnBAT, whichever button raised the click.
        /// </summary>
        private void btnBAT_Click(object sender, RibbonControlEventArgs e)
        {
            InitialiseRibbonParameters(sender);

            Excel._Worksheet sheet = Globals.ThisAddIn.Application.ActiveSheet;
            // This runs before the try block. A title-row parameter that is not an integer throws
            // out of the handler before btnBAT is disabled.
            int ligneTitre = int.Parse(_ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.ZenrevioLigneTitre));
            bool OkPlus = false;
            RibbonButton btnAction = (RibbonButton)sender;
            String sBatPdf = "";
            String sTitreColonne = "";
            String sFilePdf = "";
            InfoEnvoi oInfoEnvoi = new InfoEnvoi();



            // Sends an Escape keystroke to the active window before any sheet value is read.
            SendKeys.Send("{ESC}");
            // The disabled button works as a re-entry guard. A second click that arrives while a
            // preview is being built returns here and does nothing.
            if (btnBAT.Enabled == false)
            {
                return;
            }
            btnBAT.Enabled = false;
            // Pumps pending messages so the disabled state and the wait window can paint before
            // the long work starts.
            Application.DoEvents();
            var wait = Globals.ThisAddIn.StartWait("Affichage en cours...");

            try
            {

                // Every data cell below is read from this row, in whichever column the header
                // matches.
                int rowC = Globals.ThisAddIn.Application.ActiveCell.Row;



                oInfoEnvoi.Destinataire = new ZALLELOR.WebServicesWrapper.ToolsService.DestinataireCourrier();


                // Scans the columns from left to right. Blank headers before the first title are
                // skipped. The first blank header after any title ends the scan, and if the title
                // row is empty the loop walks every column of the sheet.
                foreach (Excel.Range tRow in sheet.Columns)
                {
                    if (tRow.Rows[ligneTitre].Text != "")
                    {
                        OkPlus = true;
                        sTitreColonne = tRow.Rows[ligneTitre].Text;
                        // The match is case-sensitive and works on a substring. A header such as
                        // "Fichier joint" counts as a file column, and such a column never reaches
                        // the field switch below.
                        if (sTitreColonne.Contains("Fichier"))
                        {
                            String zChaine = "";
                            zChaine = tRow.Rows[rowC].Text;
                            // A value containing a backslash is kept as a full path. A bare name
                            // is resolved against the DossierAEnvoyer folder, so "a.pdf" becomes
                            // that folder followed by \a.pdf.
                            if (zChaine.Contains("\\"))
                            {
                                String sFichier = Path.GetFileName(zChaine);
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(zChaine))
                                {
                                    zChaine = _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.DossierAEnvoyer) + "\\" + zChaine;
                                }
                            }

                            // An empty cell leaves any earlier file result untouched. Among
                            // several file columns, the last non-empty one decides the outcome.
                            if (String.IsNullOrEmpty(zChaine))
                            {
                                continue;
                            }
                            if (System.IO.File.Exists(zChaine))
                            {
                                sBatPdf = Path.Combine(ThisAddIn._ParamPath, "BAT", "bat.pdf");
                                sFilePdf = "Bat.pdf";


                                // The BAT folder is hidden only when this code creates it. A
                                // folder that already exists keeps its attributes.
                                if (!Directory.Exists(Path.GetDirectoryName(sBatPdf)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(sBatPdf)).Attributes = FileAttributes.Hidden;
                                }
                                // Deleting or overwriting the copy fails while another program
                                // still has the previous preview open. That case ends the handler
                                // with a message asking the user to close the preview and retry.
                                try
                                {
                                    if (File.Exists(sBatPdf))
                                    {
                                        File.Delete(sBatPdf);
                                    }
                                    File.Copy(zChaine, sBatPdf, true);
                                    continue;
                                }
                                catch (Exception)
                                {
                                    sBatPdf = "";
                                    sFilePdf = "";
                                    Globals.ThisAddIn.StopWait(wait);
                                    MessageBox.Show("Impossible de prévisualiser votre document. Fermez la prévisualisation en cours et réessayez. ", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    btnBAT.Enabled = true;
                                    return;
                                }
                            }
                            // A named file that does not exist clears both names. If no later file
                            // column succeeds, the handler falls back to the global merge, or to
                            // the "select a row" message.
                            sBatPdf = "";
                            sFilePdf = "";
                            continue;

                        }


                        // Matching ignores case because the header is lowercased, but it is
                        // otherwise exact. "Nom " with a trailing space or "Prenom" without the
                        // accent fills nothing. Headers that match no case are ignored.
                        switch (sTitreColonne.ToLower())
                        {
                            // A header made of a single space is non-empty, so it counts as a
                            // title, but it maps to no field.
                            case " ":
                                break;
                            case "nom":
                                oInfoEnvoi.Destinataire.DestNom = tRow.Rows[rowC].Text;
                                break;
                            case "prénom":
                                oInfoEnvoi.Destinataire.DestPrenom = tRow.Rows[rowC].Text;
                                break;
                            case "adresse ligne 1":
                                oInfoEnvoi.Destinataire.DestAdrsLine1 = tRow.Rows[rowC].Text;
                                break;
                            case "adresse ligne 2":
                                oInfoEnvoi.Destinataire.DestAdrsLine2 = tRow.Rows[rowC].Text;
                                break;
                            case "adresse ligne 3":
                                oInfoEnvoi.Destinataire.DestAdrsLine3 = tRow.Rows[rowC].Text;
                                break;
                            case "adresse ligne 4":
                                oInfoEnvoi.Destinataire.DestAdrsLine4 = tRow.Rows[rowC].Text;
                                break;
                            case "adresse ligne 5":
                                oInfoEnvoi.Destinataire.DestAdrsLine5 = tRow.Rows[rowC].Text;
                                break;
                            case "cp":
                                oInfoEnvoi.Destinataire.DestCP = tRow.Rows[rowC].Text;
                                break;
                            case "ville":
                                oInfoEnvoi.Destinataire.DestCity = tRow.Rows[rowC].Text;
                                break;
                            case "pays":
                                oInfoEnvoi.Destinataire.DestPays = tRow.Rows[rowC].Text;
                                break;
                            case "réf du courrier":
                                oInfoEnvoi.RefInterne = tRow.Rows[rowC].Text;
                                break;

                        }
                        // Every non-empty header ends its iteration here. Only a blank header can
                        // reach the OkPlus check that stops the scan.
                        continue;
                    }
                    if (OkPlus)
                    {
                        break;
                    }

                }


                // Falls back to merging the global files only when no file column produced a copy.
                // Windows paths ignore case, so bat.pdf and Bat.pdf are the same file. A Bat.pdf
                // left in the folder is deleted before the merge.
                if (String.IsNullOrEmpty(sFilePdf))
                {
                    // With no global files, sFilePdf stays empty and the user gets the "select a
                    // row" message instead of a preview.
                    if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                    {
                        sBatPdf = Path.Combine(ThisAddIn._ParamPath, "BAT", "Bat.pdf");
                        if (!Directory.Exists(Path.GetDirectoryName(sBatPdf)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(sBatPdf)).Attributes = FileAttributes.Hidden;
                        }

                        if (File.Exists(sBatPdf))
                        {
                            File.Delete(sBatPdf);
                        }
                        // The merged result is written to the same BAT path that the file copy
                        // uses, so the later steps handle both sources the same way.
                        dll.CreateMergedPDF(sBatPdf, Globals.ThisAddIn.GlobalFiles, "Bat.pdf");
                        sFilePdf = "Bat.pdf";
                    }
                }




            }
            catch (Exception eErreur1)
            {
                Globals.ThisAddIn.StopWait(wait);
                MessageBox.Show("Erreur lors de la préparation du fichier Excel : " + eErreur1, "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                btnBAT.Enabled = true;
                return;
            }


            if (!String.IsNullOrEmpty(sFilePdf))
            {

                // Compares the last three characters of the name, lowercased, with "pdf". For
                // example, "Bat.pdf" has length 7, so Substring(4, 3) gives "pdf".
                if (sFilePdf.TrimEnd().Substring(sFilePdf.Length - 3, 3).ToLower() != "pdf")
                {
                    Globals.ThisAddIn.StopWait(wait);
                    MessageBox.Show("Désolé ! Actuellement seuls les fichiers Acrobat (pdf) sont accessibles pour cette fonctionnalité.", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                }
                else
                {
                    try
                    {

                        oInfoEnvoi.FullPathPdf = sBatPdf;



                        // The builder takes an array of recipients, so the single row is wrapped
                        // in a one-element array.
                        InfoEnvoi[] listeInfos = new InfoEnvoi[1];
                        listeInfos.SetValue(oInfoEnvoi, 0);

                        // pdfs is a field rather than a local, so the settings object built here
                        // is shared state of the ribbon instance and is replaced on each click.
                        pdfs = new ParametresPdfAEnvoyer();
                        pdfs.InfoPdfs = listeInfos;


                        // Aucun, compared case-insensitively, means no background page. It is also
                        // the fallback passed to Utils.IsNull.
                        if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                        {
                            pdfs.FondDePage = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                        }
                        pdfs.InsertFondPageInFirstPage = _RibbonParameters.BackgroundPageOnlyInFirstPage;
                        pdfs.RectoVerso = _RibbonParameters.RectoVerso;

                        // An insert page without file data is passed as null, never as an empty
                        // object.
                        if (_RibbonParameters.PageToInsert.FileData != null)
                        {
                            pdfs.PageToInsert = _RibbonParameters.PageToInsert;

                        }
                        else
                        {
                            pdfs.PageToInsert = null;
                        }
                        pdfs.InsertOu = _RibbonParameters.PageToInsertWhere;
                        pdfs.Annexes = Globals.ThisAddIn.GlobalFiles;
                        pdfs.AnnexeDevant = _RibbonParameters.AnnexInFront;
                        // Only one recipient is sent, so the file index is fixed at 1.
                        pdfs.IndexFichier = 1;
                        pdfs.CodeRegroupement = _RibbonParameters.RegroupementCode;

                        dll.ContruitPdfAEnvoyer(pdfs);
                        // The wait window closes once the PDF is built. Signature stamping and the
                        // dialog run without it.
                        Globals.ThisAddIn.StopWait(wait);


                        // on recherche les signatures dans le fichier PDF

                        RechercheSignatures();

                        // ListeSignatures is read right after RechercheSignatures has run.
                        ZALLELOR.WebServicesWrapper.ToolsService.Signature[] Signatures = ListeSignatures;
                        String sSignature = _ParamDllActif.GetParametre(ZALLELOR.MOFDll.ParamName.ImageSignature);
                        // No stamping happens when the ImageSignature parameter is empty or names
                        // a file that does not exist.
                        if ((!string.IsNullOrEmpty(sSignature)))
                        {
                            if (System.IO.File.Exists(sSignature))
                            {
                                System.Drawing.Image signature = System.Drawing.Image.FromFile(sSignature);
                                foreach (ZALLELOR.WebServicesWrapper.ToolsService.Signature signa in Signatures)
                                {
                                    int pageSignee = 0;

                                    // A page that is not numeric becomes 0 and is skipped, as is
                                    // any page below 1.
                                    if (!int.TryParse(signa.Page, out pageSignee))
                                        pageSignee = 0;

                                    // Only organisation and stamp (tampon) signatures get the
                                    // image. Other signature types are left for other code.
                                    if (signa.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.organizationSignature || signa.TypeSignature == ZALLELOR.WebServicesWrapper.ToolsService.TypesSignature.tampon)
                                    {
                                        if (pageSignee > 0)
                                        {
                                            // float.Parse uses the current culture, so these
                                            // strings must use its decimal separator or the parse
                                            // throws into the outer catch. The box keeps llx and
                                            // urx as given. Its top sits 10 mm below Position,
                                            // about 28.35 points: with Position 300, ury is
                                            // 271.65.
                                            float llx = float.Parse(signa.llx);
                                            float lly = float.Parse(signa.lly) - float.Parse(signa.Position) + iTextSharp.text.Utilities.MillimetersToPoints(10);
                                            float urx = float.Parse(signa.urx);
                                            float ury = float.Parse(signa.Position) - iTextSharp.text.Utilities.MillimetersToPoints(10);

                                            // The file's current bytes are read again before each
                                            // stamping call.
                                            byte[] docSig = dll.FileToByteArray(sBatPdf);

                                            dll.AjouteSignatureGraphique(docSig, sBatPdf, sSignature, pageSignee, llx, lly, urx, ury);
                                        }
                                    }
                                }
                            }
                        }



                        DalleTro.frmBAT frmBATDLG = new DalleTro.frmBAT();

                        frmBATDLG.PdfPath = sBatPdf;
                        frmBATDLG.Adresse = "";
                        // The recipient address block is built for every button except
                        // btnPrevisuSignature, where the address stays empty.
                        if (((RibbonControl)btnAction).Name != "btnPrevisuSignature")
                        {
                            if (oInfoEnvoi.Destinataire.DestAdrsLine1.Length > 0)
                            {
                                // Each address line is uppercased, then padded or cut to exactly
                                // 38 characters. A 45-character line loses its last 7 characters,
                                // and a 20-character line gains 18 spaces. Empty lines are left
                                // out.
                                frmBATDLG.Adresse += oInfoEnvoi.Destinataire.DestAdrsLine1.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                            }
                            if (oInfoEnvoi.Destinataire.DestAdrsLine2.Length > 0)
                            {
                                frmBATDLG.Adresse += oInfoEnvoi.Destinataire.DestAdrsLine2.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                            }
                            if (oInfoEnvoi.Destinataire.DestAdrsLine3.Length > 0)
                            {
                                frmBATDLG.Adresse += oInfoEnvoi.Destinataire.DestAdrsLine3.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                            }
                            if (oInfoEnvoi.Destinataire.DestAdrsLine4.Length > 0)
                            {
                                frmBATDLG.Adresse += oInfoEnvoi.Destinataire.DestAdrsLine4.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                            }
                            if (oInfoEnvoi.Destinataire.DestAdrsLine5.Length > 0)
                            {
                                frmBATDLG.Adresse += oInfoEnvoi.Destinataire.DestAdrsLine5.ToUpper().PadRight(38).Substring(0, 38) + Environment.NewLine;
                            }
                            // ToUpper makes "fr" count as France. French addresses end with the
                            // postcode and city, with no trailing newline. Any other country gets
                            // the postcode and city line plus a country name line looked up by
                            // dll.NomPays.
                            if (oInfoEnvoi.Destinataire.DestPays.ToUpper() == "FR")
                            {
                                string sAdrV = string.Concat(oInfoEnvoi.Destinataire.DestCP.ToUpper(), " ", oInfoEnvoi.Destinataire.DestCity.ToUpper());
                                frmBATDLG.Adresse += sAdrV.PadRight(38).Substring(0, 38);
                            }
                            else
                            {
                                string sAdrV = string.Concat(oInfoEnvoi.Destinataire.DestCP.ToUpper(), " ", oInfoEnvoi.Destinataire.DestCity.ToUpper());
                                frmBATDLG.Adresse += sAdrV.PadRight(38).Substring(0, 38) + Environment.NewLine;
                                frmBATDLG.Adresse += dll.NomPays(oInfoEnvoi.Destinataire.DestPays.ToUpper()).PadRight(38).Substring(0, 38);
                            }


                        }
                        // The sender block is set only when a sender postcode is configured and
                        // the address page (FlyLeaf) option is on. Its lines follow the order
                        // company, name, three address lines, then postcode and city.
                        if (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpCP).Length > 0 && _RibbonParameters.FlyLeaf == true)
                        {
                            frmBATDLG.AdresseExpediteur = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpSociete) + Environment.NewLine
                                + Utils.IsNull((Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpNom)) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpPrenom) + Environment.NewLine, "")
                                + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpAdr1) + Environment.NewLine, "")
                                + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpAdr2) + Environment.NewLine, "")
                                + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpAdr3) + Environment.NewLine, "")
                                + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpCP) + " " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ZALLELOR.MOFDll.ParamName.ExpVille);
                        }

                        // Landscape is chosen only for envelope types containing "grand" when the
                        // send mode is not one IsLRCopro accepts.
                        frmBATDLG.Paysage = (_RibbonParameters.EnveloppeType.ToLower().Contains("grand") && !ZALLELOR.MOFDll.Outils.IsLRCopro(_RibbonParameters.SendMode));
                        frmBATDLG.PagePorteAdresse = _RibbonParameters.FlyLeaf;
                        // Any envelope type that does not contain C_SimpleFenetre, once
                        // lowercased, is treated as a double-window envelope.
                        frmBATDLG.DoubleFenetre = !_RibbonParameters.EnveloppeType.ToLower().Contains(C_SimpleFenetre);
                        frmBATDLG.AjouteMarge = _RibbonParameters.AjoutMarge;
                        frmBATDLG.WithEnveloppeRetour = !string.IsNullOrEmpty(_RibbonParameters.EnveloppeRetourCode);
                        // The dialog is told whether the Signature tab is active, whichever button
                        // was clicked.
                        frmBATDLG.IsSignature = this.ActiveTab == ThisAddIn.ParametersType.Signature;
                        frmBATDLG.RectoVerso = _RibbonParameters.RectoVerso;

                        try
                        {
                            // Excel is hidden while the dialog is shown. Errors thrown by the
                            // dialog are swallowed, so the next step always makes Excel visible
                            // again.
                            Globals.ThisAddIn.Application.Visible = false;
                            Application.DoEvents();
                            frmBATDLG.AfficheBAT();
                        }
                        catch (Exception eEr2)
                        {

                        }
                        Globals.ThisAddIn.Application.Visible = true;
                        Application.DoEvents();

                    }
                    catch (Exception eErreur2)
                    {
                        // Restores Excel's visibility and closes the wait window before reporting
                        // the error. Failures during this cleanup are ignored so the error message
                        // still appears.
                        try
                        {
                            if (Globals.ThisAddIn.Application.Visible == false)
                            {
                                Globals.ThisAddIn.Application.Visible = true;
                                Application.DoEvents();
                            }
                            Globals.ThisAddIn.StopWait(wait);
                        }
                        catch (Exception Er3)
                        {

                        }

                        MessageBox.Show("Erreur lors de la transformation en image : " + eErreur2, "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        btnBAT.Enabled = true;
                        return;
                    }

                }
            }
            else
            {
                try
                {
                    Globals.ThisAddIn.StopWait(wait);
                }
                catch (Exception eEr2)
                {
                }

                // Reached whenever neither a file column nor the global files produced a PDF. That
                // includes a file name that points to no existing file, and not only a missing row
                // selection.
                MessageBox.Show("Veuillez sélectionner une ligne du tableau pour visualiser votre fichier PDF / document.", "Zenrevio Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Re-enabling the button and refreshing the ribbon parameters happen only on paths
            // that reach the end. The paths that return early re-enable the button themselves but
            // skip the refresh.
            btnBAT.Enabled = true;
            Application.DoEvents();

            RefreshActiveTabRibbonParameters(sender);
        }
    }
}
