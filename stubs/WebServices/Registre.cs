// Local stand-in for the maker's web services (stubs/WebServices, named in the README): the folder
// in which the stand-in records every send, and how a record is written and found again by its id.
// The folder is ZENREVIO_SERVICE_DIR, else the DossierService setting, else
// <ApplicationData>/ZenrevioOffice/Service. A record is <folder>/<operation>/<id>/ holding
// request.xml (the parameters, without passwords or file bytes), the files under their own names
// and statut.txt (the status that the tracking call gives back; a person may rewrite it).
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ZALLELOR.WebServicesWrapper
{
    internal static class Registre
    {
        public static string Dossier()
        {
            string dossier = Environment.GetEnvironmentVariable("ZENREVIO_SERVICE_DIR");
            if (string.IsNullOrEmpty(dossier))
                dossier = Properties.Settings.Default.DossierService;
            if (string.IsNullOrEmpty(dossier))
                dossier = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZenrevioOffice", "Service");
            Directory.CreateDirectory(dossier);
            return dossier;
        }

        /// <summary>Folder of the record with this id, or null.</summary>
        public static string Cherche(string Id)
        {
            Id = (Id ?? "").Trim();
            if (Id == "" || Id.Contains("..") || Id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            foreach (string operation in Directory.GetDirectories(Dossier()))
            {
                string dossier = Path.Combine(operation, Id);
                if (Directory.Exists(dossier))
                    return dossier;
            }
            return null;
        }

        /// <summary>Page count of a PDF; throws when the data is not a readable PDF.</summary>
        public static int NbPages(byte[] Pdf)
        {
            var reader = new iTextSharp.text.pdf.PdfReader(Pdf);
            try
            {
                return reader.NumberOfPages;
            }
            finally
            {
                reader.Close();
            }
        }
    }

    /// <summary>One send being recorded.</summary>
    internal sealed class Envoi
    {
        public readonly string Id;
        public readonly string Dossier;
        private readonly XElement Requete;

        public Envoi(string Operation)
        {
            Id = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Dossier = Path.Combine(Registre.Dossier(), Operation, Id);
            Requete = new XElement("Requete", new XAttribute("Operation", Operation), new XAttribute("Id", Id), new XAttribute("Date", DateTime.Now.ToString("s")));
            Directory.CreateDirectory(Dossier);
        }

        public Envoi Parametre(string Nom, object Valeur)
        {
            XElement element = new XElement(Nom);
            if (Valeur is string)
            {
                element.Value = (string)Valeur;
            }
            else if (Valeur != null)
            {
                XDocument doc = new XDocument();
                using (XmlWriter writer = doc.CreateWriter())
                {
                    new XmlSerializer(Valeur.GetType()).Serialize(writer, Valeur);
                }
                element.Add(doc.Root);
            }
            Requete.Add(element);
            return this;
        }

        public Envoi Fichier(string Nom, byte[] Donnees)
        {
            Nom = Path.GetFileName(Nom ?? "");
            foreach (char c in Path.GetInvalidFileNameChars())
                Nom = Nom.Replace(c, '_');
            if (Nom == "" || Nom == "request.xml" || Nom == "statut.txt")
                Nom = "fichier_" + Nom;
            string chemin = Path.Combine(Dossier, Nom);
            for (int i = 2; File.Exists(chemin); i++)
                chemin = Path.Combine(Dossier, i + "_" + Nom);
            File.WriteAllBytes(chemin, Donnees ?? new byte[0]);
            return this;
        }

        public void Enregistre(string Statut)
        {
            Requete.Save(Path.Combine(Dossier, "request.xml"));
            File.WriteAllText(Path.Combine(Dossier, "statut.txt"), Statut + " le " + DateTime.Now.ToString("dd/MM/yyyy à HH:mm"));
        }
    }
}
