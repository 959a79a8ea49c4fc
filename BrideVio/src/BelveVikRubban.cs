/*
 * Sends the filled rows of the active Excel sheet as letters, invoices or signature transactions,
 * and every step must run in order. It checks the settings first. A first pass over the sheet then
 * counts the pending rows and can reset rows whose earlier send failed, and a confirmation dialog
 * shows the counts. After confirmation, a second pass prepares each pending row with PrepareEnvoi,
 * sends it through LanceTransaction or SendZenrevio, and writes the returned message, reference,
 * postage and page count back into the row. The column letters, the header row number, the row
 * counters and the shared wait dialog are class members that this method reads and sets, and after
 * asking the user it may change choices in _RibbonParameters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALLELOR.Helpers;
using ZALLELOR.MOFDll;
using ToolsService = ZALLELOR.WebServicesWrapper.ToolsService;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;
using Application = System.Windows.Forms.Application;

namespace BrideVio
{
    public partial class BelveVikRubban : RibbonBase
    {
        /// <summary>
        /// IsSignature selects the signature flow, which sends rows through LanceTransaction and
        /// takes the action and identification from the combo boxes, instead of the mail flow
        /// through SendZenrevio. Nothing is returned: every outcome is reported through message
        /// boxes and the result cells of the sheet.
        /// </summary>
        private void SendCourrier(bool IsSignature = false)
        {
            // ControlParamCourrier returns an empty string when the settings allow a send. Any
            // other text is shown as the error in the final else branch, and nothing else runs.
            string ControlSend = ControlParamCourrier(IsSignature);
            // NbLibre counts the rows that will be offered for sending. For invoice modes,
            // NbImpression and NbIntegrator split that count by whether the row has an email, and
            // all three feed the confirmation text.
            int NbLibre = 0;
            int NbImpression = 0;
            int NbIntegrator = 0;
            // MaxEmptyLignes counts consecutive empty rows in both passes. FirstColumn keeps the
            // column found in the first pass, so the second pass tests the same column for
            // emptiness.
            int MaxEmptyLignes = 0;
            int FirstColumn = 0;
            // IsFirstShow turns off when the user cancels the retry question. IsShowErreur means
            // every later error row is retried without asking. IsMultiAdresse makes the retry-all
            // question appear only once per run.
            bool IsFirstShow = true;
            bool IsShowErreur = false;
            bool IsMultiAdresse = false;
            bool IsSupprimeEnvoi = false;
            bool IsTachedeFond = false;
            // LastError receives the folder configured as DossierEnvoyer. It is used later as the
            // base path of the file hyperlinks, with an Erreurs subfolder for failed rows.
            string LastError = "";
            // IsFacture is computed once from the send mode. It decides the invoice-only checks
            // and the split of pending rows into print and integrator counts.
            bool IsFacture = Outils.IsZenrevioFacture(_RibbonParameters.SendMode);
            // StartEnvoi is taken before the settings checks and dialogs, so the elapsed time in
            // the final summary includes the time the user spends answering them.
            DateTime StartEnvoi = DateTime.Now;

            try
            {
                if (ControlSend == "")
                {
                    // The warning only informs; the send goes on in any environment.
                    if (EnvironmentHelper.Current != EnvironmentWs.Production)
                    {
                        MessageBox.Show(@"ATTENTION ! Vous êtes en environnement de RECETTE ! Les courriers ne seront pas envoyé !", @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (!IsSignature)
                    {
                        // When this setting is true, sent files get a hyperlink into the LastError
                        // folder in the second pass. When it is false, the file cell is marked as
                        // not saved.
                        IsSupprimeEnvoi = _ParamDllActif.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer, false);
                        LastError = _ParamDllActif.GetParametre(ParamName.DossierEnvoyer, "");
                        // These checks apply to every tab except Digiposte. Each failing check
                        // shows a message and returns before any button is disabled or the sheet
                        // is read.
                        if (ActiveTab != ThisAddIn.ParametersType.Digiposte)
                        {
                            // For a mode that is not old registered, invoice or LREL, a configured
                            // archiving other than "Aucun" is confirmed. Answering No sets it to
                            // "Aucun", and because _RibbonParameters is changed in place, the
                            // choice also holds for later sends.
                            if (!Outils.IsOldRecommandee(_RibbonParameters.SendMode) && !IsFacture && !Outils.IsLREL(_RibbonParameters.SendMode) && _RibbonParameters.StandardArchivage != "Aucun" && MessageBox.Show($@"Vos paramètres indiquent un archivage de {_RibbonParameters.StandardArchivage} pour un envoi '{_RibbonParameters.SendMode}'.{Environment.NewLine}Souhaitez-vous conserver cet archivage ?", @"Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                _RibbonParameters.StandardArchivage = "Aucun";
                            }
                            // For invoices the opposite question is asked: declining the
                            // no-archiving choice sets archiving to "11 ans".
                            if (IsFacture && _RibbonParameters.StandardArchivage == "Aucun" && MessageBox.Show(@"Vous n’avez pas retenu l’archivage pour les factures papier." + Environment.NewLine + @"Confirmez-vous ce choix ?", @"Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                _RibbonParameters.StandardArchivage = "11 ans";
                            }
                            // These two send modes stop the run with an error message.
                            if (_RibbonParameters.SendMode == "Lettre certifiée numérique" || _RibbonParameters.SendMode == "LCN COPRO")
                            {
                                MessageBox.Show("Erreur : Nous vous présentons nos excuses mais cette option n'est pas encore opérationnelle.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // Registered and invoice modes need a notification email, read from
                            // the active parameter set rather than the global one.
                            if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLRCopro(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode) || IsFacture)
                            {
                                if (_ParamDllActif.GetParametre(ParamName.NotificationMail, "") == "")
                                {
                                    MessageBox.Show("Erreur : L'adresse e-mail de notification est obligatoire pour l'affranchissement sélectionné.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            // A selected validation circuit requires the sender email from the
                            // global parameters.
                            if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun" && string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "")))
                            {
                                MessageBox.Show("Erreur : Vous devez obligatoirement renseigner votre adresse email pour exécuter un circuit de validation !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // The same modes also require the sender company name from the global
                            // parameters.
                            if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode) || Outils.IsLRCopro(_RibbonParameters.SendMode) || IsFacture)
                            {
                                if (string.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "")))
                                {
                                    MessageBox.Show("Erreur : Les informations d'expéditeur sont obligatoires pour  l'affranchissement sélectionné.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                        }
                        // This prompt runs for every non-signature send, Digiposte included.
                        // Answering No drops the address page from _RibbonParameters before the
                        // sheet is read.
                        if (_RibbonParameters.EnveloppeType.ToLower().Contains("petit") && _RibbonParameters.FlyLeaf)
                        {
                            if (MessageBox.Show($@"Vous avez sélectionné une page porte-adresse avec une enveloppe petit format.{Environment.NewLine}Souhaitez-vous conserver cette page porte-adresse ?", @"Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                _RibbonParameters.FlyLeaf = false;
                            }
                        }
                    }
                    else
                    {
                        // In the signature flow both combo boxes must be filled before anything
                        // else happens.
                        if (string.IsNullOrEmpty(cboAction.Text) || string.IsNullOrEmpty(cboIdentification.Text))
                        {
                            MessageBox.Show("Erreur : L'action et le mode d'identification doivent-être sélectionnés !", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        IsSupprimeEnvoi = _ParamDllActif.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer, false);
                        LastError = _ParamDllActif.GetParametre(ParamName.DossierEnvoyer, "");
                        // RechercheSignatures runs here, before the header row is parsed and the
                        // sheet is read.
                        RechercheSignatures();
                    }

                    // NumLigne holds the header row number as text. int.Parse throws on
                    // non-numeric text, and the outer catch reports that as a system error.
                    int LigneEntete = int.Parse(NumLigne);
                    // Both send buttons stay disabled until the run ends. Every later early
                    // return, the normal end and the outer catch set them back to enabled.
                    btnCourrier.Enabled = false;
                    btnBeginTransaction.Enabled = false;
                    _Worksheet _Worksheet = Globals.ThisAddIn.Application.ActiveSheet;
                    // SendKeys sends an Escape keystroke to the active window, and DoEvents lets
                    // it and the wait dialog be processed before the sheet is read.
                    SendKeys.Send("{ESC}");
                    Application.DoEvents();
                    dlgWait w = Globals.ThisAddIn.StartWait("Calcul en cours...");
                    Application.DoEvents();
                    string Value;

                    // In the first pass, the scan stops at the first column whose header cell has
                    // text, so only that column decides which rows exist. Pending rows are
                    // counted, and error rows may be reset for a retry.
                    foreach (Range c in _Worksheet.Columns)
                    {
                        if (c.Rows[LigneEntete].Text != "")
                        {
                            // Rows at or above the header are skipped. Text is the displayed cell
                            // text, so a value is compared as it is shown on screen.
                            foreach (Range r in c.Rows)
                            {
                                if (r.Row > LigneEntete)
                                {
                                    if (r.Text != "")
                                    {
                                        // A non-empty row resets the run of empty rows, so short
                                        // gaps between filled rows do not end the scan.
                                        MaxEmptyLignes = 0;
                                        // Each column-letter member joined with the row number
                                        // gives an A1 address for that row's cell.
                                        Value = _Worksheet.Range[Resultat + r.Row].Text;
                                        // Column A marks rows already handled. "N" means
                                        // attempted, and anything else, even an empty cell, counts
                                        // as not sent. The test trims and upper-cases the text, so
                                        // "n " also counts as attempted.
                                        bool IsNonEnvoye = Utils.IsNull(_Worksheet.Range["A" + r.Row].Text.Trim().ToUpper(), "") != "N";
                                        // A row is pending when column A is not "N" and its result
                                        // is empty, starts with "Zenrevio" or contains "CHORUS".
                                        // For an invoice mode, a pending row with no email adds to
                                        // NbImpression and one with an email adds to NbIntegrator.
                                        if (IsNonEnvoye && (Utils.IsNull(Value, "") == "" || Utils.IsNull(Value, "").StartsWith("Zenrevio") || Utils.IsNull(Value, "").Contains("CHORUS")))
                                        {
                                            NbLibre++;
                                            if (IsFacture && Utils.IsNull(_Worksheet.Range[Email + r.Row].Text.Trim().ToUpper(), "") == "")
                                            {
                                                NbImpression++;
                                            }
                                            if (IsFacture && Utils.IsNull(_Worksheet.Range[Email + r.Row].Text.Trim().ToUpper(), "") != "")
                                            {
                                                NbIntegrator++;
                                            }
                                        }
                                        // An error result is only handled while IsFirstShow is
                                        // true. Once the user cancels, later error rows are
                                        // neither prompted nor counted.
                                        if (Utils.IsNull(Value, "").Contains("Erreur") && IsFirstShow)
                                        {
                                            // The wait dialog is closed before the prompts below
                                            // and is not reopened for the rest of the first pass.
                                            Globals.ThisAddIn.StopWait(w);
                                            Application.DoEvents();
                                            // With the "adressemof" break type an error row is not
                                            // retried: the whole send is abandoned, with the
                                            // buttons re-enabled before returning. The comparison
                                            // ignores case through ToLower.
                                            if (_RibbonParameters.BreakingType.ToLower() == "adressemof")
                                            {
                                                MessageBox.Show(
@"Erreur : L'envoi ne peut être réalisé car vous avez choisi le type de rupture « Adresse changeante » lors de votre paramétrage (Fenêtre « Définir les zones de recherche »)." +
Environment.NewLine + @"Pour valider votre envoi, veuillez renseigner l'adresse destinataire sur chaque page ou choisir un autre critère de rupture.", @"Zenrevio Office",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                btnCourrier.Enabled = true;
                                                btnBeginTransaction.Enabled = true;
                                                return;
                                            }
                                            // dialogResult defaults to Yes, so once IsShowErreur
                                            // is set, every later error row is retried without a
                                            // prompt.
                                            DialogResult dialogResult = DialogResult.Yes;
                                            if (!IsShowErreur)
                                            {
                                                // Selecting the row shows the user which line the
                                                // question is about.
                                                r.Select();
                                                dialogResult = MessageBox.Show($@"L'envoi précédent de la ligne n° {r.Row} est en erreur. Souhaitez-vous relancer l'envoi ?{Environment.NewLine}Annuler pour ne plus relancer les erreurs.", @"Zenrevio Office", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                            }
                                            // Cancel stops all further error handling in this
                                            // pass. No only skips this row, and the next error row
                                            // is asked about again.
                                            if (dialogResult != DialogResult.Cancel)
                                            {
                                                if (dialogResult == DialogResult.Yes)
                                                {
                                                    // The retry-all question is asked only after the
                                                    // first Yes. IsMultiAdresse is set whatever the
                                                    // answer, so the question does not come back in this
                                                    // run.
                                                    if (!IsMultiAdresse)
                                                    {
                                                        if (MessageBox.Show(@"Souhaitez-vous relancer toutes les lignes en erreur suivantes ?", @"Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                                        {
                                                            IsShowErreur = true;
                                                        }
                                                        IsMultiAdresse = true;
                                                    }
                                                    // The old error text is moved to the LastErreur
                                                    // column and the result cell is cleared. Column A
                                                    // goes from "N" back to "O". The send pass only
                                                    // takes rows whose result is empty or starts with
                                                    // "Zenrevio" and whose column A is not "N", so both
                                                    // changes are needed for a retried row to be sent.
                                                    _Worksheet.Range[LastErreur + r.Row].Value = _Worksheet.Range[Resultat + r.Row].Value;
                                                    _Worksheet.Range[Resultat + r.Row].Value = "";
                                                    if (Utils.IsNull(_Worksheet.Range["A" + r.Row].Text.Trim(), "") == "N")
                                                    {
                                                        _Worksheet.Range["A" + r.Row].Value = "O";
                                                    }
                                                    // The reset row is counted as pending here and, for
                                                    // invoices, split by email just like a fresh row.
                                                    NbLibre++;
                                                    if (IsFacture && Utils.IsNull(_Worksheet.Range[Email + r.Row].Text.Trim().ToUpper(), "") == "")
                                                    {
                                                        NbImpression++;
                                                    }
                                                    if (IsFacture && Utils.IsNull(_Worksheet.Range[Email + r.Row].Text.Trim().ToUpper(), "") != "")
                                                    {
                                                        NbIntegrator++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                IsFirstShow = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // je teste 5 lignes vide car lors d'une copie d'ecriture il peut y avoir des lignes vide
                                        if (MaxEmptyLignes >= 5) { break; }
                                        // Five empty rows are tolerated and the sixth ends the
                                        // column. For example, with filled rows 10 and 16 and rows
                                        // 11 to 15 empty, the counter reaches 5 at row 15 and row
                                        // 16 is still read; had row 16 been empty, the loop would
                                        // break there.
                                        MaxEmptyLignes++;
                                    }

                                }
                            }
                            // FirstColumn is set only when a header column is found. If the header
                            // row is empty it stays 0, NbLibre stays 0, and the run ends with the
                            // no-letters message.
                            FirstColumn = c.Column;
                            break;
                        }
                    }

                    // Closing the wait dialog here covers the case where no error row closed it
                    // earlier.
                    Globals.ThisAddIn.StopWait(w);
                    Application.DoEvents();

                    // When no row is pending, nothing is sent and no summary is shown.
                    if (NbLibre > 0)
                    {
                        string isActionName = "";
                        // With custom circuits, the scenario name comes from
                        // SelectionneScenarioPerso, and a returned text containing "Erreur" is
                        // shown and ends the run. Otherwise the combo text is the action name,
                        // which is shown in the confirmation and passed to LanceTransaction.
                        if (cboAction.Text == "Circuits personnalisés")
                        {
                            isActionName = this.SelectionneScenarioPerso();
                            if (isActionName.Contains("Erreur"))
                            {
                                MessageBox.Show(isActionName, @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                btnCourrier.Enabled = true;
                                btnBeginTransaction.Enabled = true;
                                return;
                            }
                        }
                        else
                        {
                            isActionName = cboAction.Text;
                        }
                        // These three counters are class fields reset for every run. They are only
                        // increased in the second pass, so a declined confirmation leaves all
                        // three at zero in the summary.
                        NbLignesEnErreur = 0;
                        NbLignesEnvoyees = 0;
                        NbLignesTotal = 0;
                        // LanceEnvoi is shown as a modal dialog. InfosEnvoi is its text, and
                        // ModalResult tells whether the user confirmed.
                        LanceEnvoi f = new LanceEnvoi();
                        if (IsSignature)
                        {
                            if (cboAction.Text == "Circuits personnalisés")
                            {
                                f.InfosEnvoi = $@"Confirmez-vous l'envoi du circuit de signature personnalisé ?{Environment.NewLine}Circuit sélectionné : " + isActionName;
                            }
                            else
                            {
                                // For example, NbLibre 3 asks about 3 recipients, while 1 gives
                                // the singular text.
                                f.InfosEnvoi = NbLibre > 1 ? $@"Confirmez-vous l'envoi à {NbLibre} destinataires ?" : @"Confirmez-vous l'envoi à un destinataire ?";
                                f.InfosEnvoi += Environment.NewLine + @"Action sélectionnée : " + isActionName + Environment.NewLine + @"Moyen d'identification : " + cboIdentification.Text;
                            }
                        }
                        else
                        {
                            // For mail sends, ConstruitOption builds the text from the pending
                            // count and the invoice print and integrator counts.
                            f.InfosEnvoi = ConstruitOption(NbLibre, NbImpression, NbIntegrator);
                        }

                        f.IsSignature = IsSignature;
                        f.ShowDialog();
                        bool Go = f.ModalResult;
                        f = null;

                        if (Go)
                        {
                            // The same id is passed with every row of this run to SendZenrevio.
                            string EnvoiId = Guid.NewGuid().ToString();
                            // Background mode is offered only above 50 pending rows, so 51 rows
                            // ask and 50 do not. In that mode the Excel window is hidden instead
                            // of showing the wait dialog, and it is shown again for prompts and at
                            // the end.
                            if (NbLibre > 50)
                            {
                                IsTachedeFond = MessageBox.Show($@"Souhaitez-vous que votre envoi s'exécute en tâche de fond ? {Environment.NewLine}Une fois le traitement terminé, un récapitulatif s'affichera automatiquement.{Environment.NewLine}IMPORTANT ! Ne pas éteindre votre ordinateur tant que le traitement n'est pas terminé !", @"Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                            }

                            // Cell A1 is overwritten with the send name, bold in a row 30 points
                            // high, before any row is sent.
                            Range r18 = _Worksheet.Range["A1"];
                            r18.Font.Bold = true;
                            r18.RowHeight = 30;
                            r18.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            r18.Value = "Nom de l'envoi : " + _RibbonParameters.NomEnvoi;
                            if (IsTachedeFond)
                            {
                                Globals.ThisAddIn.Application.Visible = false;
                                Application.DoEvents();
                            }
                            else
                            {
                                dlgWaitGlobal = Globals.ThisAddIn.StartWait("");
                            }
                            // RetourEnvoi and DestinataireCourrier are reused across rows:
                            // PrepareEnvoi fills DestinataireCourrier by ref, and each send
                            // replaces RetourEnvoi.
                            ToolsService.RetourEnvoiCourrier RetourEnvoi = new ToolsService.RetourEnvoiCourrier();
                            ToolsService.DestinataireCourrier DestinataireCourrier = new ToolsService.DestinataireCourrier();
                            // EsycomReturn receives the files PrepareEnvoi builds for the current
                            // row. It is passed by ref, so its length can change.
                            ToolsService.EsycomFile[] EsycomReturn = new ToolsService.EsycomFile[0];
                            // IsShowAlert makes the annex-without-address-page warning appear at
                            // most once per run.
                            bool IsShowAlert = false;

                            // The second pass visits the sheet rows below the header and tests
                            // emptiness in FirstColumn, the column chosen in the first pass.
                            foreach (Range r in _Worksheet.Rows)
                            {
                                if (r.Row > LigneEntete)
                                {
                                    if (r.Columns[FirstColumn].Text != "")
                                    {
                                        // NbLignesTotal counts every non-empty row below the
                                        // header, including rows already sent and rows not
                                        // eligible.
                                        NbLignesTotal++;
                                        MaxEmptyLignes = 0;
                                        // r is a whole row, so r.Range with row 1 addresses that
                                        // row's cell in the given column, relative to the row
                                        // range.
                                        string Resultat_Value = r.Range[$"{Resultat}1"].Text;
                                        bool IsNonEnvoye = Utils.IsNull(r.Range["A1"].Text.Trim().ToUpper(), "") != "N";
                                        // A row is eligible when its result is empty or starts
                                        // with "Zenrevio" and its column A is not "N".
                                        if ((Utils.IsNull(Resultat_Value, "") == "" || Utils.IsNull(Resultat_Value, "").StartsWith("Zenrevio")) && IsNonEnvoye)
                                        {
                                            try
                                            {
                                                // The previous row's files are dropped before
                                                // PrepareEnvoi, so the annex check and the
                                                // hyperlinks below only see this row's files.
                                                if (EsycomReturn.Length > 0)
                                                {
                                                    Array.Clear(EsycomReturn, 0, EsycomReturn.Length);
                                                    Array.Resize(ref EsycomReturn, 0);
                                                }
                                                this.PrepareEnvoi(r.Row, LigneEntete, _Worksheet, ref EsycomReturn, ref DestinataireCourrier, IsSignature);
                                                // A row with no file of its own, no address page and
                                                // at least one global file would send the global
                                                // annex alone, so the user is asked once. No ends
                                                // the whole second pass and leaves later rows
                                                // untreated. Before the prompt Excel is shown again
                                                // or the wait dialog is closed, and afterwards the
                                                // previous state is restored.
                                                if (EsycomReturn.Length == 0 && !_RibbonParameters.FlyLeaf && !IsShowAlert && Globals.ThisAddIn.GlobalFiles.Length != 0)
                                                {
                                                    if (IsTachedeFond)
                                                    {
                                                        Globals.ThisAddIn.Application.Visible = true;
                                                        Application.DoEvents();
                                                    }
                                                    else
                                                    {
                                                        Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                                                        Application.DoEvents();
                                                    }
                                                    if (MessageBox.Show(@"Vous envoyez une annexe seule sans page porte-adresse ! Souhaitez-vous continuer ?", @"Zenrevio Office", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                                    {
                                                        break;
                                                    }
                                                    IsShowAlert = true;
                                                    if (IsTachedeFond)
                                                    {
                                                        Globals.ThisAddIn.Application.Visible = false;
                                                        Application.DoEvents();
                                                    }
                                                    else
                                                    {
                                                        dlgWaitGlobal = Globals.ThisAddIn.StartWait("");
                                                    }
                                                }
                                                // With neither row files nor global files nothing is
                                                // sent. A fresh reply carrying an error message is
                                                // written to the row, which is then counted as an
                                                // error because the message contains "Erreur".
                                                if (EsycomReturn.Length == 0 && Globals.ThisAddIn.GlobalFiles.Length == 0)
                                                {
                                                    RetourEnvoi = new ToolsService.RetourEnvoiCourrier();
                                                    RetourEnvoi.Message = @"Erreur : Fichier introuvable ! Il a peut-être été supprimé lors d'un précédent import.";
                                                }
                                                else
                                                {
                                                    // In the signature flow, the wait dialog is closed
                                                    // while LanceTransaction runs and reopened
                                                    // afterwards. The Matricule column gives the row
                                                    // identifier.
                                                    if (IsSignature)
                                                    {
                                                        if (!IsTachedeFond)
                                                        {
                                                            Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                                                            Application.DoEvents();
                                                        }
                                                        RetourEnvoi = LanceTransaction(DestinataireCourrier, ref EsycomReturn, r.Range[Matricule + "1"].Text.Trim(), r.Row.ToString(), isActionName, IsTachedeFond);
                                                        if (!IsTachedeFond)
                                                        {
                                                            dlgWaitGlobal = Globals.ThisAddIn.StartWait("");
                                                        }
                                                    }
                                                    else if (ActiveTab == ThisAddIn.ParametersType.Digiposte && _RibbonParameters.DigipostePayList)
                                                    {
                                                        // Digiposte pay-list sends identify the row by the
                                                        // Matricule column, other Digiposte sends by the
                                                        // IdDigiposte column, and mail sends by the
                                                        // RefCourrier column.
                                                        RetourEnvoi = SendZenrevio(DestinataireCourrier, ref EsycomReturn, r.Range[Matricule + "1"].Text.Trim(), r.Row.ToString(), EnvoiId);
                                                    }
                                                    else if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                                                    {
                                                        RetourEnvoi = SendZenrevio(DestinataireCourrier, ref EsycomReturn, r.Range[IdDigiposte + "1"].Text.Trim(), r.Row.ToString(), EnvoiId);
                                                    }
                                                    else
                                                    {
                                                        RetourEnvoi = SendZenrevio(DestinataireCourrier, ref EsycomReturn, r.Range[RefCourrier + "1"].Text.Trim(), r.Row.ToString(), EnvoiId);
                                                    }
                                                    // The lowercase test matches both "Erreur" and
                                                    // "erreur". A failed row links the first returned
                                                    // file in the Erreurs subfolder of the LastError
                                                    // folder.
                                                    if (RetourEnvoi.Message.ToLower().Contains("erreur"))
                                                    {
                                                        if (EsycomReturn.Length > 0)
                                                        {
                                                            _Worksheet.Hyperlinks.Add(r.Range[Fichier + "1"], LastError + "\\Erreurs\\" + EsycomReturn[0].FileName, string.Empty, "Ouvrir le fichier", LastError + "\\Erreurs\\" + EsycomReturn[0].FileName);
                                                        }
                                                    }
                                                    else if (IsSupprimeEnvoi)
                                                    {
                                                        // When EnregistrerFichierEnvoyer is set, the first
                                                        // returned file is linked in the LastError folder
                                                        // itself. Only EsycomReturn[0] is ever linked.
                                                        if (EsycomReturn.Length > 0)
                                                        {
                                                            _Worksheet.Hyperlinks.Add(r.Range[Fichier + "1"], LastError + "\\" + EsycomReturn[0].FileName, string.Empty, "Ouvrir le fichier", LastError + "\\" + EsycomReturn[0].FileName);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without that setting, the file cell's link is
                                                        // removed, its text marks the file as not saved, and
                                                        // the page count is cleared.
                                                        r.Range[Fichier + "1"].Hyperlinks.Delete();
                                                        r.Range[Fichier + "1"].Value = @"Fichier non sauvegardé";
                                                        r.Range[NbPage + "1"].Value = "";
                                                    }
                                                }

                                                // When MediaId is set, the postage, the request id
                                                // and the page count from the reply are written as
                                                // well, and any extra information becomes a comment
                                                // on the result cell. Otherwise only the message is
                                                // written.
                                                if (RetourEnvoi.MediaId != null)
                                                {
                                                    r.Range[Resultat + "1"].Value = RetourEnvoi.Message;
                                                    if (Utils.IsNull(RetourEnvoi.InformationComplementaire, "") != "")
                                                    {
                                                        r.Range[Resultat + "1"].AddComment(RetourEnvoi.InformationComplementaire);
                                                    }
                                                    // dll.TraduireAffranchissement converts the returned
                                                    // Affranchissement value into the text stored in the
                                                    // postage column.
                                                    r.Range[Affranchissement + "1"].Value = dll.TraduireAffranchissement(RetourEnvoi.Affranchissement);
                                                    // RequestID overwrites the RefCourrier column, which
                                                    // for mail sends was read above as the row
                                                    // identifier.
                                                    r.Range[RefCourrier + "1"].Value = RetourEnvoi.RequestID;
                                                    r.Range[NbPage + "1"].Value = RetourEnvoi.NbPage.ToString();
                                                }
                                                else
                                                {
                                                    r.Range[Resultat + "1"].Value = RetourEnvoi.Message;
                                                }
                                                // Column A becomes "N" after every completed
                                                // attempt, failed ones included. A failed row is
                                                // therefore sent again only after a later run's
                                                // first pass resets it.
                                                r.Range["A1"].Value = "N";
                                                // Each attempted row adds one to exactly one of the
                                                // two counters.
                                                if (RetourEnvoi.Message.Contains("Erreur"))
                                                {
                                                    NbLignesEnErreur++;
                                                }
                                                else
                                                {
                                                    NbLignesEnvoyees++;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // An exception from preparing or sending a row
                                                // counts it as an error and puts the exception
                                                // message in its result cell. The loop then goes on
                                                // to the next row.
                                                NbLignesEnErreur++;
                                                r.Range[Resultat + "1"].Value = ex.Message;
                                            }
                                        }
                                        // Outside background mode, the result cell of each visited
                                        // row is selected, which moves the sheet view along as the
                                        // pass progresses.
                                        if (!IsTachedeFond)
                                        {
                                            r.Range[Resultat + "1"].Select();
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        // je teste 5 lignes vide car lors d'une copie d'ecriture il peut y avoir des lignes vide
                                        if (MaxEmptyLignes >= 5) { break; }
                                        MaxEmptyLignes++;
                                    }
                                }
                            }
                            // The final restore matches the mode: background mode shows Excel
                            // again, and otherwise the shared wait dialog is closed.
                            if (IsTachedeFond)
                            {
                                Globals.ThisAddIn.Application.Visible = true;
                                Application.DoEvents();
                            }
                            else
                            {
                                Globals.ThisAddIn.StopWait(dlgWaitGlobal);
                                Application.DoEvents();
                            }
                        }

                        // The summary runs whether or not the confirmation was accepted.
                        TimeSpan DiffTime = DateTime.Now - StartEnvoi;
                        if (NbLignesEnErreur > 0)
                        {
                            // Untreated rows are those in NbLignesTotal that were neither sent nor
                            // failed. For example, 12 rows with 8 sent and 2 errors show 2
                            // untreated.
                            MessageBox.Show(
                                $@"Traitement d'envoi Zenrevio terminé en {DiffTime.Minutes} mn  avec erreur(s).{Environment.NewLine}   - Nombre de courriers total : {NbLignesTotal}{Environment.NewLine}   - Nombre de courriers envoyés : {NbLignesEnvoyees}{Environment.NewLine}   - Nombre de courriers en erreur : {NbLignesEnErreur}{Environment.NewLine}   - Nombre de courriers non traités : {NbLignesTotal - NbLignesEnErreur - NbLignesEnvoyees}", @"Zenrevio Office",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(
                                $@"Traitement d'envoi Zenrevio terminé en {DiffTime.Minutes} mn {Environment.NewLine}   - Nombre de courriers total : {NbLignesTotal}{Environment.NewLine}   - Nombre de courriers envoyés : {NbLignesEnvoyees}{Environment.NewLine}   - Nombre de courriers non traités : {NbLignesTotal - NbLignesEnErreur - NbLignesEnvoyees}",
@"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show(@"Il n'y a aucun courrier à envoyer !", @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The normal end of a run re-enables both send buttons.
                    btnCourrier.Enabled = true;
                    btnBeginTransaction.Enabled = true;
                }
                else
                {
                    // When the settings check fails, its text is shown and the sheet is not
                    // touched.
                    MessageBox.Show(ControlSend, @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception EX)
            {
                // Any uncaught exception, including one from int.Parse or an Excel call,
                // re-enables the buttons and is shown as a system error.
                btnCourrier.Enabled = true;
                btnBeginTransaction.Enabled = true;
                MessageBox.Show(@"Erreur système : " + EX.Message, @"Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // This runs after the try, so in background mode Excel becomes visible again even when
            // an exception broke off the second pass.
            if (IsTachedeFond)
            {
                Globals.ThisAddIn.Application.Visible = true;
                Application.DoEvents();
            }

        }
    }
}
