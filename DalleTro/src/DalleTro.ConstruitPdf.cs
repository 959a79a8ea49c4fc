using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Patagames.Pdf.Net;
using System.Windows.Forms;
using System.Security.Cryptography;
using ZALLELOR.WebServicesWrapper.ToolsService;
using iTextSharp.text.pdf.parser;
using System.Web;
using System.Linq;

namespace DalleTro
{
    public partial class DalleTro : IDisposable
    {
        /// <summary>
        /// Fonction gérant l'insertion d'une page dans le document PDF
        /// </summary>
        /// <param name="targetPDF">Document PDF où ajouter la page</param>
        /// <param name="PageFile">Structure d'une pièce jointe contenant la page à ajouter</param>
        /// <param name="InsertIntoPage">Enumérateur avec les cibles d'insertion possible (toutes les pages du document, la première page ou la dernière page du PDF</param>
        /// <param name="RectoVerso">Correspond à la valeur de l'option recto verso de l'envoi recommandé ou lettre suivi</param>
        /// <returns>Renvoi le chemin du document PDF avec la page ajoutée</returns>
        public string InsertPageToPDF(string targetPDF, EsycomFile PageFile, InsertPageOptions InsertIntoPage, bool RectoVerso)
        {
            // The file is read fully into memory before being deleted, because the same path is
            // then recreated as the output; the readers below work on this byte copy, never on the
            // file on disk.
            byte[] TargetFile = FileToByteArray(targetPDF);
            try
            {
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }
            }
            catch (Exception icrpex)
            {
                // If the file cannot be deleted (for example it is locked), the path is returned
                // unchanged and the document is left untouched, with no error reported.
                return targetPDF;
            }

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document doc = new Document(PageSize.A4);
                PdfReader reader1 = new PdfReader(global::DalleTro.Properties.Resources.BlankPage);
                PdfCopy writer = new PdfCopy(doc, stream);
                // Pages are imported through copy and added through writer: both name the same
                // PdfCopy, the only writer bound to the document and stream.
                PdfWriter copy = writer;

                PdfImportedPage Blank = copy.GetImportedPage(reader1, 1);
                doc.Open();

                //charger le fichier pdf
                PdfReader reader2 = new PdfReader(TargetFile);

                //Chargement de la pièce jointe
                PdfReader reader3 = new PdfReader(PageFile.FileData);

                //Import de la page de la piece jointe
                PdfImportedPage importedPage = copy.GetImportedPage(reader3, 1);

                // Starts true so that, in the first pass, a marked blank page that is not the last
                // page is kept. Each insertion mode then sets it for the pages that follow.
                bool addafternextblank = true;
                for (int j = 1; j <= reader2.NumberOfPages; j++)
                {
                    string txt = PdfTextExtractor.GetTextFromPage(reader2, j, (ITextExtractionStrategy)new LocationTextExtractionStrategy());
                    //Ecriture des pages qui ne sont pas des pages blanches, ou la derniere page quoi qu'il arrive
                    PdfImportedPage page3 = copy.GetImportedPage(reader2, j);

                    // A page counts as blank when its extracted text contains this marker string.
                    // It is the same test as in DeleteBlankPage, so both methods must keep the
                    // same marker.
                    if (!txt.Contains("IsMailevaOfficeBlankPage"))
                    {
                        writer.AddPage(page3);
                    }
                    else
                    {
                        // A marked blank page is kept only while addafternextblank is true, and
                        // never when it is the last page. So a trailing blank page is always
                        // dropped here, whatever RectoVerso says.
                        if (addafternextblank && j != reader2.NumberOfPages)
                        {
                            writer.AddPage(page3);

                        }
                    }

                    // The inserted page is written right after source page j. So PremierePage
                    // places it after page 1, not in front of it, and DernierePage places it after
                    // the last page.
                    switch (InsertIntoPage)
                    {
                        //Cas ou on ajoute la page en premiere page du pdf
                        case InsertPageOptions.PremierePage:
                            if (j == 1)
                            {
                                writer.AddPage(importedPage);
                                // After the insert on page 1, a blank page at position 2 is
                                // dropped. Once j moves past 1 the flag goes back to true, so from
                                // page 3 on the blank pages are kept again unless they are last.
                                addafternextblank = false;
                            }
                            else
                            {
                                addafternextblank = true;
                            }
                            break;

                        //Cas où on ajoute la page devant toutes les pages du pdf
                        case InsertPageOptions.ToutesPages:
                            // In ToutesPages mode every non-blank page is followed by the inserted
                            // page. Marked blank pages get no insert, and because the flag is set
                            // to false they are all dropped too.
                            if (!txt.Contains("IsMailevaOfficeBlankPage"))
                            {
                                writer.AddPage(importedPage);
                            }

                            addafternextblank = false;
                            break;

                        //Cas ou on insere la page a la derniere page du pdf
                        case InsertPageOptions.DernierePage:

                            if (j == reader2.NumberOfPages)
                            {
                                writer.AddPage(importedPage);
                            }
                            break;
                    }
                   
                }

                reader3.Close();
                reader2.Close();
                reader2 = null;
                reader1.Close();
                reader1 = null;
                // doc.Close fails on a document that received no page, so it is skipped when
                // nothing was written. That happens when every page was a dropped blank page.
                if (doc != null && doc.PageNumber > 0)
                    doc.Close();
                writer.Close();
                stream.Close();
                stream.Dispose();
                return targetPDF;
            }

        }

        /// <summary>
        /// Fonction gérant la suppression des pages blanches du PDF
        /// </summary>
        /// <param name="targetPDF">Document contenant les pages blanches</param>
        /// <param name="RectoVerso">RectoVerso est utilisé afin de garder les pages blanches avant première page</param>
        /// <returns>Nom du fichier PDF avec les pages blanches supprimée</returns>
        public string DeleteBlankPage(string targetPDF, bool RectoVerso)
        {

            // As in InsertPageToPDF, the whole file is buffered first because the same path is
            // overwritten with the result.
            byte[] TargetFile = FileToByteArray(targetPDF);
            try
            {
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }
            }
            catch (Exception icrpex)
            {
                return targetPDF;
            }

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document doc = new Document(PageSize.A4);
                PdfReader reader1 = new PdfReader(global::DalleTro.Properties.Resources.BlankPage);
                PdfCopy writer = new PdfCopy(doc, stream);
                PdfWriter copy = writer;

                PdfImportedPage Blank = copy.GetImportedPage(reader1, 1);
                doc.Open();

                //charger le fichier pdf
                PdfReader reader2 = new PdfReader(TargetFile);

                for (int j = 1; j <= reader2.NumberOfPages; j++)
                {
                    string txt = PdfTextExtractor.GetTextFromPage(reader2, j, (ITextExtractionStrategy)new LocationTextExtractionStrategy());
                    //Ecriture des pages qui ne sont pas des pages blanches, ou la derniere page quoi qu'il arrive
                    PdfImportedPage page3 = copy.GetImportedPage(reader2, j);
                    // Unmarked pages are always kept. Marked blank pages are dropped entirely when
                    // RectoVerso is off. With RectoVerso on, they are kept unless they are the
                    // last page, which preserves sheet alignment while removing the trailing blank
                    // page.
                    if (!txt.Contains("IsMailevaOfficeBlankPage"))
                    {
                            writer.AddPage(page3);
                    }
                    else
                    {
                        if (RectoVerso)
                        {
                            if (j != reader2.NumberOfPages)
                            {
                                writer.AddPage(page3);
                            }

                        }
                    }
                }
                
                reader2.Close();
                reader2 = null;
                reader1.Close();
                reader1 = null;
                if (doc != null && doc.PageNumber > 0)
                    doc.Close();
                writer.Close();
                stream.Close();
                stream.Dispose();
                return targetPDF;
            }

        }

        /// <summary>
        /// Fonction gérant l'insertion du logo sur les pages du document PDF (une page sur deux en recto verso)
        /// </summary>
        /// <param name="targetPDF">Document PDF où ajouter le logo</param>
        /// <param name="Logo">Chemin et nom du logo à ajouter</param>
        /// <param name="RectoVerso">Correspond à la valeur de l'option recto verso de l'envoi recommandé ou lettre suivi</param>
        /// <returns>Document PDF avec le logo</returns>
        public byte[] AddLogoToPDF(string targetPDF, string Logo, bool RectoVerso)
        {
            bool add = true;
            // The source is buffered before the FileMode.Create stream below truncates the same
            // path; the PdfReader must read this copy and not the file. The logo is loaded
            // first, so a missing logo leaves the file untouched.
            byte[] TargetFile = FileToByteArray(targetPDF);
            Image image = Image.GetInstance(Logo);
            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                PdfReader reader = new PdfReader(TargetFile);
                // The logo position is computed once from page 1 and reused on every page. Pages
                // with a different height still get the logo at page 1's offset. Example: on A4
                // with height 842 and a logo 100 high, it is placed at y = 742, flush with the
                // top-left corner.
                iTextSharp.text.Rectangle mediabox = reader.GetPageSize(1);
                image.SetAbsolutePosition(0, mediabox.Height - image.ScaledHeight);
                image.Alignment = Image.UNDERLYING;
                using (PdfStamper stamper = new PdfStamper(reader, stream))
                {
                    for (int i = 1; i <= reader.NumberOfPages; i++)
                    {
                        // In recto-verso mode only odd pages (the fronts, 1, 3, 5, and so on)
                        // receive the logo. The flag is reset at the end of each iteration, so the
                        // skip never carries over to the next page.
                        if (RectoVerso && (i % 2 == 0))
                        {
                            add = false;
                        }
                        if (add)
                        {
                            PdfContentByte canvas = stamper.GetOverContent(i);
                            canvas.AddImage(image);
                        }
                        add = true;
                    }
                    stamper.Close();
                }
                stream.Close();
                stream.Dispose();
            }
            // The result is read back from disk after the stamper and the stream are closed, so
            // the bytes include the stamped content.
            return FileToByteArray(targetPDF);
        }


        /// <summary>
        /// Fonction permettant de reaiguiller la version pdf d'un document
        /// </summary>
        /// <param name="targetPDF">Document dont on doit changer la version</param>
        public void SAVMigratePDF(string targetPDF)
        {
            byte[] TargetFile = FileToByteArray(targetPDF);
            try
            {
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }
            }
            catch (Exception icrpex)
            {
                // If the delete fails, the method returns silently and the file stays in its
                // original version.
                return;
            }
            using (FileStream stream = new FileStream(targetPDF, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                using (Document doc = new Document())
                {
                    using (PdfSmartCopy copy = new PdfSmartCopy(doc, stream))
                    {
                    // The version and the PDF/X-1a:2001 conformance must be set before doc.Open,
                    // while the writer has not yet produced its header.
                    copy.SetPdfVersion(PdfWriter.PdfVersion13);
                    copy.PdfxConformance = (PdfWriter.PDFX1A2001);
                    doc.Open();
                        using (PdfReader reader = new PdfReader(TargetFile))
                        {

                            for (int i = 1; i <= reader.NumberOfPages; i++)
                            {
                                copy.AddPage(copy.GetImportedPage(reader, i));
                            }
                        }
                    doc.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Fonction remplaçant la police de base de la première page par Arial puis recopiant le document
        /// </summary>
        /// <param name="targetPDF">Document dont on doit changer la version</param>
        public void MigratePDF(string targetPDF)
        {

            byte[] TargetFile = FileToByteArray(targetPDF);
            try
            {
                if (File.Exists(targetPDF))
                {
                    File.Delete(targetPDF);
                }
            }
            catch (Exception icrpex)
            {
                return;
            }
            PdfReader reader = new PdfReader(TargetFile);
            PdfDictionary pageDict = reader.GetPageN(1);
            // Only page 1's font resources are rewritten. Other pages that have their own font
            // dictionaries keep their fonts.
            if (pageDict == null) return;

            // A page 1 without a resources dictionary has no fonts to rewrite.
            PdfDictionary fonts = pageDict.GetAsDict(PdfName.Resources)?.GetAsDict(PdfName.Font);
            if (fonts != null)
            {
                foreach (KeyValuePair<PdfName, PdfObject> entry in fonts)
                {
                    PdfDictionary font = fonts.GetAsDict((PdfName)entry.Key);
                    if (font != null)
                    {
                        // The inner loop exits after its first iteration, so each font dictionary
                        // has BaseFont replaced exactly once. An empty font dictionary is left
                        // unchanged.
                        foreach (KeyValuePair<PdfName, PdfObject> entry2 in font)
                        {
                            // A font without a BaseFont entry, such as a Type3 font, is left
                            // as it is.
                            PdfObject pdfOb = font.Get(PdfName.Basefont);
                            if (pdfOb == null) break;
                            string FontPdf = System.Text.Encoding.ASCII.GetString(pdfOb.GetBytes(), 0, pdfOb.Length);
                            font.Remove(PdfName.Basefont);
                            font.Put(PdfName.Basefont, new PdfName("Arial"));
                            break;
                        }
                    }
                }
            }
            using (FileStream stream = new FileStream(targetPDF, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                using (Document doc = new Document())
                {
                    using (PdfCopy copy = new PdfCopy(doc, stream))
                    {
                        doc.Open();
                        // The changes to the font dictionaries live in this reader, so the pages
                        // must be copied from the same reader instance for the rewritten fonts to
                        // reach the output.
                        for (int i = 1; i <= reader.NumberOfPages; i++)
                        {
                            copy.AddPage(copy.GetImportedPage(reader, i));
                        }
                        doc.Close();
                    }
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Fonction gérant toutes les manipulations sur les pdf lorsque l'on active l'option changer de service
        /// </summary>
        /// <param name="PdfAConstruire">Structure des informations à mettre sur le PDF</param>
        /// <param name="AvecFond">Booléen si on insère le fond de page sur le document</param>
        /// <param name="AvecInsert">Booléen si on insère une page sur le document</param>
        public void ContruitPdfAEnvoyer(ParametresPdfAEnvoyer PdfAConstruire, bool AvecFond = false, bool AvecInsert = false)
        {
            try
            {
                foreach (InfoEnvoi Envoi in PdfAConstruire.InfoPdfs)
                {
                    // Order matters. Blank pages are removed first, then the page is inserted,
                    // then the background is added, and the annexes are merged last. Background
                    // and annexes therefore see the pages as already reshaped.
                    DeleteBlankPage(Envoi.FullPathPdf, PdfAConstruire.RectoVerso);
                    if (AvecInsert)
                    {
                        if (PdfAConstruire.PageToInsert != null)
                        {
                            InsertPageOptions options;
                            // The insertion target comes from UI text. Any value other than these
                            // two labels, including null, falls back to PremierePage.
                            switch (PdfAConstruire.InsertOu)
                            {
                                case "toutes les pages":
                                    options = InsertPageOptions.ToutesPages;
                                    break;
                                case "la dernière page":
                                    options = InsertPageOptions.DernierePage;
                                    break;
                                default :
                                    options = InsertPageOptions.PremierePage;
                                    break;
                            }
                            InsertPageToPDF(Envoi.FullPathPdf, PdfAConstruire.PageToInsert, options, PdfAConstruire.RectoVerso);
                        }
                    }
                    if (AvecFond)
                    {
                        if (!string.IsNullOrEmpty(PdfAConstruire.FondDePage))
                        {
                            InsertFondPageOptions options = InsertFondPageOptions.ToutesPages;
                            if (PdfAConstruire.InsertFondPageInFirstPage)
                            {
                                options = InsertFondPageOptions.PremierePage;
                            }
                            AddFondDePageToPDF(Envoi.FullPathPdf, PdfAConstruire.FondDePage, PdfAConstruire.RectoVerso, options);
                            
                        }
                    }
                    //Attacher les annexes s'il y en a
                    if (PdfAConstruire.Annexes != null)
                    {
                        // The main document is wrapped as the single item of the array.
                        // AjouteAnnexe then places the annexes before or after it.
                        EsycomFile[] AttachedFiles = new EsycomFile[1];
                        EsycomFile msg = new EsycomFile();
                        msg.FileData = FileToByteArray(Envoi.FullPathPdf);
                        msg.FileName = System.IO.Path.GetFileName(Envoi.FullPathPdf);
                        AttachedFiles.SetValue(msg, 0);
                        AjouteAnnexe(Envoi.FullPathPdf, AttachedFiles, PdfAConstruire.Annexes, PdfAConstruire.AnnexeDevant, PdfAConstruire.RectoVerso, PdfAConstruire.IndexFichier);
                        msg = null;
                        AttachedFiles = null;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception aborts the remaining mailings in the batch. Those already
                // processed keep their changes on disk.
                System.Windows.Forms.MessageBox.Show(IsNull("Erreur : Une erreur est survenue lors du traitement de l'import ! Veuillez contacter votre administrateur système (" + e.Message + ")", "Erreur inconnue ! Veuillez contacter le Service Client Maileva au 0800 00 00 00 (service gratuit + prix d’appel)."), "Maileva Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Fonction permettant la construction d'un pli complet
        /// </summary>
        /// <param name="PliAConstruire">structure de données contenant toutes les infos concernant le pli</param>
        /// <param name="RectoVerso">si coché, ajoute une page blanche à la fin du pli si c'est un nombre impaire de pages</param>
        /// <param name="IndexFichier">Index du fichier à traiter</param>
        /// <param name="AvecAnnexe">Valeur à true si on veut traiter une annexe, false sinon</param>
        public void ConstruitPliAEnvoyer(InfoEnvoi PliAConstruire, bool RectoVerso, int IndexFichier, bool AvecAnnexe = false)
        {

            // Blank pages are removed before counting, so NbPages reflects the cleaned document
            // that the odd or even test below relies on.
            DeleteBlankPage(PliAConstruire.FullPathPdf, RectoVerso);
            PliAConstruire.NbPages = GetNbPages(PliAConstruire.FullPathPdf);
            //Ajout des pages au dossier
            //Inserer la page dans le pdf s'il y en a une
            if (PliAConstruire.PageToInsert != null)
            {
                InsertPageOptions options;
                switch (PliAConstruire.InsertOu)
                {
                    case "toutes les pages":
                        options = InsertPageOptions.ToutesPages;
                        break;
                    case "la dernière page":
                        options = InsertPageOptions.DernierePage;
                        break;
                    default:
                        options = InsertPageOptions.PremierePage;
                        break;
                }
                InsertPageToPDF(PliAConstruire.FullPathPdf, PliAConstruire.PageToInsert, options, RectoVerso);
                // The insert, background and attachment fields are cleared after use so that a
                // second call on the same object does not apply them again.
                PliAConstruire.PageToInsert = null;
            }

            //Ajouter le fond de page sur le pli s'il y en a un
            if (!string.IsNullOrEmpty(PliAConstruire.FondDePage))
            {
                InsertFondPageOptions options = InsertFondPageOptions.ToutesPages;
                if (PliAConstruire.InsertFondPageInFirstPage)
                {
                    options = InsertFondPageOptions.PremierePage;
                }
                AddFondDePageToPDF(PliAConstruire.FullPathPdf, PliAConstruire.FondDePage, RectoVerso, options);
                PliAConstruire.FondDePage = null;
            }



            //Attacher les pieces jointes s'il y en a
            if (PliAConstruire.PiecesJointes != null)
            {
                if (PliAConstruire.PiecesJointes.Count() > 0)
                {
                    int NbPage = PliAConstruire.NbPages;
                    EsycomFile[] AttachedFiles = new EsycomFile[1];

                    // ajout d'une page blanche au courrier si le nb de pages est impair et que RectoVerso a true
                    if ((NbPage % 2 == 1) && RectoVerso)
                    {
                        InsertBlankPageToPDF(PliAConstruire.FullPathPdf, false);
                        PliAConstruire.NbPages += 1;
                        NbPage += 1;
                    }

                    //Ajout du pdf principal
                    byte[] FileData = FileToByteArray(PliAConstruire.FullPathPdf);
                    EsycomFile msg = new EsycomFile();
                    msg.FileData = FileData;
                    msg.FileName = System.IO.Path.GetFileName(PliAConstruire.FullPathPdf);
                    AttachedFiles.SetValue(msg, 0);

                    //Ajout des pieces jointes à la suite des pages du PDF principal
                    foreach (InfoEnvoi Document in PliAConstruire.PiecesJointes)
                    {
                        // Each attachment is built by a recursive call with annexes turned off.
                        // The call also removes its blank pages and sets its NbPages before the
                        // parity check below.
                        ConstruitPliAEnvoyer(Document, RectoVerso, Document.Ordre, false);
                        if ((Document.NbPages % 2 == 1) && RectoVerso)
                        {
                            InsertBlankPageToPDF(Document.FullPathPdf, false);
                            Document.NbPages += 1;
                        }
                        byte[] FileData2 = FileToByteArray(Document.FullPathPdf);
                        EsycomFile msg2 = new EsycomFile();
                        msg2.FileData = FileData2;
                        msg2.FileName = System.IO.Path.GetFileName(Document.FullPathPdf);
                        int _pickUp2 = AttachedFiles.Length;
                        Array.Resize(ref AttachedFiles, _pickUp2 + 1);
                        AttachedFiles.SetValue(msg2, _pickUp2);
                        msg2 = null;
                        //On supprime les pieces jointes
                        File.Delete(Document.FullPathPdf);
                        NbPage = NbPage + Document.NbPages;
                    }

                    //On la nouvelle taille que fait le pli entier
                    PliAConstruire.NbPages = NbPage;
                    //On merge les docs pour n'en former qu'un
                    CreateMergedPDF(PliAConstruire.FullPathPdf, AttachedFiles, PliAConstruire.FullPathPdf);
                    //On met les pieces jointes à NULL (càd qu'on a fini de les traiter)
                    PliAConstruire.PiecesJointes = null;
                }
            }

            if (AvecAnnexe)
            {
                //Attacher les annexes s'il y en a
                if (PliAConstruire.Annexes != null)
                {
                    EsycomFile[] AttachedFiles = new EsycomFile[1];
                    EsycomFile msg = new EsycomFile();
                    msg.FileData = FileToByteArray(PliAConstruire.FullPathPdf);
                    msg.FileName = System.IO.Path.GetFileName(PliAConstruire.FullPathPdf);
                    AttachedFiles.SetValue(msg, 0);
                    AjouteAnnexe(PliAConstruire.FullPathPdf, AttachedFiles, PliAConstruire.Annexes, PliAConstruire.AnnexeDevant, RectoVerso, IndexFichier);
                    msg = null;
                    AttachedFiles = null;
                    PliAConstruire.Annexes = null;
                    PliAConstruire.NbPageAnnexe = 0;
                }


            }

            // A final clean-up and recount, because inserts, merges and annexes may have added
            // marked blank pages or changed the total.
            DeleteBlankPage(PliAConstruire.FullPathPdf, RectoVerso);
            PliAConstruire.NbPages = GetNbPages(PliAConstruire.FullPathPdf);
        }

        /// <summary>
        /// Permet d'avoir le nombre de pages d'un pdf
        /// </summary>
        /// <param name="pFilePath">Chemin accés du fichier pdf</param>
        /// <returns>renvoi le nbre de page dans un fichier pdf </returns>
        public int GetNbPages(string pFilePath)
        {
            int _PageCount = 0;

            try
            {
                // An unreadable or missing file gives 0 rather than an exception, so callers
                // cannot tell a failed read from an empty count.
                using (PdfReader an_Initial_Reader = new PdfReader(pFilePath))
                {
                    _PageCount = an_Initial_Reader.NumberOfPages;
                    an_Initial_Reader.Close();
                }
            }
            catch
            {
                _PageCount = 0;
            }

            return _PageCount;
        }
        /// <summary>
        /// Permet de savoir si le fichier est en cours d'utilisation ?
        /// </summary>
        /// <param name="pFilePath">Chemin accés du fichier pdf</param>
        /// <returns>renvoi si le fichier n'est pas en cours d'utilisation en renvoyant false, true sinon</returns>
        public bool FileInUse(string pFilePath)
        {
            bool _ReturnValue = false;
            if (File.Exists(pFilePath))
            {
                try
                {
                    // Opening for write is only used as a probe. If it fails for any reason (a
                    // lock, permissions, or the path), the file is reported as in use. A file that
                    // does not exist is reported as not in use.
                    FileStream _FileStream = File.OpenWrite(pFilePath);
                    _FileStream.Close();
                }
                catch (Exception lzzException)
                {
                    _ReturnValue = true;
                }
            }
            return _ReturnValue;
        }

        /// <summary>
        /// Fonction permettant de rechercher les adresses et autre informations dans le pdf
        /// </summary>
        /// <param name="PdfsAContruire">Structure des informations de constructions du pdf</param>
        /// <param name="Ordre">Représente le nbre de pages avant le pdf a envoyer ?</param>
        /// <param name="isMailevaFacture">Booléen indiquant si on analyse un fichier facture ?</param>
        /// <param name="CarnetAdresse">Tableau de carnet d'adresses</param>
        /// <returns>renvoi la structure des infos sur les envois issus des pdfs recherchés</returns>
        public InfoEnvoi[] SimpleExctractionPDF(ParametresPdfAEnvoyer PdfsAContruire, ref int Ordre, bool isMailevaFacture = false, string[] CarnetAdresse = null)
        {
            InfoEnvoi[] NewEnvoi = new InfoEnvoi[0];
            if (PdfsAContruire.Pdfs.Length != 0)
            {
                foreach (string PDFCourrier in PdfsAContruire.Pdfs)
                {
                    try
                    {
                        InfoEnvoi[] currentEnvois = new InfoEnvoi[0];
                        // Ordre is shared through ref, so it keeps rising across calls. Each
                        // source PDF takes the next number before it is searched.
                        Ordre += 1;
                        PdfsAContruire.Ordre = Ordre;                        
                        if (PdfsAContruire.Service == "Contralia")
                        {
                            currentEnvois = ChercheInfoContraliaDansPdfOrdonner(PDFCourrier, PdfsAContruire.DossierAEnvoyer,
                                    PdfsAContruire.CalcLeft, PdfsAContruire.CalcTop, PdfsAContruire.CalcWidth, PdfsAContruire.CalcHeight,
                                    PdfsAContruire.Ordre, PdfsAContruire.CodeRegroupement, PdfsAContruire.lngCodeRegroupement, PdfsAContruire.RefInterne,
                                    PdfsAContruire.lngRefInterne, PdfsAContruire.CodeMail, PdfsAContruire.CodeMobile, PdfsAContruire.Methode, PdfsAContruire.CodeNomPrenom);
                        }
                        else
                        {
                            currentEnvois = ChercheAdresseDansPdfOrdonnerV2(PDFCourrier, PdfsAContruire.DossierAEnvoyer,
                                    PdfsAContruire.CalcLeft, PdfsAContruire.CalcTop, PdfsAContruire.CalcWidth, PdfsAContruire.CalcHeight,
                                    PdfsAContruire.Ordre, PdfsAContruire.CodeRegroupement, PdfsAContruire.lngCodeRegroupement, PdfsAContruire.RefInterne,
                                    PdfsAContruire.lngRefInterne, PdfsAContruire.CodeMail, PdfsAContruire.CodeMobile, PdfsAContruire.Methode,
                                    PdfsAContruire.CodeNewDocument, PdfsAContruire.lngCodeNewDocument, isMailevaFacture, CarnetAdresse,PdfsAContruire.Methode,1,
                                    PdfsAContruire.Methode ,1, PdfsAContruire.MethodeRupture, PdfsAContruire.TypeRupture, PdfsAContruire.CritereRupture, PdfsAContruire.TermeCherche, PdfsAContruire.LngChgmtValeur);
                        }
                       
                        foreach (InfoEnvoi Env in currentEnvois)
                        {
                            Env.FondDePage = PdfsAContruire.FondDePage;
                            Env.InsertFondPageInFirstPage = PdfsAContruire.InsertFondPageInFirstPage;
                            Env.PageToInsert = PdfsAContruire.PageToInsert;
                            Env.InsertOu = PdfsAContruire.InsertOu;
                            int _NewEnvoi = NewEnvoi.Length;
                            Array.Resize(ref NewEnvoi, _NewEnvoi + 1);
                            NewEnvoi.SetValue(Env, _NewEnvoi);
                            //On delete le PDF original si l'option est activée
                            if (PdfsAContruire.SupprimerFichierOrigine)
                            {
                                if (File.Exists(PDFCourrier))
                                {
                                    File.Delete(PDFCourrier);
                                }
                            }
                        }
                        
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show(IsNull("Erreur : Une erreur est survenue lors du traitement de l'import ! Veuillez contacter votre administrateur système (" + e.Message + ")",
                            "Erreur inconnue ! Veuillez contacter le Service Client Maileva au 0800 00 00 00 (service gratuit + prix d’appel)."), "Maileva Office", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                        // One failing PDF makes the whole call return null, and the mailings
                        // already collected from earlier PDFs are thrown away. Callers must handle
                        // null as well as an empty array.
                        return null;

                    }
                }
            }
            return NewEnvoi;
        }

        /// <summary>
        /// Fonction permettant d'ajouter une annexe au courrier à envoyer
        /// </summary>
        /// <param name="PathDestinationFile">Chemin de la destination du fichier pdf</param>
        /// <param name="PdfsAEnvoyer">Pdfs qui doivent partir</param>
        /// <param name="Annexes">Pdfs qui sont les annexes à joindre aux documents</param>
        /// <param name="AnnexeDevant">Booléen si l'annexe doit se mettre avant le pli</param>
        /// <param name="RectoVerso">Valeur du recto verso ?</param>
        /// <param name="IndexFichier">Index du fichier dans le dossier ?</param>
        /// <returns>renvoi le fichier pdf avec l'annexe</returns>
        public EsycomFile AjouteAnnexe(string PathDestinationFile, EsycomFile[] PdfsAEnvoyer, EsycomFile[] Annexes, bool AnnexeDevant, bool RectoVerso, int IndexFichier)
        {
            EsycomFile[] AttachedFiles = new EsycomFile[0];
            int _PickUp = 0;
            // Only the order changes here: either annexes first and then the documents, or
            // documents first and then annexes. The content is the same in both branches.
            if (AnnexeDevant)
            {
                //Ajout des annexes
                foreach (EsycomFile msg in Annexes)
                {
                    Array.Resize(ref AttachedFiles, _PickUp + 1);
                    AttachedFiles.SetValue(msg, _PickUp);
                    _PickUp += 1;
                }
                
                //Ajout du pdf principal
                foreach (EsycomFile msg2 in PdfsAEnvoyer)
                {
                    Array.Resize(ref AttachedFiles, _PickUp + 1);
                    AttachedFiles.SetValue(msg2, _PickUp);
                    _PickUp += 1;
                }

                
            }
            else
            {
                //Ajout du pdf principal
                foreach (EsycomFile msg2 in PdfsAEnvoyer)
                {
                    Array.Resize(ref AttachedFiles, _PickUp + 1);
                    AttachedFiles.SetValue(msg2, _PickUp);
                    _PickUp += 1;
                }

                //ajout des annexes
                foreach (EsycomFile msg in Annexes)
                {
                    Array.Resize(ref AttachedFiles, _PickUp + 1);
                    AttachedFiles.SetValue(msg, _PickUp);
                    _PickUp += 1;
                }
            }
            


            EsycomFile MergeObleroPdf = new EsycomFile();

            int NbPdf = PdfsAEnvoyer.Length;
            string FileName = "";
            string tmPath = "";
            // With no main document, the output name is taken from the first annex plus
            // IndexFichier, for example "annexe.pdf" with index 2 gives "annexe2.pdf". This line
            // throws when Annexes is also empty.
            if (NbPdf == 0)
            {
                FileName = AttachedFiles[0].FileName.Replace(".pdf", "") + IndexFichier + ".pdf";
                tmPath = System.IO.Path.GetDirectoryName(PathDestinationFile) + "\\" +
                    AttachedFiles[0].FileName.Replace(".pdf", "") + IndexFichier + ".pdf";
            }
            else
            {
                FileName = PdfsAEnvoyer[0].FileName;
                // The merge is written next to the destination under the main document's own file
                // name, so it normally replaces that document in place.
                tmPath = System.IO.Path.GetDirectoryName(PathDestinationFile) + "\\" + PdfsAEnvoyer[0].FileName;
            }

            if (RectoVerso)
            {
                MergeObleroPdf = CreateMergedPDFRectoVerso(tmPath, AttachedFiles, FileName);
            }
            else
            {
                MergeObleroPdf = CreateMergedPDF(tmPath, AttachedFiles, FileName);
            }
            
            return MergeObleroPdf;
        }



        /// <summary>
        /// Fonction permettant de rechercher les adresses et autre informations dans le pdf
        /// </summary>
        /// <param name="PathPDFOrigine">Path du pdf où l'on cherche les informations</param>
        /// <param name="Left">Position gauche de la zone de recherche des infos sur le PDF</param>
        /// <param name="Top">Position haute de la zone de recherche des infos sur le PDF</param>
        /// <param name="Witdh">Largeur de la zone de recherche des infos sur le PDF</param>
        /// <param name="Height">hauteur de la zone de recherche des infos sur le PDF</param>
        /// <param name="pageNumber">Numéro de page où chercher</param>
        /// <param name="CodeRegroupement">Code de regroupement à trouver</param>
        /// <param name="LngRef">Longueur du code de regroupement</param>
        /// <param name="IdRefInterne">Valeur de la référence interne</param>
        /// <param name="LngRefInterne">Valeur de la longueur de la référence interne</param>
        /// <param name="IdMatricule">Valeur du Matricule du destinataire</param>
        /// <param name="LngMatricule">Valeur de la longueur du matricule</param>
        /// <param name="IdEmail">Valeur de l'email du destinataire</param>
        /// <param name="IdMobile">Valeur du mobile du destinataire</param>
        /// <param name="Methode">Enumérateur sur la méthode</param>
        /// <param name="IdNomDestinataire">Valeur du nom du destinataire</param>
        /// <returns></returns>
        public string TestPdfReader(string PathPDFOrigine, float Left, float Top, float Witdh, float Height,
            int pageNumber, string CodeRegroupement, int LngRef, string IdRefInterne, int LngRefInterne, string IdMatricule,
            int LngMatricule, string IdEmail, string IdMobile, string Methode, string IdNomDestinataire = "")
        
        {
            // The path is stored in a public field, which stays set after the call.
            LocalOriginePDFPath = PathPDFOrigine;
            string screenTest = "";
            PdfReader reader = new PdfReader(PathPDFOrigine);

            // Any method value other than "IUM" takes the simple search path. Only the exact text
            // "IUM" selects the advanced search.
            if (Methode != "IUM")
            {
                screenTest = "METHODE DE RECHERCHE SIMPLE" + Environment.NewLine;

                if (IsNull(IdMobile, "") != "" && IdMobile != "Aucun")
                    screenTest += "n° de Mobile du destinataire : " + ChercheCodeRegroupementDansPdf(ref reader, IdMobile, 0, pageNumber, "Simple", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdEmail, "") != "" && IdEmail != "Aucun")
                    screenTest += "E-mail du destinataire : " + ChercheCodeRegroupementDansPdf(ref reader, IdEmail, 0, pageNumber, "Simple", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdNomDestinataire, "") != "" && IdNomDestinataire != "Aucun")
                    screenTest += "Nom du destinataire : " + ChercheCodeRegroupementDansPdf(ref reader, IdNomDestinataire, 0, pageNumber, "Simple", PathPDFOrigine) + Environment.NewLine;


                if (IsNull(IdMatricule, "") != "" && IdMatricule != "Aucun")
                    screenTest += "Matricule DIGIPOST : " + ChercheCodeRegroupementDansPdf(ref reader, IdMatricule, LngMatricule, pageNumber, "Simple", PathPDFOrigine) + Environment.NewLine;

                // "Adresse" as a grouping code means grouping by address. There is no code to look
                // for in that case, so no search is made.
                if (CodeRegroupement != "" && CodeRegroupement != "Aucun" && CodeRegroupement != "Adresse")
                    screenTest += "Code de regroupement : " + ChercheCodeRegroupementDansPdf(ref reader, CodeRegroupement, LngRef, pageNumber, "Simple", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdRefInterne, "") != "" && IdRefInterne != "Aucun")
                    screenTest += "Référence interne : " + ChercheCodeRegroupementDansPdf(ref reader, IdRefInterne, LngRefInterne, pageNumber, "Simple", PathPDFOrigine) + Environment.NewLine;

                DestinataireCourrier DestAdresse = new DestinataireCourrier();
                // The address is always searched on page 1, whatever pageNumber says. An empty
                // postal code is taken to mean that no valid address was found.
                ChercheAdresseDansPdf(ref reader, Left, Top, Witdh, Height, 1, ref DestAdresse, "", "", "Simple");
                if (string.IsNullOrEmpty(DestAdresse.DestCP))
                {
                    screenTest += "Aucune adresse valide trouvée !";
                }
                else
                {
                    screenTest += "Adresse : " + Environment.NewLine + DestAdresse.DestAdrsLine1 + Environment.NewLine;
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine2) ? "" : DestAdresse.DestAdrsLine2 + Environment.NewLine);
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine3) ? "" : DestAdresse.DestAdrsLine3 + Environment.NewLine);
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine4) ? "" : DestAdresse.DestAdrsLine4 + Environment.NewLine);
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine5) ? "" : DestAdresse.DestAdrsLine5 + Environment.NewLine);
                    screenTest += DestAdresse.DestCP + " " + DestAdresse.DestCity;
                    // A missing country is treated as France, and the country line is shown only
                    // for other countries.
                    screenTest += (IsNull(DestAdresse.DestPays, "FR") == "FR" ? "" : Environment.NewLine + "Code pays : " + DestAdresse.DestPays);
                }
                DestAdresse = null;
            }
            else
            {
                screenTest = "METHODE DE RECHERCHE AVANCEE" + Environment.NewLine;
                // Unlike the simple path, the mobile, e-mail and matricule searches here do not
                // exclude the value "Aucun".
                if (IsNull(IdMobile, "") != "")
                    screenTest += "n° de Mobile du destinataire : " + ChercheCodeRegroupementDansPdf(ref reader, IdMobile, 0, pageNumber, "IUM", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdEmail, "") != "")
                    screenTest += "E-mail du destinataire : " + ChercheCodeRegroupementDansPdf(ref reader, IdEmail, 0, pageNumber, "IUM", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdNomDestinataire, "") != "" && IdNomDestinataire != "Aucun")
                    screenTest += "Nom du destinataire : " + ChercheCodeRegroupementDansPdf(ref reader, IdNomDestinataire, 0, pageNumber, "IUM", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdMatricule, "") != "")
                    screenTest += "Matricule DIGIPOST : " + ChercheCodeRegroupementDansPdf(ref reader, IdMatricule, LngMatricule, pageNumber, "IUM", PathPDFOrigine) + Environment.NewLine;

                if (CodeRegroupement != "" && CodeRegroupement != "Aucun" && CodeRegroupement != "Adresse")
                    screenTest += "Code de regroupement : " + ChercheCodeRegroupementDansPdf(ref reader, CodeRegroupement, LngRef, pageNumber, "IUM", PathPDFOrigine) + Environment.NewLine;

                if (IsNull(IdRefInterne, "") != "" && IdRefInterne != "Aucun")
                    screenTest += "Référence interne : " + ChercheCodeRegroupementDansPdf(ref reader, IdRefInterne, LngRefInterne, pageNumber, "IUM", PathPDFOrigine) + Environment.NewLine;

                DestinataireCourrier DestAdresse = new DestinataireCourrier();
                ChercheAdresseDansPdf(ref reader, Left, Top, Witdh, Height, 1, ref DestAdresse, "", "", "IUM");
                if (string.IsNullOrEmpty(DestAdresse.DestCP))
                {
                    screenTest += "Aucune adresse valide trouvée !";
                }
                else
                {
                    screenTest += "Adresse : " + Environment.NewLine + DestAdresse.DestAdrsLine1 + Environment.NewLine;
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine2) ? "" : DestAdresse.DestAdrsLine2 + Environment.NewLine);
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine3) ? "" : DestAdresse.DestAdrsLine3 + Environment.NewLine);
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine4) ? "" : DestAdresse.DestAdrsLine4 + Environment.NewLine);
                    screenTest += (string.IsNullOrEmpty(DestAdresse.DestAdrsLine5) ? "" : DestAdresse.DestAdrsLine5 + Environment.NewLine);
                    screenTest += DestAdresse.DestCP + " " + DestAdresse.DestCity;
                    screenTest += (IsNull(DestAdresse.DestPays, "FR") == "FR" ? "" : Environment.NewLine + "Code pays : " + DestAdresse.DestPays);
                }
                DestAdresse = null;
            }
            reader.Close();
            return screenTest;
        }

        /// <summary>
        /// Indique si la chaîne peut être convertie en nombre
        /// </summary>
        /// <param name="s">Chaîne à tester</param>
        /// <returns>true si la chaîne est numérique, false sinon</returns>
        public bool IsNumeric(string s)
        {
            float result;
            // This uses float parsing with the current culture, so the decimal separator depends
            // on the system settings. Values out of range for float, or null, return false.
            return float.TryParse(s, out result);
        }
    }
}
