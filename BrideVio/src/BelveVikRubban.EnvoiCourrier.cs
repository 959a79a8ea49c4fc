/*
 * Checks that the worksheet is set up for mailing, then builds the PDF for one recipient and sends
 * it by e-mail, by post or through a signature circuit. ControlParamCourrier is the check to run
 * beforehand: it validates the title-row parameter and the result columns. SendZenrevio then works
 * through three stages. It fills the shared pdfs object and calls dll.ContruitPdfAEnvoyer. It
 * replaces the caller's Files array with the built PDF. It then assembles a ParametresEnvoi from
 * _RibbonParameters and the parameter stores. Dispatch goes to the mail service, to EnvoiCourrier
 * with its retries, or to a circuit, and the PDF file is then moved or deleted. Failures from the
 * PDF stage onward are reported through RetourEnvoiCourrier.Message as text starting with
 * "Erreur".
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using ZALLELOR.WebServicesWrapper.ToolsService;
using ZALLELOR.ClassLibrary;
using ZALLELOR.MOFDll;
using Microsoft.VisualBasic.FileIO;
using System.Reflection.Emit;
using log4net;


namespace BrideVio
{
    public partial class BelveVikRubban
    {
        /// <summary>
        /// Returns an empty string when the sheet is ready, otherwise the first French error
        /// message found. Signature runs need only the result, error, file and page-count columns.
        /// Other runs also need reference, postage and e-mail columns, plus matricule and Digiposte
        /// id on the Digiposte tab.
        /// </summary>
        public string ControlParamCourrier(bool IsSignature)
        {
            //0) Controle des paramètres!
            NumLigne = _ParamDllActif.GetParametre(ParamName.ZenrevioLigneTitre, "");
            // Utils.IsNull maps null to "", so a missing parameter and an empty one both stop
            // here.
            if (Utils.IsNull(NumLigne, "") == "")
            {
                return "Le paramètre de la ligne des titres doit-être renseigné !";
            }
            int a;
            // Int32.TryParse with default styles accepts surrounding spaces and a sign, so " 12"
            // and "-3" pass while "12a" fails; the parsed value itself is not used.
            if (!Int32.TryParse(NumLigne, out a))
            {
                return "Le paramètre de la ligne des titres doit-être numérique!";
            }

            //On controle que les colonnes de retour sont en place!

            ColonneResultat();
            ColonneLastErreur();
            ColonneFichier();
            ColonneNbPage();
            if (!IsSignature)
            {
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    ColonneMatricule();
                    ColonneIdDigiposte();
               }

                ColonneRefCourrier();
                ColonneAffranchissement();
                ColonneEmail();
            }
            // This test runs only after every column method has been called, so Resultat still
            // being empty is what signals that no result column exists.
            if (Resultat == "")
            {
                return "La colonne d'affichage des retours doit-être créée!";
            }
            return "";
        }
        /// <summary>
        /// Files is passed by ref: on success of the PDF stage the caller's array becomes a single
        /// EsycomFile holding the built PDF. RefInterne is the internal reference, truncated to 32
        /// characters when sent. CampagneId is copied into the send parameters unchanged.
        /// </summary>
        public RetourEnvoiCourrier SendZenrevio(DestinataireCourrier Destinataire, ref EsycomFile[] Files, string RefInterne, string LigneEnCours, string CampagneId = "")
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();

            string NomDossierFichierAEnvoyer = "";
            int Ligne = 0;
            MlvEnvelopeType TypeEnveloppeCourrier;
            DestinataireCourrier Expediteur;
            MlvEnvelopeWindowType Fenetre;

            try
            {
                // An empty reference is refused only for Digiposte and Maileva Facture; other
                // modes continue with it.
                if (string.IsNullOrEmpty(RefInterne))
                {
                    if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                    {
                        Retour.Message = "Erreur : La clé unique du destinataire est obligatoire pour Digiposte.";
                        return Retour;
                    }
                    else if (Outils.IsMailevaFacture(_RibbonParameters.SendMode))
                    {
                        Retour.Message = "Erreur : La référence de la facture est obligatoire pour Maileva Facture.";
                        return Retour;
                    }
                }

                EsycomFile[] FilesTemp = new EsycomFile[0];
                foreach (EsycomFile oFile in Files)
                {
                    int Size = FilesTemp.Count();
                    System.Array.Resize<EsycomFile>(ref FilesTemp, Size + 1);
                    Files.SetValue(oFile, Size);
                }

                // The PDF is read from the DossierAEnvoyer folder under the first file's name, and
                // the same path is later moved or deleted. Files[0] requires at least one file.
                NomDossierFichierAEnvoyer = _ParamDllActif.GetParametre(ParamName.DossierAEnvoyer, "") + "\\" + Files[0].FileName;

                ZALLELOR.ClassLibrary.InfoEnvoi[] MyInfoEnvoi = new ZALLELOR.ClassLibrary.InfoEnvoi[1];
                MyInfoEnvoi[0] = new ZALLELOR.ClassLibrary.InfoEnvoi();
                MyInfoEnvoi[0].Destinataire = Destinataire;
                MyInfoEnvoi[0].FullPathPdf = NomDossierFichierAEnvoyer;
                // pdfs is a shared member, so every setting below overwrites whatever the previous
                // send left in it.
                pdfs.InfoPdfs = MyInfoEnvoi;

                // A null background setting counts as "Aucun", and the comparison ignores case, so
                // "AUCUN" also means no background.
                if (Utils.IsNull(_RibbonParameters.BackgroundPage, "Aucun").ToLower() != "aucun")
                {
                    pdfs.FondDePage = RechercheFichierFondDePage(_RibbonParameters.BackgroundPage);
                }

                pdfs.InsertFondPageInFirstPage = _RibbonParameters.BackgroundPageOnlyInFirstPage;

                pdfs.RectoVerso = _RibbonParameters.RectoVerso;

                // Without file data the insert page is cleared, so a page from an earlier send is
                // not reused.
                if (_RibbonParameters.PageToInsert.FileData != null)
                {
                    pdfs.PageToInsert = _RibbonParameters.PageToInsert;
                    pdfs.InsertOu = _RibbonParameters.PageToInsertWhere;
                }
                else
                    pdfs.PageToInsert = null;

                pdfs.Annexes = Globals.ThisAddIn.GlobalFiles;
                pdfs.AnnexeDevant = _RibbonParameters.AnnexInFront;

                pdfs.IndexFichier = 1;
                bool IsThreated = false;
                bool UseAnotherMethodeFilePath = true;
                // The built PDF is expected at NomDossierFichierAEnvoyer, because the next lines
                // read it back from that path.
                dll.ContruitPdfAEnvoyer(pdfs, IsThreated, UseAnotherMethodeFilePath);

                // The attachments are replaced by one entry carrying the PDF bytes and its bare
                // file name, so the services receive only the assembled document.
                EsycomFile oFile2 = new EsycomFile();
                oFile2.FileData = Utils.FileToByteArray(NomDossierFichierAEnvoyer);
                oFile2.FileName = Path.GetFileName(NomDossierFichierAEnvoyer);
                int size2 = System.Linq.Enumerable.Count(Files);
                Array.Clear(Files, 0, size2);
                Array.Resize(ref Files, 1);
                Files.SetValue(oFile2, 0);
            }
            catch (Exception ex2)
            {
                // Any exception in the PDF stage, whatever its cause, is logged and reported with
                // this same file-in-use message.
                Retour.Message = "Erreur : Le fichier pdf est en cours d’utilisation sur votre ordinateur. Merci de bien vouloir le fermer pour procéder à l’envoi.";
                _log.Error("Erreur lors du traitement du PDF!", ex2);
                return Retour;
            }

            if (System.Linq.Enumerable.Count(Files) == 0)
            {
                Retour.Message = "Erreur : Aucun fichier n'est joint à votre envoi.";
                return Retour;
            }

            TypeEnveloppeCourrier = TypeEnveloppe(Ligne);
            // The sender is filled only when a sender postcode is configured and a flyleaf or a
            // registered-type mode is used; otherwise Expediteur is null.
            Expediteur = new DestinataireCourrier();
            if (Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "").Length > 0)
            {
                //On ne met l'expéditeur que si on met le livret ou si c'est en recommandée!
                if (_RibbonParameters.FlyLeaf == true || (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode) || Outils.IsLRCopro(_RibbonParameters.SendMode) || Outils.IsMailevaFacture(_RibbonParameters.SendMode)))
                {
                    Expediteur.DestEmail = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpMail, "");
                    Expediteur.DestAdrsLine1 = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "");
                    // The surname and first name are joined with one space, so two empty values
                    // give a line of " ".
                    Expediteur.DestAdrsLine2 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpNom, ""), "") + " " + Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpPrenom, ""), "");
                    Expediteur.DestAdrsLine3 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr1, ""), "");
                    Expediteur.DestAdrsLine4 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr2, ""), "");
                    Expediteur.DestAdrsLine5 = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpAdr3, ""), "");
                    Expediteur.DestCity = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpVille, "");
                    Expediteur.DestCP = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpCP, "");

                }
                else
                    Expediteur = null;
            }
            else
                Expediteur = null;

            #region Gestion de l'enveloppe
            Fenetre = new MlvEnvelopeWindowType();
            // EnveloppeType is lowercased before the substring test, so C_DoubleFenetre can only
            // match if it is lowercase. An s64x114 envelope always gets a double window.
            if (_RibbonParameters.EnveloppeType.ToLower().Contains(C_DoubleFenetre) || TypeEnveloppeCourrier == MlvEnvelopeType.s64x114)
                Fenetre = MlvEnvelopeWindowType.double_window;
            else
                Fenetre = MlvEnvelopeWindowType.single_window;
            #endregion Gestion de l'enveloppe
            // Vérification du compte d'accès à Maileva

            if (Utils.IsNull(co.Login, "") == "")
            {
                co.Login = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.User, "");
                co.Password = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.Pwd, "", true);
                co.UserName = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.UserName, "");
            }

            try
            {
                #region Envoi du courrier
                ParametresEnvoi Params = new ParametresEnvoi();
                Params.AttachedFiles = Files;
                Params.Destinataire = Utils.CopyDestinataire(Destinataire);
                Params.Expediteur = Expediteur;

                // Archiving months come from dll.ArchivageEnMois. The Digiposte value passes a
                // different second argument from the standard one.
                Params.ArchivageStandard = dll.ArchivageEnMois(_RibbonParameters.StandardArchivage, 0);

                // For Digiposte the reference becomes the recipient's ExternalID. The deposit type
                // depends on DigiposteOther, and an empty send mode falls back to priority mail
                // for the complementary mode.
                if (ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    Params.TypeCourrier = ComMediaType.digiposte;
                    Params.Destinataire.ExternalID = RefInterne;
                    Params.ArchivageDigiposte = dll.ArchivageEnMois(_RibbonParameters.DigiposteArchivage, 600);
                    if (_RibbonParameters.DigiposteOther)
                        Params.DepositType = "BRIEFING_NOTE";
                    else
                        Params.DepositType = "PAYSLIP";
                    if (String.IsNullOrEmpty(_RibbonParameters.SendMode))
                        Params.ModeEnvoiComplementaire = MlvPostageClass.courrier_prioritaire;
                    else
                        Params.ModeEnvoiComplementaire = Outils.ClassCourrier(_RibbonParameters.SendMode);
                }
                else
                {

                    Params.TypeCourrier = ComMediaType.postal;
                }
                Params.GestionPND = _RibbonParameters.GestionPND;
                // Example: a 40-character reference is sent as its first 32 characters, and a note
                // about the truncation is added to the result after dispatch.
                Params.RefInterne = RefInterne.Length > 32 ? RefInterne.Substring(0, 32) : RefInterne;
                Params.ModeEnvoi = (int?)Outils.GetEnumValueFromSendingMode(_RibbonParameters.SendMode);
                Params.GestionARElectronique = _RibbonParameters.ElectronicAR;
                // Registered-type modes and Digiposte take the notification address from the
                // active parameters, not from the ribbon field.
                if (Outils.IsOldRecommandee(_RibbonParameters.SendMode) || Outils.IsLREL(_RibbonParameters.SendMode) || Outils.IsLRCopro(_RibbonParameters.SendMode) || Outils.IsMailevaFacture(_RibbonParameters.SendMode) || ActiveTab == ThisAddIn.ParametersType.Digiposte)
                {
                    Params.NotificationEmail = _ParamDllActif.GetParametre(ParamName.NotificationMail, "");
                }
                else
                {
                    Params.NotificationEmail = _RibbonParameters.EmailNotification;
                }
                if (Outils.IsLREL(_RibbonParameters.SendMode))
                {
                    if (string.IsNullOrWhiteSpace(Params.NotificationEmail))
                    {
                        Retour.Message = "Erreur : L'adresse e-mail de notification est obligatoire pour cet envoi.";
                        return Retour;
                    }
                    Params.GestionARElectronique = _RibbonParameters.SendMode?.ToLower()?.Contains("ar") ?? false;
                    Params.GestionPND = _RibbonParameters.ElectronicPND;
                }
                    

                Params.ReferenceToPrintEnabled = _RibbonParameters.PrintCustomerRef;
                Params.TypeEnveloppe = TypeEnveloppeCourrier;
                Params.ClassePapier = Outils.ClassCourrier(_RibbonParameters.SendMode);
                Params.Fenetre = Fenetre;
                Params.RectoVerso = _RibbonParameters.RectoVerso;
                Params.FlyLeaf = _RibbonParameters.FlyLeaf;
                Params.Couleur = _RibbonParameters.Color;
                Params.CodeVentilation = _RibbonParameters.NomEnvoi;
                // An unparseable production date throws here and is turned into an "Erreur : "
                // message by the catch at the end.
                Params.DateProduction = Convert.ToDateTime(_RibbonParameters.ProductionDate);
                Params.ShrinkPage = _RibbonParameters.AjoutMarge;
                Params.ShrinkPageRenseigner = true;

                //On prend la valeur par défaut posée sur la page de paramétrage
                if (_RibbonParameters.UseEnveloppeRetour == true && !Outils.IsLREL(_RibbonParameters.SendMode))
                    Params.ReturnEnvelopeRef = _RibbonParameters.EnveloppeRetourCode;

                // Maileva Facture uses configured mail subject and footer when set, otherwise
                // texts built from the sender company name. The complementary mode defaults to
                // "courant (j+3)" and otherwise passes the stored mode through the compatibility
                // mapping.
                if (Outils.IsMailevaFacture(_RibbonParameters.SendMode))
                {
                    Params.EmailReply = _ParamDllActif.GetParametre(ParamName.NotificationMail, "");
                    Params.MsgObject = _ParamDllActif.GetParametre(ParamName.ObjetMailMailevaFacture, "") != "" ? _ParamDllActif.GetParametre(ParamName.ObjetMailMailevaFacture, "") : "Service de facturation de " + Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "");
                    Params.EmailFooter = _ParamDllActif.GetParametre(ParamName.SignatureMailMailevaFacture, "") != "" ? _ParamDllActif.GetParametre(ParamName.SignatureMailMailevaFacture, "") : "Envoi de facture dématérialisée de "+ Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, "");

                    if (string.IsNullOrEmpty(_ParamDllActif.GetParametre(ParamName.ModeEnvoiComplementaire, "")))
                    {
                        Params.ModeEnvoiComplementaire = Outils.ClassCourrier("courant (j+3)");
                    }
                    else
                        Params.ModeEnvoiComplementaire = Outils.ClassCourrier(Outils.GetSendingModeWithDescendingCompatibility(_ParamDllActif.GetParametre(ParamName.ModeEnvoiComplementaire, "")));
                }
                Params.CampagneId = CampagneId;
                // The service client is disposed when this block ends, after the file handling
                // below.
                using (ToolsService BelveVikSW = ToolsService.Create())
                {
                    string NomEnvoi = _ParamDllActif.GetParametre(ParamName.DossierEnvoyer, "");
                    //On vérifie si le circuit est actif ou non!
                    if (Utils.IsNull(cboCircuits.Text, "Aucun") == "Aucun")
                    {
                        // A recipient city of "EMAIL" switches to sending the PDF by e-mail, with
                        // DestAdrsLine2 used as the address.
                        if (Destinataire.DestCity == "EMAIL")
                        {
                            string Societe = Utils.IsNull(Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.ExpSociete, ""), "le service Maileva de Docapost");
                            string body = "Bonjour, <br><br>Vous trouverez ci-joint le document référencé sous le n° " + Params.RefInterne + " qui vous est envoyé par " + Societe + "<br><br>Cordialement,<br>Service Maileva";
                            Retour = BelveVikSW.EnvoiFichierParMail(Destinataire.DestAdrsLine2, "Envoi de document par " + Societe, body, Files[0], Societe);
                        }
                        else
                        {
                            Retour = EnvoiCourrier(co, Params, BelveVikSW);
                        }
                    }
                    else
                    {
                        // Circuit mode reads the automatic-send flag, gets the scenarios from
                        // SelectionneCircuit and passes the DossierCircuit path of the PDF to
                        // LanceCircuit.
                        Params.EnvoiAutomatique = Globals.ThisAddIn.ParamDllGlobal.GetBooleanParametre(ParamName.EnvoiAutomatique, false);
                        ScenarioContralia[] tCircuit = SelectionneCircuit();
                        string CodifSenarioCoupons = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit, "") + "\\" + Files[0].FileName;
                        Retour = BelveVikSW.LanceCircuit(co, tCircuit, Params, CodifSenarioCoupons, _RibbonParameters.NomEnvoi);
                        NomEnvoi = Globals.ThisAddIn.ParamDllGlobal.GetParametre(ParamName.DossierCircuit, "");
                    }
                    if (RefInterne.Length > 32)
                    {
                        Retour.InformationComplementaire += Environment.NewLine + "La référence interne a été tronquée à 32 caractères.";
                    }
                    //On vérifie si le fichier est en erreur ou pas
                    if (Retour.Message.ToLower().Contains("erreur"))
                    {
                        string NomDossierFichierErreur = NomEnvoi + "\\Erreurs";
                        if (!Directory.Exists(NomDossierFichierErreur))
                        {
                            //On crée le dossier!
                            Directory.CreateDirectory(NomDossierFichierErreur);
                        }

                        // If a file of that name is already in Erreurs, the new PDF is not moved
                        // there, so the deletion below removes it.
                        if (!File.Exists(NomDossierFichierErreur + "\\" + Files[0].FileName))
                        {
                            //On déplace le fichier dans le dossier comme quoi il y a eu un problème!
                            System.IO.File.Move(NomDossierFichierAEnvoyer, NomDossierFichierErreur + "\\" + Files[0].FileName);
                        }
                    }
                    else
                    {
                        // On success the imported file list is emptied, so those files are not
                        // attached to the next send.
                        Globals.ThisAddIn.ImportedFiles.Clear();
                        // The sent PDF is kept only when saving is enabled or a circuit is chosen.
                        // A file that cannot be moved stays where it is and the result says so.
                        if (_ParamDllActif.GetBooleanParametre(ParamName.EnregistrerFichierEnvoyer, false) || Utils.IsNull(cboCircuits.Text, "Aucun") != "Aucun")
                        {
                            try
                            { //On déplace le fichier envoyer dans le dossier défini
                                if (File.Exists(NomDossierFichierAEnvoyer))
                                    System.IO.File.Move(NomDossierFichierAEnvoyer, NomEnvoi + "\\" + Files[0].FileName);
                            }
                            catch (Exception e)
                            {
                                Retour.InformationComplementaire += Environment.NewLine + "Le fichier n'a pas pu être déplacé dans le dossier des envois : " + e.Message;
                                return Retour;
                            }
                        }
                    }
                    //On supprime le fichier PDF
                    if (File.Exists(NomDossierFichierAEnvoyer))
                        System.IO.File.Delete(NomDossierFichierAEnvoyer);
                }
                #endregion
            }
            catch (WebException ex)
            {
                // Network and other failures give the same "Erreur : " prefix, which callers test
                // for.
                Retour.Message = "Erreur : " + ex.Message;
            }
            catch (Exception ex)
            {

                Retour.Message = "Erreur : " + ex.Message;
            }

            return Retour;
        }

        #region Fonctions associées à l'envoi des courriers
        /// <summary>
        /// Sends through EnvoiCourrierSansRetourFichierV3, pausing 5 seconds before each retry. A
        /// returned error is retried only when its upper-cased text names a provider or server.
        /// Other errors come back after one call.
        /// </summary>
        private RetourEnvoiCourrier EnvoiCourrier(Authentification co, ParametresEnvoi Params, ToolsService BelveVikSW)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();

            try
            {
                Retour = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);

                //En cas d'erreur des services web, on tente 3 fois nos chances avec un pause de 5 secondes entre chaques envois
                if (Retour.Message.ToUpper().Contains("ERREUR"))
                {
                    // Example: "Erreur serveur" is retried, but "Erreur adresse" is returned at
                    // once. At most three calls are made on this path, with 10 seconds of waiting.
                    if (Retour.Message.ToUpper().Contains("PROVIDER") || Retour.Message.ToUpper().Contains("FOURNISSEUR") || Retour.Message.ToUpper().Contains("SERVER") || Retour.Message.ToUpper().Contains("SERVEUR"))
                    {
                        Thread.Sleep(5000);
                        Retour = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                        if (Retour.Message.ToUpper().Contains("ERREUR"))
                        {
                            if (Retour.Message.ToUpper().Contains("PROVIDER") || Retour.Message.ToUpper().Contains("FOURNISSEUR") || Retour.Message.ToUpper().Contains("SERVER") || Retour.Message.ToUpper().Contains("SERVEUR"))
                            {
                                Thread.Sleep(5000);
                                Retour = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                                if (Retour.Message.ToUpper().Contains("ERREUR"))
                                {
                                    if (Retour.Message.ToUpper().Contains("PROVIDER") || Retour.Message.ToUpper().Contains("FOURNISSEUR") || Retour.Message.ToUpper().Contains("SERVER") || Retour.Message.ToUpper().Contains("SERVEUR"))
                                    {
                                        // Replace is case-sensitive, so the note is added only
                                        // when the message contains exactly "Erreur".
                                        Retour.Message = Retour.Message.Replace("Erreur", "Erreur après 3 tentatives");
                                    }
                                }
                            }
                        }

                    }
                }

            }
            catch (System.Exception ex)
            {
                // The retries above sit inside this try, so an exception during one of them also
                // lands here and can add two more calls, up to five in all. Calls here are retried
                // only when they throw.
                _log.Error("Echec 1ère tentative d'envoi :", ex);

                try
                {
                    Thread.Sleep(5000);
                    Retour = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                }
                catch (System.Exception ex2)
                {
                    _log.Error("Echec 2nd tentative d'envoi :", ex2);

                    try
                    {
                        Thread.Sleep(5000);
                        Retour = BelveVikSW.EnvoiCourrierSansRetourFichierV3(co, Params, null);
                    }
                    catch (System.Exception ex3)
                    {
                        _log.Error("Echec 3ème tentative d'envoi :", ex3);

                        // After three exceptions, Retour is the result of the last call that
                        // returned normally, or the empty initial object, with its message
                        // replaced.
                        Retour.Message = "Erreur après 3 tentatives : " + ex3.Message;
                    }
                }
            }

            // Callers test the returned message for "erreur"; this method lets no exception
            // escape.
            return Retour;
        }
        #endregion
    }

}
