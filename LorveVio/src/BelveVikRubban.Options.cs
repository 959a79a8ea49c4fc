/*
 * Builds the French recap text of a send, keeps the ribbon's envelope, colour, fly-leaf, archive
 * and identification controls consistent with the chosen send mode and the user's rights, sends
 * one electronic registered letter (or prepares it for later), finds a background-page file, and
 * runs the "begin transaction" button. The option methods share state through _RibbonParameters
 * and the ribbon controls. ActiveOption ends by calling ActiveDroits(false), so rights can only
 * narrow what the send mode allowed. LRE_TE reports failure through the shared Erreur field and
 * stops and restarts the shared wait form frm around its dialogs. The button handler lifts
 * read-only protection, runs the transaction and restores protection in a finally block.
 */
#pragma warning disable CS1591

namespace LorveVio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.Office.Tools.Ribbon;
    using Microsoft.Office.Interop.Word;
    using Office = Microsoft.Office.Core;
    using System.Windows.Forms;
    using ZALLELOR.ClassLibrary;
    using ZALLELOR.WebServicesWrapper.ToolsService;
    using Microsoft.Win32;
    using log4net;
    using Newtonsoft.Json;
    using ZALLELOR.MOFDll;

    public partial class BelveVikRubban
    {
        /// <summary>
        /// Returns the recap text shown before sending, built from _RibbonParameters and the ribbon
        /// controls. CountLigne is the number of sends in the header. CountPapier and CountDemat
        /// split invoice sends into paper and dematerialised ones and are read only in the invoice
        /// branch. For example, CountLigne=3, CountPapier=2 and CountDemat=1 in invoice mode give
        /// the header "3 envois(s) Zenrevio", then the paper block, then the dematerialised line.
        /// </summary>
        private string ConstruitOption(int CountLigne, int CountPapier = 0, int CountDemat = 0)
        {
            // Option stays empty until a block is added, so the "Option != ''" checks below only
            // add a newline between blocks. With both counts zero, no annexes, no inserted page
            // and no circuit, the invoice recap is just its header.
            string Option = "";
            if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
            {
                // Gestion de l'archivage 
                string strTypeLigneArchivage = "     - " + CountPapier.ToString() + " facture(s) papier";
                // The 11-year archive wording is fixed text for dematerialised invoices and does
                // not depend on StandardArchivage.
                string strTypeLigneSansArchivage = "     - " + CountDemat.ToString() + " facture(s) dématérialisée(s)" + System.Environment.NewLine + "         Avec archivage 11 ans";

                string strEnveloppe = "";
                string strEnveloppeType = "";
                // The whole paper block, with colour, envelope and print options, appears only
                // when at least one paper invoice exists.
                if (CountPapier > 0)
                {
                    strEnveloppe = _RibbonParameters.Color ? "         Couleur" : "         Noir et blanc";
                    strEnveloppeType = "         " + _RibbonParameters.EnveloppeType;
                    // strParam always starts with "Recto" or "Recto verso", so it is never empty
                    // and each option below goes on its own line.
                    string strParam = _RibbonParameters.RectoVerso ? "         Recto verso" : "         Recto";
                    // The fly-leaf line needs a "Petit" envelope, a mode that is not LRCopro, and
                    // FlyLeaf set, matching when ActiveOption enables the fly-leaf box.
                    if (_RibbonParameters.EnveloppeType.Contains("Petit") && !Outils.IsLRCopro(_RibbonParameters.SendMode) && _RibbonParameters.FlyLeaf)
                    {
                        if (strParam != "") strParam = strParam + System.Environment.NewLine;
                        strParam = strParam + "         Avec page porte-adresse";
                    }
                    if (_RibbonParameters.GestionPND)
                    {
                        if (strParam != "") strParam = strParam + System.Environment.NewLine;
                        strParam = strParam + "         Avec gestion des PND";
                    }
                    // Both comparisons are case-insensitive. A Digiposte send mode never shows the
                    // standard archive line here, even when an archive duration is set.
                    if (_RibbonParameters.StandardArchivage.ToLower() != "aucun" && _RibbonParameters.SendMode.ToLower() != "digiposte")
                    {
                        if (strParam != "") strParam = strParam + System.Environment.NewLine;
                        strParam = strParam + "         Avec archivage " + _RibbonParameters.StandardArchivage;
                    }

                    // This reads the parameters through Globals.Ribbons.BelveVikRubban, not
                    // through this instance's own _RibbonParameters field.
                    if (Globals.Ribbons.BelveVikRubban._RibbonParameters.UseEnveloppeRetour)
                    {
                        if (strParam != "") strParam = strParam + System.Environment.NewLine;
                        strParam = strParam + "         Avec enveloppe retour (Code : " + _RibbonParameters.EnveloppeRetourCode + ")";
                    }

                    // Paper block order: invoice count, colour, envelope type, then the
                    // accumulated print options.
                    Option = strTypeLigneArchivage + System.Environment.NewLine +
                             strEnveloppe + System.Environment.NewLine +
                             strEnveloppeType + System.Environment.NewLine + strParam;
                }
                if (CountDemat > 0)
                {
                    if (Option != "") Option = Option + System.Environment.NewLine;
                    Option = Option + strTypeLigneSansArchivage;
                }
                // Annexes are counted from the add-in's global file list, so they appear whether
                // or not there are paper or dematerialised invoices.
                if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                {
                    if (Option != "") Option = Option + System.Environment.NewLine;
                    Option = Option + "     - " + Globals.ThisAddIn.GlobalFiles.Count().ToString() + " annexe(s) jointe(s)";
                }
                // The inserted-page line appears only when Utils.IsNull on the full name, with
                // "Aucun" as the fallback, gives something other than "Aucun". The text then shows
                // PageToInsert.FileName and the side it is attached to.
                if (Utils.IsNull(_RibbonParameters.PageToInsertFullName, "Aucun") != "Aucun")
                {
                    if (Option != "") Option = Option + System.Environment.NewLine;
                    Option = Option + "         Avec fichier " + _RibbonParameters.PageToInsert.FileName + " joint au verso " + _RibbonParameters.PageToInsertWhere;
                }
                if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                {
                    if (Option != "") Option = Option + System.Environment.NewLine;
                    // In the invoice branch the automatic-send flag comes from _ParamDllActif. The
                    // non-invoice branch reads it from the global parameter set instead.
                    string strEnvoi = _ParamDllActif.GetBooleanParametre(ParamName.EnvoiAutomatique, false) ? "Envoi automatique" : "Envoi manuel";
                    Option = Option + "     - Circuit de validation : " + cboCircuits.Text + " (" + strEnvoi + ")";
                }
                // The header goes on last, in front of all blocks, so it carries the total count
                // whichever blocks were added.
                Option = "Récapitulatif de l'envoi : " + CountLigne.ToString() + " envois(s) Zenrevio" + System.Environment.NewLine + Option;
            }
            else
            {
                string strCouleur = "";
                string strEnveloppeType = "";

                // LRCopro modes leave colour and envelope type empty, because ActiveOption fixes
                // them for those modes.
                if (!Outils.IsLRCopro(_RibbonParameters.SendMode))
                {
                    strCouleur = _RibbonParameters.Color ? "     - Couleur" : "     - Noir et blanc";
                    strEnveloppeType = "     - " + _RibbonParameters.EnveloppeType;
                }

                string strParam = _RibbonParameters.RectoVerso ? "     - Recto verso" : "     - Recto";
                if (_RibbonParameters.EnveloppeType.Contains("Petit") && !Outils.IsLRCopro(_RibbonParameters.SendMode) && _RibbonParameters.FlyLeaf)
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec page porte-adresse";
                }
                // Paper PND handling and electronic PND handling exclude each other by mode. LREL
                // shows only the electronic variant, and every other mode only the paper one.
                if (_RibbonParameters.GestionPND && !Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec gestion des PND";
                }
                if (_RibbonParameters.ElectronicPND && Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec gestion numérique des PND";
                }
                // The internal reference line appears only for LREL sends with PrintCustomerRef
                // set.
                if (_RibbonParameters.PrintCustomerRef && Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec impression de la réf. interne";
                }
                if (_RibbonParameters.StandardArchivage.ToLower() != "aucun")
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    // On the Digiposte tab the standard archive is labelled as the employer
                    // archive, to tell it apart from the Digiposte archive line added next.
                    if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                    {
                        strParam = strParam + "     - Avec archivage employeur " + _RibbonParameters.StandardArchivage;
                    }
                    else
                    {
                        strParam = strParam + "     - Avec archivage " + _RibbonParameters.StandardArchivage;
                    }
                }

                // The Digiposte archive line is added on that tab whatever its value.
                // ActiveOptionDigiposte sets it to "50 ans" or to the configured value.
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec archivage Digiposte " + _RibbonParameters.DigiposteArchivage;
                }

                // Return envelopes are listed only for modes that are not LREL, on top of
                // UseEnveloppeRetour being set.
                if (Globals.Ribbons.BelveVikRubban._RibbonParameters.UseEnveloppeRetour && !Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec enveloppe retour (Code : " + _RibbonParameters.EnveloppeRetourCode + ")";
                }
                if (Globals.ThisAddIn.GlobalFiles.Count() > 0)
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - " + Globals.ThisAddIn.GlobalFiles.Count().ToString() + " annexe(s) jointe(s)";
                }
                if (Utils.IsNull(_RibbonParameters.PageToInsertFullName, "Aucun") != "Aucun")
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    strParam = strParam + "     - Avec fichier " + _RibbonParameters.PageToInsert.FileName + " joint au verso " + _RibbonParameters.PageToInsertWhere;
                }

                if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                {
                    if (strParam != "") strParam = strParam + System.Environment.NewLine;
                    // The non-invoice branch reads the automatic-send flag from ParamDllGlobal.
                    string strEnvoi = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.EnvoiAutomatique, false) ? "Envoi automatique" : "Envoi manuel";
                    strParam = strParam + "     - Circuit de validation : " + cboCircuits.Text + " (" + strEnvoi + ")";
                }

                // On the Digiposte tab postage only applies to sends that fall back to paper, so
                // the label says so.
                string strModeEnvoi;
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    strModeEnvoi = "     - Affranchissement si envoi papier : ";
                }
                else
                {
                    strModeEnvoi = "     - Affranchissement : ";
                }

                // Final order: postage mode, optional electronic AR, colour (not LRCopro),
                // envelope type (neither LRCopro nor LREL), then the option list. Each optional
                // piece carries its own trailing newline, so a skipped piece leaves no blank line.
                Option = strModeEnvoi + _RibbonParameters.SendMode + System.Environment.NewLine +
                        (_RibbonParameters.ElectronicAR ? "     - Gestion électronique des AR" + System.Environment.NewLine : "") +
                        (!Outils.IsLRCopro(_RibbonParameters.SendMode) ? strCouleur + System.Environment.NewLine : "") +
                        (!Outils.IsLRCopro(_RibbonParameters.SendMode) && !Outils.IsLREL(_RibbonParameters.SendMode) ? strEnveloppeType + System.Environment.NewLine : "") +
                        strParam;

                // The header counts Digiposte sends on that tab and Zenrevio letters otherwise,
                // and puts the count on its own indented line.
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    Option = "Récapitulatif de l'envoi : " + System.Environment.NewLine + "     - " + CountLigne.ToString() + " envois(s) Digiposte" + System.Environment.NewLine + Option;
                }
                else
                {
                    Option = "Récapitulatif de l'envoi : " + System.Environment.NewLine + "     - " + CountLigne.ToString() + " courrier(s) Zenrevio" + System.Environment.NewLine + Option;
                }
            }
            // Both branches end with a newline and two spaces.
            Option = Option + System.Environment.NewLine + "  ";
            return Option;
        }

        /// <summary>
        /// Brings the ribbon controls and _RibbonParameters into line with the current SendMode and
        /// action. It sets enabled states, forced values, the archive duration and the envelope
        /// list. It then hands over to ActiveDroits(false), which can only disable further.
        /// ActiveDroits has to stay the last step, because it ANDs with the enabled states set
        /// here.
        /// </summary>
        public void ActiveOption()
        {
            cboTypeEnveloppe.Enabled = !Outils.IsLRCopro(_RibbonParameters.SendMode);
            chkCouleur.Enabled = !Outils.IsLRCopro(_RibbonParameters.SendMode);

            // The return envelope is recomputed on each call. It needs a return-envelope code and
            // is off for LRCopro, for the exact mode string "Digiposte" and for tracked letters.
            _RibbonParameters.UseEnveloppeRetour = (!string.IsNullOrEmpty(_RibbonParameters.EnveloppeRetourCode)) && (!Outils.IsLRCopro(_RibbonParameters.SendMode))
                && (_RibbonParameters.SendMode != "Digiposte") && (!Outils.IsLettreSuivie(_RibbonParameters.SendMode));

            // LRCopro forces the A4 C4 envelope, black and white and the fly-leaf, matching the
            // controls disabled above.
            if (Outils.IsLRCopro(_RibbonParameters.SendMode))
            {
                cboTypeEnveloppe.Text = "Grand format A4 (C4) - 4 feuilles min.";
                chkCouleur.Checked = false;
                chkFlyLeaf.Checked = true;
                _RibbonParameters.UseEnveloppeRetour = false;
            }
            else
            {
                // This reads the envelope text before the list is rebuilt below. Any envelope that
                // is not "Petit" has the fly-leaf box checked.
                if (!cboTypeEnveloppe.Text.Contains("Petit")) chkFlyLeaf.Checked = true;
            }

            if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode))
            {
                // For these registered modes PND handling is forced rather than left to the user:
                // on for LREL, off for the older registered mode.
                _RibbonParameters.GestionPND = Outils.IsLREL(_RibbonParameters.SendMode);
                if (Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    // LREL locks the envelope to DL single window in both the parameters and the
                    // combo box.
                    _RibbonParameters.EnveloppeType = "Petit format (DL) - Simple fenêtre";
                    cboTypeEnveloppe.Text = "Petit format (DL) - Simple fenêtre";
                    cboTypeEnveloppe.Enabled = false;
                }
                else
                {
                    cboTypeEnveloppe.Enabled = true;
                }

                // Registered modes accept only 3, 6 or 10 years of archiving. Any other value,
                // including "Aucun" or "11 ans", becomes "3 ans".
                if (_RibbonParameters.StandardArchivage != "3 ans" && _RibbonParameters.StandardArchivage != "6 ans" && _RibbonParameters.StandardArchivage != "10 ans")
                {
                    _RibbonParameters.StandardArchivage = "3 ans";
                }
                // Registered modes get a two-item envelope list without the double-window DL. A
                // selected double window is moved to single window just after.
                cboTypeEnveloppe.Items.Clear();
                RibbonDropDownItem itemCircuit1 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                itemCircuit1.Label = "Petit format (DL) - Simple fenêtre";
                cboTypeEnveloppe.Items.Add(itemCircuit1);
                RibbonDropDownItem itemCircuit2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                itemCircuit2.Label = "Grand format A4 (C4) - 4 feuilles min.";
                cboTypeEnveloppe.Items.Add(itemCircuit2);
                if (cboTypeEnveloppe.Text == "Petit format (DL) - Double fenêtre")
                {
                    cboTypeEnveloppe.Text = "Petit format (DL) - Simple fenêtre";
                }
            }
            else
            {
                // Invoice mode allows only "Aucun" or "11 ans" and turns any other duration into
                // "11 ans". Other modes turn "11 ans" back into "Aucun", so that duration never
                // outlives invoice mode.
                if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                {
                    if (_RibbonParameters.StandardArchivage != "Aucun" && _RibbonParameters.StandardArchivage != "11 ans")
                    {
                        _RibbonParameters.StandardArchivage = "11 ans";
                    }
                }
                else
                {
                    if (_RibbonParameters.StandardArchivage == "11 ans")
                    {
                        _RibbonParameters.StandardArchivage = "Aucun";
                    }
                }
                // Other modes get the full three-item list. ActiveDroits(true) relies on it when
                // it removes the item at index 2, the A4 C4 entry.
                cboTypeEnveloppe.Items.Clear();
                RibbonDropDownItem itemCircuit1 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                itemCircuit1.Label = "Petit format (DL) - Simple fenêtre";
                cboTypeEnveloppe.Items.Add(itemCircuit1);
                RibbonDropDownItem itemCircuit2 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                itemCircuit2.Label = "Petit format (DL) - Double fenêtre";
                cboTypeEnveloppe.Items.Add(itemCircuit2);
                RibbonDropDownItem itemCircuit3 = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                itemCircuit3.Label = "Grand format A4 (C4) - 4 feuilles min.";
                cboTypeEnveloppe.Items.Add(itemCircuit3);
            }
            // The fly-leaf box is usable only with a "Petit" envelope outside LRCopro, the same
            // condition the recap uses to list the address page.
            chkFlyLeaf.Enabled = !Outils.IsLRCopro(_RibbonParameters.SendMode) && cboTypeEnveloppe.Text.Contains("Petit");

            // Both combos are re-enabled first, so a previous action's lock does not persist when
            // the action changes.
            cboAction.Enabled = true;
            cboIdentification.Enabled = true;
            // Custom circuits and "Signer et envoyer" force no identification. Face-to-face forces
            // a handwritten signature. Both lock the combo.
            if (cboAction.Text == "Circuits personnalisés" || cboAction.Text == "Signer et envoyer")
            {
                cboIdentification.Text = "Aucun";
                cboIdentification.Enabled = false;
            }
            else if (cboAction.Text == "Face à face")
            {
                cboIdentification.Text = "Signature manuscrite";
                cboIdentification.Enabled = false;
            }
            ActiveDroits(false);
        }

        /// <summary>
        /// Digiposte counterpart of ActiveOption, driven by the Digiposte tab's own controls. It
        /// always switches the return envelope off and sets the pay-slip or "other" flags with
        /// their archive duration.
        /// </summary>
        public void ActiveOptionDigiposte()
        {
            chkFlyleafDigiposte.Enabled = cboTypeEnveloppeDigiposte.Text.Contains("Petit");
            _RibbonParameters.UseEnveloppeRetour = false;

            // Any mode text other than "digiposte - autres", compared case-insensitively, is
            // treated as the pay-slip flow with a fixed 50-year Digiposte archive.
            if (cboModeEnvoiDigiposte.Text.ToLower() != "digiposte - autres")
            {
                _RibbonParameters.DigipostePayList = true;
                _RibbonParameters.DigiposteOther = false;
                _RibbonParameters.DigiposteArchivage = "50 ans";
            }
            else
            {
                _RibbonParameters.DigipostePayList = false;
                _RibbonParameters.DigiposteOther = true;
                // The "other" flow takes its archive duration from the active parameter set, with
                // an empty string as the default.
                _RibbonParameters.DigiposteArchivage = _ParamDllActif.GetParametre(ParamName.ArchivageDigiposte, "", false);
            }

            // A non-"Petit" envelope always gets the fly-leaf checked, as in ActiveOption.
            if (!cboTypeEnveloppeDigiposte.Text.Contains("Petit")) chkFlyleafDigiposte.Checked = true;
            // "11 ans" is reserved for invoice mode, so it is reset here too.
            if (_RibbonParameters.StandardArchivage == "11 ans") _RibbonParameters.StandardArchivage = "Aucun";
        }

        /// <summary>
        /// Narrows the ribbon by the user's rights string. An empty or null Droits leaves
        /// everything unchanged. Each check is a substring test on the whole string. Enabled states
        /// are ANDed, so a right can disable a control but never re-enable one. With Initialisation
        /// true it also removes envelope and send-mode entries the user has no right to, which is
        /// meant to happen once.
        /// </summary>
        public void ActiveDroits(bool Initialisation)
        {
            if (!string.IsNullOrEmpty(Globals.ThisAddIn.Droits))
            {
                chkCouleur.Enabled = chkCouleur.Enabled && (Globals.ThisAddIn.Droits.Contains("PAPER_PRINT_COLOR"));
                chkRectoVerso.Enabled = chkRectoVerso.Enabled && (Globals.ThisAddIn.Droits.Contains("PAPER_PRINT_DUPLEX"));
                chkFlyLeaf.Enabled = chkFlyLeaf.Enabled && (Globals.ThisAddIn.Droits.Contains("PAPER_USE_FLY_LEAF"));

                if (Initialisation)
                {
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_USE_FLY_LEAF"))
                    {
                        // This removes whatever item is at index 2, so the list needs at least
                        // three items. Fewer would make the indexer throw. With the three-item
                        // list from ActiveOption it is the A4 C4 entry.
                        cboTypeEnveloppe.Items.Remove(cboTypeEnveloppe.Items[2]);
                    }
                    // Send modes are removed by their label, whatever their position in the list.
                    if ((!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_STANDARD")) && (!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_LETTRE_GRAND_COMPTE")))
                    {
                        // The standard class stays if either the standard right or the "grand
                        // compte" right is present.
                        RetireOptions(cboTypeLettre, l => l == "Courant (J+3)");
                    }
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_ECOPLI_GRAND_COMPTE"))
                    {
                        RetireOptions(cboTypeLettre, l => l == "Economique (J+4)");
                    }
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_POSTAGE_CLASS_RECOMMANDE"))
                    {
                        // Mode-type predicates from Outils are passed straight in, so every label
                        // that the predicate accepts is removed.
                        RetireOptions(cboTypeLettre, Outils.IsOldRecommandee);
                    }
                    if (!Globals.ThisAddIn.Droits.Contains("REALESTATE"))
                    {
                        RetireOptions(cboTypeLettre, Outils.IsLRCopro);
                    }
                    if (!Globals.ThisAddIn.Droits.Contains("PAPER_DIGITAL_ARCHIVING"))
                    {
                        RetireOptions(cboTypeLettre, Outils.IsZenrevioFacture);
                    }
                }
            }
        }

        /// <summary>
        /// Retire de la liste les choix dont le libellé répond à la règle.
        /// </summary>
        private void RetireOptions(RibbonComboBox Liste, Func<string, bool> Regle)
        {
            // ToList takes a snapshot of the matching items first, because removing from Items
            // while enumerating Items itself would break the enumeration. No match removes
            // nothing.
            foreach (RibbonDropDownItem Item in Liste.Items.Where(i => Regle(i.Label)).ToList())
                Liste.Items.Remove(Item);
        }

        /// <summary>
        /// Sends one electronic registered letter through the LRE web service, or only prepares it
        /// when PreparerEnvoi is set. On a missing e-mail or mobile number, or missing sender data,
        /// it sets Erreur to 1 and returns an object whose Message holds the error. Success leaves
        /// Erreur untouched.
        /// </summary>
        private RetourEnvoiCourrier LRE_TE(DestinataireCourrier Destinataire, EsycomFile FichierAEnvoyer, string RefInterne)
        {
            RetourEnvoiCourrier aRetourEnvoiCourrier = new RetourEnvoiCourrier();
            ZALLELOR.WebServicesWrapper.LreService.DestinataireCourrier aDestinataire = Utils.CopyDestinataireLRE(Destinataire);

            if (aDestinataire.DestAdrsLine1 != null)
            {
                // Names come from the first address line split on single spaces. One word gives
                // that word as the name and "." as the first name. Two words give name then first
                // name. Three or more give the second and third words, so "A B C" gives name B and
                // first name C, and anything after is dropped. Double spaces count as empty words.
                string[] MonNom = aDestinataire.DestAdrsLine1.Split(' ');
                switch (MonNom.Count())
                {
                    case 1:
                        aDestinataire.DestNom = MonNom[0];
                        aDestinataire.DestPrenom = ".";
                        break;
                    case 2:
                        aDestinataire.DestNom = MonNom[0];
                        aDestinataire.DestPrenom = MonNom[1];
                        break;
                    default:
                        aDestinataire.DestNom = MonNom[1];
                        aDestinataire.DestPrenom = MonNom[2];
                        break;
                }
            }
            // One missing value, e-mail or mobile, is enough to prompt. The wait form is closed
            // first so the message box is not hidden behind it.
            if (Utils.IsNull(aDestinataire.DestEmail, "") == "" || Utils.IsNull(aDestinataire.DestGSMNumber, "") == "")
            {
                Globals.ThisAddIn.StopWait(frm);
                System.Windows.Forms.Application.DoEvents();
                DialogResult CreerAdr = MessageBox.Show("Les informations d'adresse mail ou de n° de mobile n'ont pas été retrouvées pour le destinataire " + aDestinataire.DestNom + " " + aDestinataire.DestPrenom +
                    System.Environment.NewLine + "Souhaitez-vous les saisir manuellement ?", "courrier electronique recommandé", MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                if (CreerAdr == DialogResult.Yes)
                {
                    dlgSaisieMailetMobile dlgSaisieMail = new dlgSaisieMailetMobile();
                    dlgSaisieMail.lblCaptionDestinataire.Text = "Renseigner les coordonnées manquantes du destinataire";
                    dlgSaisieMail.ShowDialog();
                    // Both fields must be filled in the dialog. They then replace both stored
                    // values, even one that was already present.
                    if (dlgSaisieMail.txtMail.Text != "" && dlgSaisieMail.txtMobile.Text != "")
                    {
                        aDestinataire.DestEmail = dlgSaisieMail.txtMail.Text;
                        aDestinataire.DestGSMNumber = dlgSaisieMail.txtMobile.Text;
                    }
                    else
                    {
                        Erreur = 1;
                        aRetourEnvoiCourrier.Message = "Erreur : Les informations d'adresse mail ou de n° de mobile sont obligatoires pour un envoi électronique!";
                        return aRetourEnvoiCourrier;
                    }
                    dlgSaisieMail = null;
                }
                else
                {
                    Erreur = 1;
                    aRetourEnvoiCourrier.Message = "Erreur : Les informations d'adresse mail ou de n° de mobile sont obligatoires pour un envoi électronique!";
                    return aRetourEnvoiCourrier;
                }
                // The wait form is restarted only when entry succeeded. The error returns above
                // leave it closed.
                frm = Globals.ThisAddIn.StartWait("Envoi en cours. Veuillez patientez...");
                System.Windows.Forms.Application.DoEvents();
            }
            ZALLELOR.WebServicesWrapper.LreService.DestinataireCourrier MonDestinataireLrTe = new ZALLELOR.WebServicesWrapper.LreService.DestinataireCourrier();
            // A sender postal code is the one gate for the sender block. Without it nothing is
            // sent and the sender error is returned.
            if (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "", false).Length > 0)
            {
                MonDestinataireLrTe.DestEmail = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "", false);
                MonDestinataireLrTe.DestAdrsLine1 = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "", false);
                // Surname and first name are joined with a space, so two empty values give a
                // single space.
                MonDestinataireLrTe.DestAdrsLine2 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, "", false), "") + " " + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, "", false), "");
                MonDestinataireLrTe.DestAdrsLine3 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1, "", false), "");
                MonDestinataireLrTe.DestAdrsLine4 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2, "", false), "");
                MonDestinataireLrTe.DestAdrsLine5 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3, "", false), "");
                MonDestinataireLrTe.DestCity = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille, "", false);
                MonDestinataireLrTe.DestCP = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "", false);
            }
            else
            {
                Erreur = 1;
                aRetourEnvoiCourrier.Message = "Erreur : Les informations d'expéditeur sont obligatoires pour un envoi électronique !";
                return aRetourEnvoiCourrier;
            }
            // In preparation mode nothing is sent: the file and the internal reference are
            // returned so the caller can send them later, with MediaId set to "Zenrevio".
            if (Globals.ThisAddIn.PreparerEnvoi)
            {
                aRetourEnvoiCourrier.DocumentEnvoyer = FichierAEnvoyer;
                aRetourEnvoiCourrier.RequestID = RefInterne;
                aRetourEnvoiCourrier.MediaId = "Zenrevio";
                aRetourEnvoiCourrier.Message = "Votre envoi électronique est prêt à partir";
            }
            else
            {
                ZALLELOR.WebServicesWrapper.LreService.Authentification MonCompteAuth = new ZALLELOR.WebServicesWrapper.LreService.Authentification();
                MonCompteAuth.Login = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User, "", false);
                // Only the password lookup passes true as the third argument.
                MonCompteAuth.Password = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true);
                MonCompteAuth.UserName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName, "", false);

                ZALLELOR.WebServicesWrapper.LreService.EsycomFile FichierLre = new ZALLELOR.WebServicesWrapper.LreService.EsycomFile();
                FichierLre.FileName = FichierAEnvoyer.FileName;
                FichierLre.FileData = FichierAEnvoyer.FileData;
                ZALLELOR.WebServicesWrapper.LreService.LREService aLreWs = new ZALLELOR.WebServicesWrapper.LreService.LREService();
                // Only the first 32 characters of the file name are passed; shorter names are
                // passed whole.
                ZALLELOR.WebServicesWrapper.LreService.RetourEnvoiCourrier aRetour = aLreWs.EnvoiLRTE(MonCompteAuth, aDestinataire, MonDestinataireLrTe, FichierLre.FileData, FichierLre.FileName.Substring(0, Math.Min(32, FichierLre.FileName.Length)), true);

                // Only MediaId, Message, NbPage and RequestID are copied from the service result.
                aRetourEnvoiCourrier.MediaId = aRetour.MediaId;
                aRetourEnvoiCourrier.Message = aRetour.Message;
                aRetourEnvoiCourrier.NbPage = aRetour.NbPage;
                aRetourEnvoiCourrier.RequestID = aRetour.RequestID;
            }
            return aRetourEnvoiCourrier;
        }

        /// <summary>
        /// Looks for the background-page file named fondPage in the configured folder. It returns
        /// the folder path joined to the file name with a backslash. A missing folder, or no match,
        /// returns an empty string.
        /// </summary>
        private string RechercheFichierFondDePage(string fondPage)
        {
            string fondPageRetour = "";
            if (!Directory.Exists(_ParamDllActif.GetParametre(ParamName.DossierFondDePage, "", false)))
            {
                return fondPageRetour;
            }
            DirectoryInfo DossierFondPage = new DirectoryInfo(_ParamDllActif.GetParametre(ParamName.DossierFondDePage, "", false));
            foreach (FileInfo file in DossierFondPage.GetFiles())
            {

                // The comparison is exact and case-sensitive, against the name with its extension
                // removed. Replace drops every occurrence of the extension text, so "x.pdf"
                // becomes "x". A file with no extension is compared whole. The first match in
                // GetFiles order wins.
                if (fondPage == (file.Extension == "" ? file.Name : file.Name.Replace(file.Extension, "")))
                {
                    fondPageRetour = _ParamDllActif.GetParametre(ParamName.DossierFondDePage, "", false) + @"\" + file.Name;
                    break;
                }
            }
            return fondPageRetour;
        }

        /// <summary>
        /// Runs a send from the ribbon. It checks that an action is chosen and, for "Signer et
        /// envoyer pour signature", an identification. Then it lifts read-only protection, runs the
        /// transaction steps in order, shows the signature shapes again, and reports any exception
        /// in a message box instead of passing it on.
        /// </summary>
        private void btnBeginTransaction_Click(object sender, RibbonControlEventArgs e)
        {
            if (String.IsNullOrEmpty(cboAction.Text))
            {
                MessageBox.Show("L'action est obligatoire!", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (cboAction.Text == "Signer et envoyer pour signature" && Utils.IsNull(cboIdentification.Text, "Aucun") == "Aucun")
            {
                MessageBox.Show("Le moyen d'identification est obligatoire!", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The protection password is kept in the document property "Protection". A missing
            // value gives an empty password.
            string WorkingDoc = Utils.IsNull(Utils.ReadDocumentProperty("Protection"), "");
            // Word's Unprotect and Protect take the password as an object, and Unprotect by
            // reference, hence the boxed copy.
            object WorkingDocPassword = WorkingDoc;
            // The protection type is read once before any change, so the finally block restores
            // only what was there at the start. Other protection types are never touched.
            var currentProtectionType = Globals.ThisAddIn.Application.ActiveDocument.ProtectionType;
            try
            {
                // Enleve la protection du document le temps du traitement
                if (currentProtectionType == WdProtectionType.wdAllowOnlyReading)
                {
                    Globals.ThisAddIn.Application.ActiveDocument.Unprotect(ref WorkingDocPassword);
                }

                //Lancement de la transaction
                InitialiseRibbonParameters(sender);
                // Parameters have to be initialised from the clicked control before
                // LanceTransaction, and the Contralia end step runs on the same active document
                // afterwards.
                LanceTransaction();
                FinEnvoiContralia(Globals.ThisAddIn.Application.ActiveDocument);
                // Shapes whose name contains "Sign" get their outline shown, and shapes whose name
                // contains "Visuelle" get their fill shown.
                foreach (Microsoft.Office.Interop.Word.Shape oShp in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
                {
                    if (oShp.Name.Contains("Sign")) oShp.Line.Visible = Office.MsoTriState.msoTrue;
                    if (oShp.Name.Contains("Visuelle")) oShp.Fill.Visible = Office.MsoTriState.msoTrue;
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show("Erreur lors du traitement de l'envoi : " + Err.Message, "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Remet le mot de protection sur le document
                if (currentProtectionType == WdProtectionType.wdAllowOnlyReading)
                {
                    // The password is reset from WorkingDoc because the earlier by-reference
                    // Unprotect call could have replaced the boxed value.
                    WorkingDocPassword = WorkingDoc;
                    Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading, Password: WorkingDocPassword);
                }
            }
        }
    }
}
