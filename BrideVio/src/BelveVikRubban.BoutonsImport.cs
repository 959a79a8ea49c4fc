/*
 * Two ribbon button handlers import mail documents into the active Excel sheet and write one
 * status row per recipient. Each handler calls ImportCourrier to get recipient send info and
 * passes it, through the shared pdfs field, to a dll grouping call that works in the
 * DossierAEnvoyer folder. Each handler then writes a row per result through AjoutLigneExcel,
 * starting at row 3 and tracked by NumLine. Both handlers call InitialiseRibbonParameters first
 * and finish with RefreshActiveTabRibbonParameters, except on the early returns. The attachment
 * handler reads the existing pdfs instead of creating one, so the courier import must run first.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ZALLELOR.MOFDll;
using DalleTro;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Newtonsoft.Json;
using ZALLELOR.ClassLibrary;
using ZALLELOR.WebServicesWrapper.ToolsService;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using Microsoft.Office.Interop.Excel;
using log4net;

namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Handles the courier import. It can replace an earlier import, lets the user add more
        /// files while a grouping code is set, groups the PDFs and records an annex page count.
        /// </summary>
        private void btnImportCourrier_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                InitialiseRibbonParameters(sender);

                pdfs = new ParametresPdfAEnvoyer();
                // Asks only when an earlier import exists and its count differs from GlobalFiles.
                // For example, 2 imported against 3 global files asks the question, while 0
                // imported or equal counts skip it.
                if (Globals.ThisAddIn.ImportedFiles.Count() > 0 && Globals.ThisAddIn.ImportedFiles.Count() != Globals.ThisAddIn.GlobalFiles.Count())
                {
                    if (MessageBox.Show("Vous avez réalisé un import précédemment. Souhaitez-vous supprimer l'import précédent ainsi que les annexes sélectionnées ?",
                        "Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Answering Yes resets the imported file tracking, purges the selected
                        // annexes and deletes the active sheet before the new import.
                        Utils.InitialiseImportedFile();
                        Utils.PurgeAnnex();
                        Globals.ThisAddIn.Application.ActiveSheet.Delete();
                    }
                    else
                    {
                        // Answering No keeps the earlier import, refreshes the ribbon and stops.
                        RefreshActiveTabRibbonParameters(sender);
                        return;
                    }
                }

                // Rows 1 and 2 are left alone, and each recipient below moves NumLine down by one.
                NumLine = 3;
                var recipientsInfo = new ZALLELOR.ClassLibrary.InfoEnvoi[0];
                var i = 0;
                // i is passed by reference so ImportCourrier and the grouping loop share one
                // counter. A null result ends the handler without refreshing the ribbon.
                recipientsInfo = ImportCourrier(true, ref i);
                if (recipientsInfo == null)
                {
                    return;
                }

                // IsNull substitutes "Aucun" for a null code, so a missing code means no grouping.
                if (Utils.IsNull(_RibbonParameters.RegroupementCode, "Aucun") != "Aucun")
                {
                    var importNewFiles = "Voulez-vous importer d'autres fichiers à regrouper (attention données nominatives) ?";
                    // Each Yes increments i and imports more files, appending results one element
                    // at a time. For example, 2 first results plus 3 new ones give an array of 5.
                    while (MessageBox.Show(importNewFiles, "Regrouper vos documents" ,  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        i += 1;
                        var InfosEnvoi = ImportCourrier(false, ref i);
                        if (InfosEnvoi != null)
                        {
                            foreach (var Info1 in InfosEnvoi)
                            {
                                var n = recipientsInfo.Count();
                                Array.Resize(ref recipientsInfo, n + 1);
                                recipientsInfo.SetValue(Info1, n);
                            }
                        }
                    }
                }

                pdfs.InfoPdfs = recipientsInfo;



                var regroupmentCode = _RibbonParameters.RegroupementCode;
                // The wait dialog is kept in a field so the catch block can close it if grouping
                // throws.
                dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                Application.DoEvents();


                // The send folder, with a trailing backslash, is both the source and the
                // destination. The grouped result replaces the local array, while pdfs.InfoPdfs
                // still refers to the array assigned above.
                recipientsInfo = dll.GrouperPdf(pdfs, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + @"\", _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + @"\", _RibbonParameters.RectoVerso);
                string regroupementPossible = "";
                
                if (Utils.IsNull(regroupmentCode, "Aucun") != "Aucun")
                {
                    regroupementPossible +="Regroupement";
                }
                // Stores "Regroupement" under the sheet's name when a grouping code is set, and an
                // empty string otherwise.
                Utils.WriteDocumentProperty(Globals.ThisAddIn.Application.ActiveSheet.Name, regroupementPossible);
                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                Application.DoEvents();
                foreach (var Info in recipientsInfo)
                {

                    // A missing postal code makes an error row, passed with false like the
                    // page-break warning.
                    if (Utils.IsNull(Info.Destinataire.DestCP, "") == "")
                    {
                        AjoutLigneExcel(Info, "Erreur : Adresse destinataire manquante ou non conforme aux normes postales.", false);
                    }
                    else if (!Info.AvecSautDePage)
                    {
                        if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                        {
                            // Chorus is checked before email, so a Chorus recipient who also has
                            // an email is reported as Chorus.
                            if (Info.Destinataire.IsChorus)
                            {
                                AjoutLigneExcel(Info, "Zenrevio : votre envoi facture Chorus Pro est prêt à partir.");
                            }
                            else if (!string.IsNullOrEmpty(Info.Destinataire.DestEmail))
                            {
                                AjoutLigneExcel(Info, "Zenrevio : votre envoi facture dématérialisée est prêt à partir.");
                            }
                            else
                            {
                                AjoutLigneExcel(Info, "Zenrevio : votre envoi facture papier est prêt à partir.");
                            }
                        }
                        else
                        {
                            AjoutLigneExcel(Info, "Zenrevio : votre envoi est prêt à partir.");
                        }

                    }
                    else
                    {
                        AjoutLigneExcel(Info, "Zenrevio : A vérifier, votre envoi contient des sauts de page qui peuvent-être issue d'une erreur d'adresse. Veuillez vérifier avant de l'envoyer!", false);
                    }

                    NumLine += 1;
                }

                // Adds up the page counts of every file in GlobalFiles and records the total as
                // the annex page count.
                int NbPage = 0;
                foreach (var Annex in Globals.ThisAddIn.GlobalFiles)
                {
                    NbPage += Utils.CountPageNo(Annex);
                }

                Utils.AddAnnexNbPage(NbPage);
                // Array.Resize assigns a new empty array to the local only, so pdfs.InfoPdfs is
                // not changed.
                Array.Resize(ref recipientsInfo, 0);

                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();
            }
            catch (Exception ex)
            {
                // The dialog is closed only if StartWait was reached and set the field.
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();
                }
                MessageBox.Show("Erreur : " + ex.Message);
                _log.Error("Erreur lors de l'import !" , ex);
            }
            RefreshActiveTabRibbonParameters(sender);
        }

        /// <summary>
        /// Handles the attachment import. It reuses pdfs from an earlier courier import, groups
        /// with GrouperPdfV2 and records no annex page count.
        /// </summary>
        private void btnImportPJ_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                InitialiseRibbonParameters(sender);


                NumLine = 3;
                // This reads pdfs.InfoPdfs, so pdfs must already be set, or the exception goes to
                // the catch block. The value is overwritten by ImportCourrier right after.
                var recipientsInfo = pdfs.InfoPdfs;
                var i = 0;
                // Passing false as the first argument differs from the courier handler's first
                // call. A null result returns without refreshing the ribbon.
                recipientsInfo = ImportCourrier(false, ref i);
                if (recipientsInfo == null)
                {
                    return;
                }
                pdfs.InfoPdfs = recipientsInfo;

                dlgWaitGlobal = Globals.ThisAddIn.StartWait("Regroupement en cours. Veuillez patientez...");
                Application.DoEvents();


                // The height limit passed to GrouperPdfV2 is 60, raised to 200 in invoice send
                // mode.
                var heightMaxPageA4 = 60;
                if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                {
                    heightMaxPageA4 = 200;
                }

                // This uses RectoBeggining, where the courier handler passes RectoVerso.
                recipientsInfo = dll.GrouperPdfV2(pdfs, _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + @"\", _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "", false) + @"\", _RibbonParameters.RectoBeggining, heightMaxPageA4);

                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                Application.DoEvents();
                foreach (var Info in recipientsInfo)
                {

                    if (Utils.IsNull(Info.Destinataire.DestCP, "") == "")
                    {
                        AjoutLigneExcel(Info, "Erreur : Adresse destinataire manquante ou non conforme aux normes postales.", false);
                    }
                    else if (!Info.AvecSautDePage)
                    {
                        if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                        {
                            // There is no Chorus branch here, so invoice recipients are split only
                            // by whether they have an email.
                            if (!string.IsNullOrEmpty(Info.Destinataire.DestEmail))
                            {
                                AjoutLigneExcel(Info, "Zenrevio : votre envoi facture dématérialisée est prêt à partir.");
                            }
                            else
                            {
                                AjoutLigneExcel(Info, "Zenrevio : votre envoi facture papier est prêt à partir.");
                            }
                        }
                        else
                        {
                            AjoutLigneExcel(Info, "Zenrevio : votre envoi est prêt à partir.");
                        }
                    }
                    else
                    {
                        AjoutLigneExcel(Info, "Zenrevio : A vérifier, votre envoi contient des sauts de page qui peuvent-être issue d'une erreur d'adresse. Veuillez vérifier avant de l'envoyer!", false);
                    }

                    NumLine += 1;
                }

                // The local is emptied, while pdfs.InfoPdfs keeps the array imported above.
                Array.Resize(ref recipientsInfo, 0);

                Globals.ThisAddIn.Application.ActiveSheet.Columns.AutoFit();
                Globals.ThisAddIn.Application.ActiveSheet.Range("A1").Select();
            }
            catch (Exception ex)
            {
                if (dlgWaitGlobal != null)
                {
                    Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                    Application.DoEvents();
                }
                MessageBox.Show("Erreur : " + ex.Message);
                _log.Error("Erreur lors de l'import !" , ex);
            }
            // Runs after success or a caught error, but not after the null-result return.
            RefreshActiveTabRibbonParameters(sender);
        }
    }
}
