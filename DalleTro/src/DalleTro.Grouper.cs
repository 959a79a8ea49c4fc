/*
 * Merges the per-item PDF files of a mailing into grouped output PDFs, one set per
 * CodeRegroupement value. The four grouping methods each group the items by CodeRegroupement and
 * sort each group. They read every item's PDF into memory, delete the source file, and hand the
 * buffered bytes to CreateMergedPDF. Each returns an array of InfoEnvoi describing the merged
 * files it wrote. GrouperPdfV2 and GrouperPdfFacilyDoc can also split a group into several outputs
 * by page count, and can pad documents with blank pages for duplex printing. AddFondDePageToPDF
 * and InsertBlankPageToPDF rewrite a PDF in place at the same path; the grouping methods call them
 * before reading each file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using iTextSharp.text;
using DalleTro.Properties;



namespace DalleTro
{
    public partial class DalleTro : IDisposable
    {
        /// <summary>
        /// Builds merged PDFs per CodeRegroupement. Before buffering an item, it may insert an
        /// extra page, stamp a background image and pad an odd-length document with a blank page.
        /// It starts a new output file once the running page count reaches pNbMaxPage; a value of
        /// zero or less disables splitting. PathPDFDestination is joined to the generated name by
        /// plain concatenation, so it must end with a directory separator. Every item's source file
        /// is deleted once it has been read.
        /// </summary>
        public InfoEnvoi[] GrouperPdfV2(ParametresPdfAEnvoyer ListeOrigine, string PathPDFOrigine, string PathPDFDestination, Boolean CommenceAuRecto, int pNbMaxPage = 60)
        {
            InfoEnvoi InfoEnvoiSalesForce;
            string NomPDFTravail;
            ToolsServices.EsycomFile WorkPdf;
            // Page total of the current chunk before the current item was added; this is the count
            // recorded when the chunk is flushed without that item.
            int NbPage33 = 0;
            // Result array, grown by one slot per merged file written, in group order and then
            // chunk order.
            InfoEnvoi[] newInfoEnvoiSalesForce = new InfoEnvoi[] { };
            // In-memory PDFs of the chunk being built; it is emptied at the start of each group
            // and after each flush.
            ToolsServices.EsycomFile[] toolsObleroFileArray = new ToolsServices.EsycomFile[] { };
            ToolsServices.DestinataireCourrier DestinatairePreCourrier = new ToolsServices.DestinataireCourrier();
            ToolsServices.DestinataireCourrier DestinatairePostCourrier = new ToolsServices.DestinataireCourrier();
            // Deferred LINQ queries are re-run on each enumeration, so the sorted ItemToTreat
            // below is rebuilt by every First() and SkipWhile call.
            var Regroupement = from ItemGrouper in ListeOrigine.InfoPdfs
                               group ItemGrouper by ItemGrouper.CodeRegroupement into I
                               select new { Key = I.Key, Nb = I.Count() };
            foreach (var ItemGroup in Regroupement)
            {
                // Items of one document must sit next to each other in this order. The document
                // tracking below only compares each item with its neighbour.
                var ItemToTreat = from item in ListeOrigine.InfoPdfs
                                  where item.CodeRegroupement == ItemGroup.Key
                                  orderby item.CodeRegroupement,
                                          item.Ordre,
                                          item.NumPage,
                                          item.CodeNewDocument
                                  select item;
                string CodeRegroupement = ItemToTreat.First().CodeRegroupement;
                string RefInterne = ItemToTreat.First().RefInterne;
                // CodeNewDocument of the previous item; the initial text makes the group's first
                // item count as the start of a new document.
                string ExpediteurPrec = "Vide";
                int NbPageTotale = 0;
                int NbPagesDocument = 0;
                // Recipient, page-break flag and RefInterne come from the group's first item and
                // are copied onto every chunk written for the group.
                DestinatairePreCourrier = ItemToTreat.First().Destinataire;
                Boolean AvecSautDePage = ItemToTreat.First().AvecSautDePage;
                Array.Resize(ref toolsObleroFileArray, 0);
                // Number of files in the current chunk; it chooses between the single-file name
                // and the grouped name.
                int IndexFichier = 0;
                foreach (InfoEnvoi item in ItemToTreat)
                {
                    if ((item.PageToInsert != null) && (item.PageToInsert.FileData!=null))
                    {
                        InsertPageOptions op;
                        // Any other InsertOu text, null included, falls to the default and inserts
                        // on the first page.
                        switch (item.InsertOu)
                        {
                            case "toutes les pages":
                                op = InsertPageOptions.ToutesPages;
                                break;
                            case "la dernière page":
                                op = InsertPageOptions.DernierePage;
                                break;
                            default:
                                op = InsertPageOptions.PremierePage;
                                break;
                        }
                        // A first-page insertion is done once per document, on the item that opens
                        // a new CodeNewDocument. The other options apply to every item. NbPages is
                        // raised by one to count the inserted page.
                        if (ExpediteurPrec != item.CodeNewDocument || op != InsertPageOptions.PremierePage)
                        {
                            InsertPageToPDF(item.FullPathPdf, item.PageToInsert, op, ListeOrigine.RectoVerso);
                            item.NbPages = item.NbPages + 1;
                        }
                    }
                    if (!string.IsNullOrEmpty(item.FondDePage))
                    {
                        // insertion des fonds de page
                        InsertFondPageOptions op;
                        // With InsertFondPageInFirstPage only page 1 gets the background.
                        // AddFondDePageToPDF also skips even pages when RectoVerso is set.
                        if (item.InsertFondPageInFirstPage)
                            op = InsertFondPageOptions.PremierePage;
                        else
                            op = InsertFondPageOptions.ToutesPages;
                        AddFondDePageToPDF(item.FullPathPdf, item.FondDePage, ListeOrigine.RectoVerso, op);
                    }
                    // A document runs over the consecutive items that share its CodeNewDocument.
                    // Its last item is padded when the document's page count is odd, so in duplex
                    // printing the next document starts on a front side.
                    NbPagesDocument = (ExpediteurPrec != item.CodeNewDocument ? 0 : NbPagesDocument) + item.NbPages;
                    // Next item in the sorted group, found by reference; null when this item is
                    // the group's last one.
                    InfoEnvoi Suivant = ItemToTreat.SkipWhile(i => i != item).ElementAtOrDefault(1);
                    if ((Suivant == null || Suivant.CodeNewDocument != item.CodeNewDocument) && CommenceAuRecto == true)
                    {
                        // Padding needs both CommenceAuRecto and RectoVerso. Example: a document
                        // over two items of 2 and 3 pages totals 5, which is odd, so a blank page
                        // is appended to the second file, making it 4 pages and the document 6.
                        if ((NbPagesDocument & 1) == 1 & ListeOrigine.RectoVerso == true)
                            {
                            InsertPageToPDF(item.FullPathPdf, new ToolsServices.EsycomFile { FileData = Properties.Resources.BlankPage }, InsertPageOptions.DernierePage, ListeOrigine.RectoVerso);
                            item.NbPages = item.NbPages + 1;
                        }
                    }
                    NbPage33 = NbPageTotale;
                    NbPageTotale = NbPageTotale + item.NbPages;
                    // test if need to split the file
                    if (toolsObleroFileArray.Length != 0)
                    {
                        // Split rule: items are already buffered and adding this one reaches the
                        // limit. With pNbMaxPage 60, 50 buffered pages and a 12-page item give 62,
                        // so the 50 pages are flushed and the item starts the next chunk. A single
                        // item at or above the limit is never split, because the buffer is empty
                        // when it arrives.
                        if (NbPageTotale >= pNbMaxPage && pNbMaxPage > 0)
                        {
                            int pos;
                            pos = newInfoEnvoiSalesForce.Length;
                            Array.Resize(ref newInfoEnvoiSalesForce, pos + 1);
                            InfoEnvoiSalesForce = new InfoEnvoi();
                            // One file keeps the first file's name after RemoveAccent; several
                            // files get that name plus " ! ", the file count and " fichiers
                            // groupés.pdf".
                            NomPDFTravail = IndexFichier == 1 ? RemoveAccent(toolsObleroFileArray[0].FileName) : RemoveAccent(toolsObleroFileArray[0].FileName) + " ! " + IndexFichier + " fichiers groupés.pdf";
                            // CreateMergedPDF writes the merged file to the path given; its return
                            // value is not kept.
                            WorkPdf = CreateMergedPDF(PathPDFDestination + NomPDFTravail, toolsObleroFileArray, NomPDFTravail);
                            WorkPdf = null;
                            InfoEnvoiSalesForce.FullPathPdf = PathPDFDestination + NomPDFTravail;
                            InfoEnvoiSalesForce.Destinataire = DestinatairePreCourrier;
                            // NbPage33 excludes the current item, which belongs to the next chunk.
                            InfoEnvoiSalesForce.NbPages = NbPage33;
                            InfoEnvoiSalesForce.AvecSautDePage = AvecSautDePage;
                            InfoEnvoiSalesForce.CodeRegroupement = CodeRegroupement;
                            InfoEnvoiSalesForce.RefInterne = RefInterne;
                            newInfoEnvoiSalesForce.SetValue(InfoEnvoiSalesForce, pos);
                            Array.Resize(ref toolsObleroFileArray, 0);
                            // The current item opens the new chunk. IndexFichier is reset to 0
                            // here and raised to 1 just below.
                            NbPageTotale = item.NbPages;
                            IndexFichier = 0;
                        }
                    }
                    IndexFichier++;
                    // Updated after padding and splitting so the next item is compared with this
                    // item's document.
                    ExpediteurPrec = item.CodeNewDocument;

                    // Transform PDF to a Esyfil

                    ToolsServices.EsycomFile SrcPdf = new ToolsServices.EsycomFile();
                    // The bytes are read before File.Delete below; from here on the buffer is the
                    // only copy, and item.FullPathPdf no longer exists on disk.
                    byte[] fileData = FileToByteArray(item.FullPathPdf);
                    SrcPdf.FileData = fileData;
                    SrcPdf.FileName = Path.GetFileName(item.FullPathPdf);
                    int pos2 = toolsObleroFileArray.Length;
                    Array.Resize(ref toolsObleroFileArray, pos2 + 1);
                    toolsObleroFileArray.SetValue(SrcPdf, pos2);
                    SrcPdf = null;
                    File.Delete(item.FullPathPdf);
                }
                // Flushes the last chunk of the group. NbPages is the full running total, since
                // every buffered item belongs to this chunk.
                if (NbPageTotale > 0)
                {
                    if (toolsObleroFileArray.Length != 0)
                    {
                        int pos;
                        pos = newInfoEnvoiSalesForce.Length;
                        Array.Resize(ref newInfoEnvoiSalesForce, pos + 1);
                        InfoEnvoiSalesForce = new InfoEnvoi();
                        NomPDFTravail = IndexFichier == 1 ? RemoveAccent(toolsObleroFileArray[0].FileName) : RemoveAccent(toolsObleroFileArray[0].FileName) + " ! " + IndexFichier + " fichiers groupés.pdf";
                        WorkPdf = CreateMergedPDF(PathPDFDestination + NomPDFTravail, toolsObleroFileArray, NomPDFTravail);
                        WorkPdf = null;
                        InfoEnvoiSalesForce.FullPathPdf = PathPDFDestination + NomPDFTravail;
                        InfoEnvoiSalesForce.Destinataire = DestinatairePreCourrier;
                        InfoEnvoiSalesForce.NbPages = NbPageTotale;
                        InfoEnvoiSalesForce.AvecSautDePage = AvecSautDePage;
                        InfoEnvoiSalesForce.CodeRegroupement = CodeRegroupement;
                        InfoEnvoiSalesForce.RefInterne = RefInterne;
                        newInfoEnvoiSalesForce.SetValue(InfoEnvoiSalesForce, pos);
                    }
                }
            }
            // Empties the shared buffer before returning.
            Array.Resize(ref toolsObleroFileArray, 0);
            return newInfoEnvoiSalesForce;
        }

        /// <summary>
        /// A pli is in error when its ResultatEnvoi message contains "erreur" in any letter case. A
        /// null result or an empty message gives false. This matches the "Erreur : " messages that
        /// GrouperPdfFacilyDoc writes.
        /// </summary>
        public bool IsPliEnErreur(InfoEnvoi pli)
        {
            bool retVal = false;
            if (pli.ResultatEnvoi != null)
            {
                if (!String.IsNullOrEmpty(pli.ResultatEnvoi.Message))
                {
                    retVal = pli.ResultatEnvoi.Message.ToLower().Contains("erreur");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Merges items per CodeRegroupement after ConstruitPliAEnvoyer has prepared each one.
        /// Items already in error, and items whose processing throws, are put into the result as
        /// they are instead of being merged. The result therefore mixes these error items with the
        /// merged entries. With LimiteNbPage, each output is capped at 30 pages, counting the annex
        /// pages of the incoming item.
        /// </summary>
        public InfoEnvoi[] GrouperPdfFacilyDoc(ParametresPdfAEnvoyer ListeOrigine, string PathPDFOrigine, string PathPDFDestination, Boolean CommenceAuRecto, bool LimiteNbPage = false)
        { 
            InfoEnvoi InfoEnvoiSalesForce;
            ToolsServices.EsycomFile WorkPdf;
            int NbPage33 = 0;
            InfoEnvoi[] newInfoEnvoiSalesForce = new InfoEnvoi[] { };
            ToolsServices.EsycomFile[] toolsObleroFileArray = new ToolsServices.EsycomFile[] { };
            ToolsServices.DestinataireCourrier DestinatairePreCourrier = new ToolsServices.DestinataireCourrier();
            ToolsServices.DestinataireCourrier DestinatairePostCourrier = new ToolsServices.DestinataireCourrier();
            var Regroupement = from ItemGrouper in ListeOrigine.InfoPdfs
                               group ItemGrouper by ItemGrouper.CodeRegroupement into I
                               select new { Key = I.Key, Nb = I.Count() };
            foreach (var ItemGroup in Regroupement)
            {
                var ItemToTreat = from item in ListeOrigine.InfoPdfs
                                  where item.CodeRegroupement == ItemGroup.Key
                                  orderby item.CodeRegroupement,
                                          item.Ordre,
                                          item.NumPage,
                                          item.CodeNewDocument
                                  select item;
                int IndexFichier = 0;
                int NbPageTotale = 0;
                Array.Resize(ref toolsObleroFileArray, 0);
                InfoEnvoi LastPli;
                InfoEnvoi FirstPli;
                // FirstPli supplies the fields of each merged entry and moves to the item that
                // opens each new chunk. LastPli is compared by reference so that the group's last
                // item is not padded.
                FirstPli = ItemToTreat.First();
                LastPli = ItemToTreat.Last();
                foreach (InfoEnvoi item in ItemToTreat)
                {
                    try
                    {
                        // An item already in error goes into the result as it is; its file is
                        // neither merged nor deleted.
                        if (IsPliEnErreur(item) == true)
                        {
                            Array.Resize(ref newInfoEnvoiSalesForce, newInfoEnvoiSalesForce.Length + 1);
                            newInfoEnvoiSalesForce.SetValue(item, newInfoEnvoiSalesForce.Length - 1);
                            continue;
                        }
                        ConstruitPliAEnvoyer(item, ListeOrigine.RectoVerso, ListeOrigine.IndexFichier, false);
                        // On ajoute une page blanche si le nombre de pages est impair en recto verso, sauf pour le dernier fichier
                        if (((item.NbPages & 1) == 1) && ListeOrigine.RectoVerso && (item != LastPli))
                            {
                            InsertBlankPageToPDF(item.FullPathPdf);
                            item.NbPages = item.NbPages + 1;
                        }
                        NbPage33 = NbPageTotale;
                        NbPageTotale = NbPageTotale + item.NbPages;
                        if (LimiteNbPage == true)
                        {
                            int max_page = 30;
                            // The test adds the incoming item's NbPageAnnexe, which NbPageTotale
                            // does not count. Example: 20 buffered pages plus an 8-page item with
                            // 4 annex pages gives 32 > 30, so the 20 pages are flushed and the
                            // item starts a new chunk.
                            if (NbPage33 + item.NbPages + item.NbPageAnnexe > max_page && toolsObleroFileArray.Length != 0)
                            {
                                // The entry is built from the chunk's first item. Background,
                                // inserted page and attachments are cleared so they are not
                                // applied again to the merged file.
                                InfoEnvoiSalesForce = new InfoEnvoi(FirstPli, false);
                                string NomPDFGener;
                                int iNewDoc = newInfoEnvoiSalesForce.Length;
                                Array.Resize(ref newInfoEnvoiSalesForce, iNewDoc + 1);
                                NomPDFGener = IndexFichier == 1 ? RemoveAccent(toolsObleroFileArray[0].FileName) : RemoveAccent(toolsObleroFileArray[0].FileName) + " ! " + IndexFichier + " fichiers groupés.pdf";
                                InfoEnvoiSalesForce.FullPathPdf = PathPDFDestination + NomPDFGener;
                                InfoEnvoiSalesForce.FondDePage = null;
                                InfoEnvoiSalesForce.PageToInsert = null;
                                InfoEnvoiSalesForce.PiecesJointes = null;
                                InfoEnvoiSalesForce.NbPages = NbPage33;
                                try
                                {
                                    WorkPdf = CreateMergedPDF(PathPDFDestination + NomPDFGener, toolsObleroFileArray, NomPDFGener);
                                    WorkPdf = null;
                                }
                                catch (Exception ex)
                                {
                                    // A merge failure is recorded with the "Erreur : " prefix so
                                    // that IsPliEnErreur flags the entry. The entry is still added
                                    // and the buffer is still emptied.
                                    InfoEnvoiSalesForce.ResultatEnvoi = new ToolsServices.RetourEnvoiCourrier();
                                    InfoEnvoiSalesForce.ResultatEnvoi.Message = "Erreur : " + ex.Message;
                                }
                                newInfoEnvoiSalesForce.SetValue(InfoEnvoiSalesForce, iNewDoc);
                                Array.Resize(ref toolsObleroFileArray, 0);
                                NbPageTotale = item.NbPages;
                                IndexFichier = 0;
                                // The current item, not yet buffered, becomes the first item of
                                // the next chunk.
                                FirstPli = item;
                            }
                        }
                        IndexFichier++;
                        // Transform PDF to a Esyfil
                        byte[] fileData = FileToByteArray(item.FullPathPdf);
                        ToolsServices.EsycomFile SrcPdf = new ToolsServices.EsycomFile();
                        SrcPdf.FileData = fileData;
                        SrcPdf.FileName = Path.GetFileName(item.FullPathPdf);
                        int pos2 = toolsObleroFileArray.Length;
                        Array.Resize(ref toolsObleroFileArray, pos2 + 1);
                        toolsObleroFileArray.SetValue(SrcPdf, pos2);
                        SrcPdf = null;
                        File.Delete(item.FullPathPdf);
                    }
                    catch (Exception ex)
                    {
                        // Any failure while handling this item marks it in error and adds it to
                        // the result; the loop then goes on with the next item.
                        item.ResultatEnvoi = new ToolsServices.RetourEnvoiCourrier();
                        item.ResultatEnvoi.Message = "Erreur : " + ex.Message;
                        Array.Resize(ref newInfoEnvoiSalesForce, newInfoEnvoiSalesForce.Length + 1);
                        newInfoEnvoiSalesForce.SetValue(item, newInfoEnvoiSalesForce.Length - 1);
                    }
                }
                // Final flush of the group. Unlike the flush inside the loop, it has no try, so a
                // merge failure here leaves the method.
                if (NbPageTotale > 0 && toolsObleroFileArray.Length != 0)
                {
                    int pos;
                    string NomPDFGener;
                    pos = newInfoEnvoiSalesForce.Length;
                    Array.Resize(ref newInfoEnvoiSalesForce, pos + 1);
                    InfoEnvoiSalesForce = new InfoEnvoi(FirstPli, false);
                    NomPDFGener = IndexFichier == 1 ? RemoveAccent(toolsObleroFileArray[0].FileName) : RemoveAccent(toolsObleroFileArray[0].FileName) + " ! " + IndexFichier + " fichiers groupés.pdf";
                    WorkPdf = CreateMergedPDF(PathPDFDestination + NomPDFGener, toolsObleroFileArray, NomPDFGener);
                    WorkPdf = null;
                    InfoEnvoiSalesForce.FullPathPdf = PathPDFDestination + NomPDFGener;
                    InfoEnvoiSalesForce.FondDePage = null;
                    InfoEnvoiSalesForce.PageToInsert = null;
                    InfoEnvoiSalesForce.PiecesJointes = null;
                    InfoEnvoiSalesForce.NbPages = NbPageTotale;
                    newInfoEnvoiSalesForce.SetValue(InfoEnvoiSalesForce, pos);
                }
            }
            Array.Resize(ref toolsObleroFileArray, 0);
            return newInfoEnvoiSalesForce;
        }
        /// <summary>
        /// Merges every item of each CodeRegroupement group into one PDF, with no page insertion,
        /// padding or page limit. Items are ordered by CodeNewDocument before NumPage. PathPDF is
        /// concatenated directly with the file name. Source files are deleted after reading.
        /// </summary>
        public InfoEnvoi[] SimpleRegroupement(ParametresPdfAEnvoyer ListeOrigine, string PathPDF)
        {
            InfoEnvoi[] newInfoEnvoiSalesForce = new InfoEnvoi[] { };
            ToolsServices.EsycomFile[] toolsObleroFileArray = new ToolsServices.EsycomFile[] { };
            ToolsServices.DestinataireCourrier DestinatairePreCourrier = new ToolsServices.DestinataireCourrier();
            ToolsServices.DestinataireCourrier DestinatairePostCourrier = new ToolsServices.DestinataireCourrier();
            var Regroupement = from ItemGrouper in ListeOrigine.InfoPdfs
                               group ItemGrouper by ItemGrouper.CodeRegroupement into I
                               select new { Key = I.Key, Nb = I.Count() };
            foreach (var ItemGroup in Regroupement)
            {
                var ItemToTreat = from item in ListeOrigine.InfoPdfs
                                  where item.CodeRegroupement == ItemGroup.Key
                                  orderby item.CodeRegroupement,
                                          item.Ordre,
                                          item.CodeNewDocument,
                                          item.NumPage
                                  select item;
                string CodeRegroupement = ItemToTreat.First().CodeRegroupement, RefInterne = ItemToTreat.First().RefInterne;
                DestinatairePreCourrier = ItemToTreat.First().Destinataire;
                Boolean AvecSautDePage = ItemToTreat.First().AvecSautDePage;
                Array.Resize(ref toolsObleroFileArray, 0);
                int NbPageTotale = 0;
                foreach (InfoEnvoi item in ItemToTreat)
                {
                    // Transform PDF to a Esyfil
                    byte[] fileData = FileToByteArray(item.FullPathPdf);
                    ToolsServices.EsycomFile SrcPdf = new ToolsServices.EsycomFile();
                    SrcPdf.FileData = fileData;
                    SrcPdf.FileName = Path.GetFileName(item.FullPathPdf);
                    int pos2 = toolsObleroFileArray.Length;
                    Array.Resize(ref toolsObleroFileArray, pos2 + 1);
                    toolsObleroFileArray.SetValue(SrcPdf, pos2);
                    SrcPdf = null;
                    File.Delete(item.FullPathPdf);
                    // NbPages of each item is summed as it stands; nothing here changes a file's
                    // page count.
                    NbPageTotale = NbPageTotale + item.NbPages;
                }
                int NewDoc = newInfoEnvoiSalesForce.Length;
                Array.Resize(ref newInfoEnvoiSalesForce, NewDoc + 1);
                InfoEnvoi InfoEnvoiSalesForce;
                InfoEnvoiSalesForce = new InfoEnvoi();
                string NomPDFGener = "";
                // Nb is the item count of the group. A single item gets the " - Sans
                // regroupement.pdf" suffix; otherwise the count and " fichiers groupés.pdf" follow
                // the first file's name.
                NomPDFGener = ItemGroup.Nb == 1 ? RemoveAccent(toolsObleroFileArray[0].FileName) + " - Sans regroupement.pdf" : RemoveAccent(toolsObleroFileArray[0].FileName) + " - " + ItemGroup.Nb + " fichiers groupés.pdf";
                ToolsServices.EsycomFile WorkPdf = CreateMergedPDF(PathPDF + NomPDFGener, toolsObleroFileArray, NomPDFGener);
                WorkPdf = null;
                InfoEnvoiSalesForce.FullPathPdf = PathPDF + NomPDFGener;
                InfoEnvoiSalesForce.Destinataire = DestinatairePreCourrier;
                InfoEnvoiSalesForce.NbPages = NbPageTotale;
                InfoEnvoiSalesForce.AvecSautDePage = AvecSautDePage;
                InfoEnvoiSalesForce.CodeRegroupement = CodeRegroupement;
                InfoEnvoiSalesForce.RefInterne = RefInterne;
                newInfoEnvoiSalesForce.SetValue(InfoEnvoiSalesForce, NewDoc);
            }
            Array.Resize(ref toolsObleroFileArray, 0);
            return newInfoEnvoiSalesForce;
        }
        /// <summary>
        /// Merges each CodeRegroupement group of a plain array into one PDF. When CommenceAuRecto
        /// is set, every item except the group's last is passed through InsertBlankPageToPDF,
        /// whatever the duplex setting. Source files are deleted after reading.
        /// </summary>
        public InfoEnvoi[] OldGrouperPdf(InfoEnvoi[] ListeOrigine, string PathPDFOrigine, string PathPDFDestination, Boolean CommenceAuRecto)
        {
            InfoEnvoi[] newInfoEnvoiSalesForce = new InfoEnvoi[] { };
            ToolsServices.EsycomFile[] toolsObleroFileArray = new ToolsServices.EsycomFile[] { };
            ToolsServices.DestinataireCourrier DestinatairePreCourrier = new ToolsServices.DestinataireCourrier();
            ToolsServices.DestinataireCourrier DestinatairePostCourrier = new ToolsServices.DestinataireCourrier();
            var Regroupement = from ItemGrouper in ListeOrigine
                               group ItemGrouper by ItemGrouper.CodeRegroupement into I
                               select new { Key = I.Key, Nb = I.Count() };
            foreach (var ItemGroup in Regroupement)
            {
                var ItemToTreat = from item in ListeOrigine
                                  where item.CodeRegroupement == ItemGroup.Key
                                  orderby item.CodeRegroupement,
                                          item.Ordre,
                                          item.NumPage
                                  select item;
                string CodeRegroupement = ItemToTreat.First().CodeRegroupement;
                string RefInterne = ItemToTreat.First().RefInterne;
                DestinatairePreCourrier = ItemToTreat.First().Destinataire;
                Boolean AvecSautDePage = ItemToTreat.First().AvecSautDePage;
                Array.Resize(ref toolsObleroFileArray, 0);
                int NbPageTotale = 0;
                int Indice = 0;
                foreach (InfoEnvoi item in ItemToTreat)
                {
                    // Indice is the 1-based position in the sorted group. Count re-enumerates the
                    // group, and the item at the last position is not padded.
                    Indice++;
                    if (CommenceAuRecto == true)
                    {
                        if (Indice < ItemToTreat.Count<InfoEnvoi>())
                        {
                            InsertBlankPageToPDF(item.FullPathPdf);
                        }
                    }
                    // Transform PDF to a Esyfil
                    byte[] fileData = FileToByteArray(item.FullPathPdf);
                    ToolsServices.EsycomFile SrcPdf = new ToolsServices.EsycomFile();
                    SrcPdf.FileData = fileData;
                    SrcPdf.FileName = Path.GetFileName(item.FullPathPdf);
                    int pos2 = toolsObleroFileArray.Length;
                    Array.Resize(ref toolsObleroFileArray, pos2 + 1);
                    toolsObleroFileArray.SetValue(SrcPdf, pos2);
                    SrcPdf = null;
                    File.Delete(item.FullPathPdf);
                    NbPageTotale = NbPageTotale + item.NbPages;
                    // item.NbPages is not raised after padding here, so the blank page is counted
                    // separately, using the same odd test as InsertBlankPageToPDF. Example: items
                    // of 3, 2 and 5 pages give 4 + 2 + 5 = 11.
                    if (CommenceAuRecto == true && ((item.NbPages & 1) == 1) && Indice < ItemToTreat.Count<InfoEnvoi>())
                    {
                        NbPageTotale = NbPageTotale + 1;
                    }
                }
                int NewDoc = newInfoEnvoiSalesForce.Length;
                Array.Resize(ref newInfoEnvoiSalesForce, NewDoc + 1);
                InfoEnvoi InfoEnvoiSalesForce;
                InfoEnvoiSalesForce = new InfoEnvoi();
                string NomPDFGener = "";
                // Same naming scheme as SimpleRegroupement, written under PathPDFDestination.
                NomPDFGener = ItemGroup.Nb == 1 ? RemoveAccent(toolsObleroFileArray[0].FileName) + " - Sans regroupement.pdf" : RemoveAccent(toolsObleroFileArray[0].FileName) + " - " + ItemGroup.Nb + " fichiers groupés.pdf";
                ToolsServices.EsycomFile WorkPdf = CreateMergedPDF(PathPDFDestination + NomPDFGener, toolsObleroFileArray, NomPDFGener);
                WorkPdf = null;
                InfoEnvoiSalesForce.FullPathPdf = PathPDFDestination + NomPDFGener;
                InfoEnvoiSalesForce.Destinataire = DestinatairePreCourrier;
                InfoEnvoiSalesForce.NbPages = NbPageTotale;
                InfoEnvoiSalesForce.AvecSautDePage = AvecSautDePage;
                InfoEnvoiSalesForce.CodeRegroupement = CodeRegroupement;
                InfoEnvoiSalesForce.RefInterne = RefInterne;
                newInfoEnvoiSalesForce.SetValue(InfoEnvoiSalesForce, NewDoc);
            }
            Array.Resize(ref ListeOrigine, 0);
            Array.Resize(ref toolsObleroFileArray, 0);
            return newInfoEnvoiSalesForce;
        }

        /// <summary>
        /// Stamps an image beneath the pages of targetPDF and rewrites that file in place. It
        /// returns targetPDF in every case. The file is left unchanged when the background file
        /// does not exist or the target cannot be deleted.
        /// </summary>
        public string AddFondDePageToPDF(string targetPDF, string FichierFondDePage, bool RectoVerso, InsertFondPageOptions InsertFondPageOu)
        {
            if (File.Exists(FichierFondDePage) == true)
            {
                ToolsServices.EsycomFile WorkPdf = new ToolsServices.EsycomFile();
                Boolean proceed = true;
                // The whole PDF is loaded first, because the file is deleted and recreated at the
                // same path while the reader works from this copy.
                byte[] pdfWork = FileToByteArray(targetPDF);
                try
                {
                    if (File.Exists(targetPDF))
                        File.Delete(targetPDF);
                }
                catch (System.Exception)
                {
                    // If the old file cannot be removed, the method returns at once without
                    // stamping.
                    return targetPDF;
                }

                using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
                {
                    PdfReader FondDePageReader = new PdfReader(pdfWork);
                    // The image is anchored at the page origin and scaled to fit A4 while keeping
                    // its proportions.
                    Image FondDePage = Image.GetInstance(FichierFondDePage);
                    FondDePage.SetAbsolutePosition(0f, 0f);
                    FondDePage.ScaleToFit(PageSize.A4);
                    FondDePage.Alignment = Image.UNDERLYING;
                    using (PdfStamper stamper = new PdfStamper(FondDePageReader, stream))
                    {
                        for (int i = 1; i <= FondDePageReader.NumberOfPages; i++)
                        {
                            // In duplex, even pages are backs and get no background; with
                            // PremierePage, only page 1 gets it. Example: 5 pages in duplex with
                            // ToutesPages stamps pages 1, 3 and 5.
                            if ((RectoVerso == true && (i & 1) == 0) || (i > 1 && InsertFondPageOu == InsertFondPageOptions.PremierePage))
                            {
                                proceed = false;
                            }
                            if (proceed)
                            {
                                // The under-content layer places the image behind the page's
                                // existing content.
                                PdfContentByte content = stamper.GetUnderContent(i);
                                content.AddImage(FondDePage);
                            }
                            // Reset so that each page is judged on its own.
                            proceed = true;
                        }
                        stamper.Close();
                    }
                    stream.Close();
                    stream.Dispose();
                }
            }
            return targetPDF;
        }
        /// <summary>
        /// Rewrites targetPDF in place. With before set, a blank page is always put first, so 4
        /// pages become 5. Otherwise a blank page is appended only when the count is odd: 3 pages
        /// become 4, and 4 stay 4. If the old file cannot be deleted, it is returned unchanged.
        /// </summary>
        public string InsertBlankPageToPDF(string targetPDF, Boolean before = false)
        {
            // Loaded into memory before the delete, so the copy below reads from these bytes while
            // writing to the same path.
            byte[] pdfWork = FileToByteArray(targetPDF);
            try
            {
                if (File.Exists(targetPDF))
                    File.Delete(targetPDF);
            }
            catch (System.Exception)
            {
                return targetPDF;
            }

            using (FileStream stream = new FileStream(targetPDF, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                // The blank page is the first page of the embedded BlankPage resource; the same
                // imported page serves for either position.
                PdfReader blank = new PdfReader(Properties.Resources.BlankPage);
                PdfCopy copy = new PdfCopy(document, stream);
                PdfWriter writer = copy;
                PdfImportedPage blank0 = writer.GetImportedPage(blank, 1);
                document.Open();
                PdfReader reader = new PdfReader(pdfWork);
                if (before)
                    copy.AddPage(blank0);
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    PdfImportedPage page = writer.GetImportedPage(reader, i);
                    copy.AddPage(page);
                }
                if (!before)
                {
                    // The odd test is what lets callers add one page to NbPages only for odd
                    // counts.
                    if ((reader.NumberOfPages & 1) == 1)
                    {
                        copy.AddPage(blank0);
                    }
                }
                reader.Close();
                reader = null;
                blank.Close();
                blank = null;
                if (document != null)
                {
                    if (document.PageNumber > 0)
                        document.Close();
                }
                copy.Close();
                stream.Close();
                stream.Dispose();
                return targetPDF;
            }
        }
    }
}
