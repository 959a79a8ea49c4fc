/*
 * Sends one document as a postal or electronic mail item through a web service and reports the
 * outcome to the ribbon's batch flow. SendZenrevio checks the recipient and reference, then either
 * hands electronic registered and copro modes to LRE_TE or builds a ParametresEnvoi from ribbon
 * and global sender settings. That request is submitted either through EnvoiCourrier's retry loop
 * or through a validation circuit. Failures go into the shared Erreur field, which FinEnvoi reads
 * to choose the closing dialog. AjoutLigneExcel appends one tracking row per item to
 * LstLigneSuivi, which FinEnvoi passes to InitialiseSuivi when it is not empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Microsoft.Office.Tools.Ribbon;
using System.Web.Services.Protocols;
using System.Drawing;
using ZALLELOR.WebServicesWrapper.ToolsService;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using Word = Microsoft.Office.Interop.Word;

namespace LorveVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Envoyer un courrier zenrevio à un destinataire à partir d'une PJ, d'un destinataire donné ainsi que d'une Reference interne
        /// </summary>
        private RetourEnvoiCourrier SendZenrevio(DestinataireCourrier Destinataire, EsycomFile FirstFiles, string RefInterne, string CampagneId)
        {
            // The result object is the only output: its Message text carries the outcome, and
            // every failure path sets a message starting with "Erreur" so callers can detect it by
            // text as well as through Erreur.
            RetourEnvoiCourrier Retour_Transaction = new RetourEnvoiCourrier();
            int nbpages = 0;
            string VentilationCode = _RibbonParameters.NomEnvoi;
            //Vérification informations d'adresses:
            if (String.IsNullOrEmpty(Utils.IsNull(Destinataire.DestAdrsLine1, "").Trim()) || String.IsNullOrEmpty(Utils.IsNull(Destinataire.DestCP, "")) && Utils.IsNull(Destinataire.DestPays, "FR") == "FR" || String.IsNullOrEmpty(Utils.IsNull(Destinataire.DestCity, "")))
            {
                Erreur = 2;
                Retour_Transaction.Message = "Erreur : les informations d'adresse du destinataire sont incomplètes!";
                return Retour_Transaction;
            }
            // An empty reference blocks only the Digiposte tab and the invoice mode; every other
            // mode goes on with it as given.
            if (string.IsNullOrEmpty(RefInterne))
            {
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    Erreur = 1;
                    Retour_Transaction.Message = "Erreur : La clé unique du destinataire est obligatoire pour Digiposte.";
                    return Retour_Transaction;
                }
                if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                {

                    Erreur = 1;
                    Retour_Transaction.Message = "Erreur : La référence de la facture est obligatoire pour Zenrevio Facture.";
                    return Retour_Transaction;
                }
            }
            // AttachedFiles takes an array, so the single document is wrapped in a one-element
            // array, and every later step reads element 0.
            EsycomFile[] FileToSend = new EsycomFile[1];
            FileToSend[0] = FirstFiles;
            // Electronic registered and copro sends are delegated whole to LRE_TE, which skips
            // page counting, envelope choice, sender building, prepare-only handling and the file
            // move below.
            if ((_RibbonParameters.SendMode.ToLower().Contains("courrier electronique recommandé") || _RibbonParameters.SendMode.ToLower().Contains("lcn copro")))
            {
                Retour_Transaction = LRE_TE(Destinataire, FileToSend[0], RefInterne);
            }
            else
            {
                // The page count is only reported back in prepare-only mode; the service request
                // itself does not carry it.
                nbpages = Utils.CountPageNo(FileToSend[0]);
                MlvEnvelopeType typeEnveloppe = TypeEnveloppe();
                MlvEnvelopeWindowType fenetre = MlvEnvelopeWindowType.C65_simple;
                // The double window is chosen when either the envelope text or the computed envelope
                // type asks for it, so both have to agree on single for C65_simple.
                if (_RibbonParameters.EnveloppeType.ToLower().Contains(C_DoubleFenetre) || typeEnveloppe == MlvEnvelopeType.Double_window)
                {
                    fenetre = MlvEnvelopeWindowType.C65_double;
                }
                else
                {
                    fenetre = MlvEnvelopeWindowType.C65_simple;
                }

                DestinataireCourrier Expediteur = new DestinataireCourrier();
                // A sender block is built only when the global sender postcode is set and the
                // flyleaf option or a registered, LREL, copro or invoice mode is on; in every
                // other case Expediteur is sent as null.
                if (!String.IsNullOrEmpty(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP)))
                {
                    if (_RibbonParameters.FlyLeaf || Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode) || Outils.IsLRCopro(_RibbonParameters.SendMode) || Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                    {
                        Expediteur.DestEmail = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail);
                        Expediteur.DestAdrsLine1 = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete);
                        // Name line is "Nom Prenom" joined by a space, so two empty parameters
                        // still give a single space rather than an empty line.
                        Expediteur.DestAdrsLine2 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom), "") + " " + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom), "");
                        Expediteur.DestAdrsLine3 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1), "");
                        Expediteur.DestAdrsLine4 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2), "");
                        Expediteur.DestAdrsLine5 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3), "");
                        Expediteur.DestCity = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille);
                        Expediteur.DestCP = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP);
                    }
                    else
                        Expediteur = null;
                }
                else
                {
                    Expediteur = null;
                }
                try
                {
                    if (Globals.ThisAddIn.PreparerEnvoi)
                    {
                        // Prepare-only mode fills the result from local data and makes no service
                        // call, so the file is neither moved nor deleted here.
                        Retour_Transaction.DocumentEnvoyer = FileToSend[0];
                        Retour_Transaction.NbPage = nbpages;
                        Retour_Transaction.RequestID = RefInterne;
                        Retour_Transaction.MediaId = "Zenrevio";
                        Retour_Transaction.Message = "votre envoi est prêt à partir";
                        if (Outils.IsZenrevioFacture(_RibbonParameters.SendMode))
                        {
                            // For invoices, a recipient email means electronic delivery and no
                            // email means paper delivery; only the message text differs.
                            if (!string.IsNullOrEmpty(Destinataire.DestEmail))
                            {
                                Retour_Transaction.Message = "votre envoi facture dématérialisée est prêt à partir.";
                            }
                            else
                            {
                                Retour_Transaction.Message = "votre envoi facture papier est prêt à partir.";
                            }
                        }
                    }
                    else
                    {
                        // The 0 passed to ArchivageEnMois sits in the same position where the
                        // Digiposte call below passes 600.
                        ParametresEnvoi Params = new ParametresEnvoi()
                        {
                            AttachedFiles = FileToSend,
                            Destinataire = Destinataire,
                            Expediteur = Expediteur,
                            ArchivageStandard = dll.ArchivageEnMois(_RibbonParameters.StandardArchivage, 0),
                        };

                        // Digiposte configuration
                        if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                        {
                            Params.TypeCourrier = ComMediaType.Digiposte;
                            // DestinataireCourrier is a reference type (Expediteur can be null),
                            // so this also sets ExternalID on the caller's Destinataire object.
                            Params.Destinataire.ExternalID = RefInterne; // Digiposte need unique id for 
                            Params.ArchivageDigiposte = dll.ArchivageEnMois(_RibbonParameters.DigiposteArchivage, 600);
                            // The DigiposteOther flag picks between the two deposit type strings
                            // the service receives.
                            if (_RibbonParameters.DigiposteOther)
                                Params.DepositType = "BRIEFING_NOTE";
                            else
                                Params.DepositType = "PAYSLIP";
                            // Mode d'envoi de courrier complémentaire lors d'un dépot en courrier mixte
                            if (string.IsNullOrEmpty(_RibbonParameters.SendMode))
                            {
                                // With no send mode chosen, the complementary class used for mixed
                                // deposits is plain J+3 mail; otherwise it is derived from the
                                // send mode text.
                                Params.ModeEnvoiComplementaire = MlvPostageClass.Courant_J_3; // sans RAR ou facture
                            }
                            else
                            {
                                Params.ModeEnvoiComplementaire = Outils.ClassCourrier(_RibbonParameters.SendMode);
                            }
                        }
                        else
                        {
                            Params.TypeCourrier = ComMediaType.Email;
                        }

                        Params.GestionPND = _RibbonParameters.GestionPND;
                        // For example, a 40-character reference sends only its first 32
                        // characters, and a note about the truncation is added to the result after
                        // the call.
                        Params.RefInterne = RefInterne.Length > 32 ? RefInterne.Substring(0, 32) : RefInterne;
                        Params.TypeEnveloppe = typeEnveloppe;
                        Params.ModeEnvoi = (int?)Outils.GetEnumValueFromSendingMode(_RibbonParameters.SendMode);
                        Params.GestionARElectronique = _RibbonParameters.ElectronicAR;
                        if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode) || Outils.IsLRCopro(_RibbonParameters.SendMode) || Outils.IsZenrevioFacture(_RibbonParameters.SendMode) || ActiveTab == ThisAddIn.ParametersType.Digiposte)
                        {
                            // These modes take the notification address from the active parameter
                            // set; all others use the address typed in the ribbon.
                            Params.NotificationEmail = _ParamDllActif.GetParametre(ParamName.NotificationMail);
                        }
                        else
                        {
                            Params.NotificationEmail = _RibbonParameters.EmailNotification;
                        }

                        if (Outils.IsLREL(_RibbonParameters.SendMode))
                        {
                            // LREL cannot go out without a notification address, so the method
                            // stops here with code 1 before any service call.
                            if (string.IsNullOrWhiteSpace(Params.NotificationEmail))
                            {
                                Erreur = 1;
                                Retour_Transaction.Message = "Erreur : L'adresse e-mail de notification est obligatoire pour cet envoi.";
                                return Retour_Transaction;
                            }
                            // For LREL, the electronic receipt flag follows the send mode text:
                            // any mode name containing the letters "ar" turns it on. PND handling
                            // then comes from the electronic PND option instead of the paper one
                            // set above.
                            Params.GestionARElectronique = _RibbonParameters.SendMode?.ToLower()?.Contains("ar") ?? false;
                            Params.GestionPND = _RibbonParameters.ElectronicPND;
                        }
                        Params.ReferenceToPrintEnabled = _RibbonParameters.PrintCustomerRef;
                        Params.ClassePapier = Outils.ClassCourrier(_RibbonParameters.SendMode); //non obligatoire
                        Params.Fenetre = fenetre;
                        Params.RectoVerso = _RibbonParameters.RectoVerso;
                        Params.FlyLeaf = _RibbonParameters.FlyLeaf;
                        Params.Couleur = _RibbonParameters.Color;
                        Params.CodeVentilation = VentilationCode;
                        // Convert.ToDateTime parses with the current culture; a null string gives
                        // DateTime.MinValue, while unparsable text throws and ends in the outer
                        // catch.
                        Params.DateProduction = Convert.ToDateTime(_RibbonParameters.ProductionDate);
                        Params.ShrinkPage = true; //valeur qui non utilisée par les sous traitant
                        Params.ShrinkPageRenseigner = true; //valeur qui non utilisée par les sous traitant
                        if (_RibbonParameters.UseEnveloppeRetour && !Outils.IsLREL(_RibbonParameters.SendMode))
                        {
                            // A return envelope is never attached to LREL, which has no paper
                            // envelope.
                            Params.ReturnEnvelopeRef = _RibbonParameters.EnveloppeRetourCode;
                        }

                        Params.CampagneId = CampagneId; //permet de valider l'envoi au sous traitant et le différe au plus tôt.

                        // This branch needs an exact, case-insensitive match on "zenrevio facture".
                        // Other invoice variants accepted by IsZenrevioFacture skip the email
                        // subject, footer and fallback mode set here.
                        if (_RibbonParameters.SendMode.ToLower() == "zenrevio facture")
                        {
                            Params.EmailReply = _ParamDllActif.GetParametre(ParamName.NotificationMail);
                            // The fallback subject and footer are built from the sender company
                            // name and are used only when the parameter is exactly an empty
                            // string.
                            Params.MsgObject = (_ParamDllActif.GetParametre(ParamName.ObjetMailZenrevioFacture) != "") ? _ParamDllActif.GetParametre(ParamName.ObjetMailZenrevioFacture) : "Service de facturation de " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete);
                            Params.EmailFooter = (_ParamDllActif.GetParametre(ParamName.SignatureMailZenrevioFacture) != "") ? _ParamDllActif.GetParametre(ParamName.SignatureMailZenrevioFacture) : "Envoi de facture dématérialisée de " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete);
                            // With no complementary mode configured, invoices that cannot be sent
                            // electronically fall back to "courant (j+3)".
                            if (string.IsNullOrEmpty(_ParamDllActif.GetParametre(ParamName.ModeEnvoiComplementaire)))
                            {
                                Params.ModeEnvoiComplementaire = Outils.ClassCourrier("courant (j+3)");

                            }
                            else
                            {
                                Params.ModeEnvoiComplementaire = Outils.ClassCourrier(_ParamDllActif.GetParametre(ParamName.ModeEnvoiComplementaire));
                            }
                        }
                        // The service proxy is disposed when this block ends, so the result and
                        // the file handling below must complete inside it.
                        using (ToolsService BelveVikSW = ToolsService.Create())
                        {
                            string sFile = DossierEnvoyer + "\\" + FileToSend[0].FileName;
                            // "Aucun" or an empty selection means a direct send with retries; any
                            // other circuit name starts a validation circuit instead.
                            if (Utils.IsNull(cboCircuits.Text, "Aucun") == "Aucun")
                            {
                                Retour_Transaction = EnvoiCourrier(co, Params, BelveVikSW);
                            }
                            else
                            {
                                // The circuit path reads the automatic-send flag from the active
                                // parameter set and passes the full file path and the send name to
                                // LanceCircuit.
                                Params.EnvoiAutomatique = _ParamDllActif.GetBooleanParametre(ParamName.EnvoiAutomatique);
                                ScenarioContralia[] CircuitContralia = SelectionneCircuit();
                                Retour_Transaction = BelveVikSW.LanceCircuit(co, CircuitContralia, Params, sFile, _RibbonParameters.NomEnvoi);
                            }

                            // Compares the untruncated reference, so the note appears exactly when
                            // the 32-character cut above was applied.
                            if (RefInterne.Length > 32)
                            {
                                Retour_Transaction.InformationComplementaire = Retour_Transaction.InformationComplementaire + Environment.NewLine + "La référence interne a été tronquée à 32 caractères.";
                            }
                            // Any message containing "erreur" in any letter case counts as a
                            // failure; the file is then left in DossierAEnvoyer.
                            if (Retour_Transaction.Message.ToLower().Contains("erreur"))
                            {
                                Erreur = 1;
                            }
                            else
                            {
                                // A kept file is moved to DossierEnvoyer; one that cannot be
                                // moved stays in DossierAEnvoyer and the result says so. Only a
                                // file that is not kept is deleted.
                                if (EnregistreFichier || Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                                {
                                    try
                                    {
                                        if (File.Exists(DossierAEnvoyer + "\\" + FileToSend[0].FileName))
                                        {
                                            File.Move(DossierAEnvoyer + "\\" + FileToSend[0].FileName, DossierEnvoyer + "\\" + FileToSend[0].FileName);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Retour_Transaction.InformationComplementaire = Retour_Transaction.InformationComplementaire + Environment.NewLine + "Le fichier n'a pas pu être déplacé dans le dossier des envois : " + ex.Message;
                                    }
                                }
                                else if (File.Exists(DossierAEnvoyer + "\\" + FileToSend[0].FileName))
                                    File.Delete(DossierAEnvoyer + "\\" + FileToSend[0].FileName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception raised while building or sending becomes an "Erreur : "
                    // message rather than propagating to the batch loop.
                    Retour_Transaction.Message = "Erreur : " + ex.Message;
                }
            }
            return Retour_Transaction;
        }

        /// <summary>
        /// Calls EnvoiCourrierSansRetourFichierV3 and retries in two separate ways. An error
        /// message naming the provider or the server triggers up to two more calls after 5-second
        /// pauses. A thrown exception triggers another chain of up to two more attempts, also 5
        /// seconds apart.
        /// </summary>
        private RetourEnvoiCourrier EnvoiCourrier(Authentification co, ParametresEnvoi Params, ToolsService BelveVikSW)
        {
            RetourEnvoiCourrier res = new RetourEnvoiCourrier();
            try
            {
                // The proxy's UserAgent is set before each send through this method.
                BelveVikSW.UserAgent = "Mozilla/5.0";
                res = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                if (res.Message.ToUpper().Contains("ERREUR"))
                {
                    // Only messages mentioning PROVIDER, FOURNISSEUR, SERVER or SERVEUR are
                    // retried; any other error message is returned after the first call.
                    if (res.Message.ToUpper().Contains("PROVIDER") || res.Message.ToUpper().Contains("FOURNISSEUR") || res.Message.ToUpper().Contains("SERVER") || res.Message.ToUpper().Contains("SERVEUR"))
                    {
                        // Thread.Sleep blocks the calling thread for the full 5 seconds before
                        // each retry.
                        Thread.Sleep(5000);
                        res = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                        if (res.Message.ToUpper().Contains("ERREUR"))
                        {
                            if (res.Message.ToUpper().Contains("PROVIDER") || res.Message.ToUpper().Contains("FOURNISSEUR") || res.Message.ToUpper().Contains("SERVER") || res.Message.ToUpper().Contains("SERVEUR"))
                            {
                                Thread.Sleep(5000);
                                res = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                                if (res.Message.ToUpper().Contains("ERREUR"))
                                {
                                    if (res.Message.ToUpper().Contains("PROVIDER") || res.Message.ToUpper().Contains("FOURNISSEUR") || res.Message.ToUpper().Contains("SERVER") || res.Message.ToUpper().Contains("SERVEUR"))
                                    {
                                        // Replace is case-sensitive, so the attempt count is added
                                        // only when the message contains exactly "Erreur".
                                        res.Message = res.Message.Replace("Erreur", "Erreur après 3 tentatives");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception at any point in the try block, including during a message-driven
                // retry, lands here and starts a new chain of attempts.
                _log.Error("Echec 1ère tentative d'envoi :", ex);
                try
                {
                    Thread.Sleep(5000);
                    res = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                }
                catch (Exception ex2)
                {
                    _log.Error("Echec 2nd tentative d'envoi :", ex2);
                    try
                    {
                        Thread.Sleep(5000);
                        res = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                    }
                    catch (Exception ex3)
                    {
                        _log.Error("Echec 3ème tentative d'envoi :", ex3);
                        // After the third failed attempt in this chain, res is the object from the
                        // last successful assignment, or the fresh one from the start, with its
                        // Message overwritten.
                        res.Message = "Erreur après 3 tentatives : " + ex3.Message;
                    }
                }
            }
            return res;
        }

        private void FinEnvoi(Word.Document WordEnCours)
        {
            // Code 4 ends the batch silently: no tracking file and no dialog.
            if (Erreur == 4)
                return;
            // Tracking rows added by AjoutLigneExcel are handed to InitialiseSuivi only when at
            // least one exists.
            if (LstLigneSuivi.Count() > 0)
            {
                InitialiseSuivi(WordEnCours);
            }
            // Brings the host application forward and lets pending window messages run before the
            // dialog opens.
            Globals.ThisAddIn.Application.Activate();
            Application.DoEvents();
            switch (Erreur)
            {
                case 1:
                    // Code 1 covers rule and send failures, as set by SendZenrevio, and then opens
                    // the tracking status through GetStatutCourrier.
                    MessageBox.Show("Zenrevio vous informe que certains plis ne sont pas conformes aux règles d’envoi, nous vous invitons à consulter le fichier de suivi.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    GetStatutCourrier();
                    break;
                case 2:
                    // Code 2 comes from the address check in SendZenrevio; the dialog points to
                    // the mail-merge field mapping before the status opens.
                    MessageBox.Show("Zenrevio Office a recensé des erreurs sur les informations d'adresse. " + Environment.NewLine + "Si votre envoi est lié à un publipostage :" + Environment.NewLine + "     - Assurez-vous d'avoir ajouté un bloc adresse !" + Environment.NewLine + "     - Vérifiez la liaison des informations de vos données en cliquant sur le bouton 'Faire correspondre les champs' de l'onglet 'PUBLIPOSTAGE' !" + Environment.NewLine + "Le fichier de suivi des envois préparés va s'ouvrir.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    GetStatutCourrier();
                    break;
                case 3:
                    // Code 3 shows the text stored in retour, or a generic message when
                    // Utils.IsNull replaces it.
                    MessageBox.Show(Utils.IsNull(retour, "Erreur inconnue ! Veuillez contacter le Service Client Zenrevio au 01 23 45 67 89 (service gratuit + prix d’appel)."), "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                default:
                    // Success wording depends on the mode: prepare-only opens the status view, a
                    // circuit send points to the circuit tracking button, and a direct send points
                    // to the send tracking button.
                    if (Globals.ThisAddIn.PreparerEnvoi)
                    {
                        MessageBox.Show("Les envois ont été préparés avec succès. Le fichier de suivi des envois préparés va s'ouvrir.", "Zenrevio Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        GetStatutCourrier();
                    }
                    else
                    {
                        if (Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                        {
                            MessageBox.Show("Le circuit de validation a été lancé avec succès. Vous pouvez suivre ce circuit en cliquant sur le bouton «\u00A0Suivre\u00A0».", "Confirmation d’envoi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Les envois ont été pris en compte avec succès. Vous pouvez visualiser les résultats en cliquant sur le bouton «\u00A0Suivi des envois\u00A0».", "Confirmation d’envoi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Appends one tracking row for a single mail item, copying the recipient's address,
        /// contact and SIRET fields along with the result, reference, page count and comment.
        /// </summary>
        public void AjoutLigneExcel(InfoEnvoi Courrier, string Resultat, string RefInterne, string Affranchissement, int NbPage, string Commentaire)
        {
            LigneSuivi tLigne;
            // Array.Resize copies the array into one a slot longer on every call, and the new row
            // is written into its last index.
            int i = LstLigneSuivi.Length + 1;
            Array.Resize(ref LstLigneSuivi, i);
            tLigne = new LigneSuivi();
            tLigne.adrs1 = Courrier.Destinataire.DestAdrsLine1;
            tLigne.adrs2 = Courrier.Destinataire.DestAdrsLine2;
            tLigne.adrs3 = Courrier.Destinataire.DestAdrsLine3;
            tLigne.adrs4 = Courrier.Destinataire.DestAdrsLine4;
            tLigne.adrs5 = Courrier.Destinataire.DestAdrsLine5;
            tLigne.CP = Courrier.Destinataire.DestCP;
            tLigne.Ville = Courrier.Destinataire.DestCity;
            tLigne.Pays = Courrier.Destinataire.DestPays;
            tLigne.Email = Courrier.Destinataire.DestEmail;
            tLigne.Mobile = Courrier.Destinataire.DestGSMNumber;
            tLigne.RecipientSiret = Courrier.RecipientSiret;
            // The file path is shown only when the file is kept, when sending was prepare-only, or
            // when the result is an error; in other cases the file is deleted after sending, so
            // the column says it was not saved.
            if (EnregistreFichier || Globals.ThisAddIn.PreparerEnvoi || Resultat.ToLower().Contains("erreur"))
            {
                // "Erreur" in FullPathPdf marks a PDF that was never produced, so no path is shown
                // even when one would otherwise be listed.
                if (Courrier.FullPathPdf != "Erreur")
                {
                    tLigne.Fichier = Courrier.FullPathPdf;
                }
                else
                {
                    tLigne.Fichier = "Non enregistré";
                }
            }
            else
            {
                tLigne.Fichier = "Non enregistré";
            }
            tLigne.Resultat = Resultat;
            tLigne.Commentaire = Commentaire;
            tLigne.RefInterne = RefInterne;
            // The postage code is stored in translated form through dll.TraduireAffranchissement
            // rather than as the raw value passed in.
            tLigne.Affranchissement = dll.TraduireAffranchissement(Affranchissement);
            tLigne.NbPage = NbPage;
            LstLigneSuivi[i - 1] = tLigne;
        }
    }
}
