using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ZALLELOR.MOFDll
{
    /// <summary>
    /// Paramètres de l'utilisateur, rangés par section ("Excel", "Excel\Courrier", "Versions",
    /// les sections Word...) dans le fichier Parametres.dll du dossier GetParametrePath(). Le
    /// fichier est relu à chaque lecture et écriture, si bien que plusieurs instances ouvertes en
    /// même temps voient les mêmes valeurs. Une valeur écrite cryptée est chiffrée pour
    /// l'utilisateur Windows courant et se relit en clair avec crypted à true.
    /// </summary>
    public class Parametres : IDisposable
    {
        private readonly string _Section;
        private readonly string _Fichier;

        /// <summary>
        /// Fichier vide : le fichier Parametres.dll du dossier des paramètres.
        /// </summary>
        public Parametres(string Section = "", string Fichier = "")
        {
            _Section = Section ?? "";
            _Fichier = string.IsNullOrEmpty(Fichier) ? Path.Combine(GetParametrePath(), "Parametres.dll") : Fichier;
        }

        /// <summary>
        /// Dossier des paramètres de l'utilisateur, avec ses sous-dossiers BAT, Apercu et FondDePage.
        /// </summary>
        public static string GetParametrePath()
        {
            string Dossier = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZenrevioOffice");
            foreach (string SousDossier in new[] { "BAT", "Apercu", "FondDePage" })
            {
                Directory.CreateDirectory(Path.Combine(Dossier, SousDossier));
            }
            return Dossier;
        }

        public string GetParametre(string Nom, string Defaut = "", bool crypted = false)
        {
            XElement Param = TrouveParametre(Charge(_Fichier), _Section, Nom, false);
            if (Param == null)
            {
                return Defaut;
            }
            string Valeur = Param.Value;
            if (crypted && Valeur != "")
            {
                try
                {
                    Valeur = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(Valeur), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception)
                {
                    // Valeur enregistrée en clair : elle est rendue telle quelle.
                }
            }
            return Valeur;
        }

        public bool GetBooleanParametre(string Nom, bool Defaut = false)
        {
            bool Valeur;
            return bool.TryParse(GetParametre(Nom, "", false), out Valeur) ? Valeur : Defaut;
        }

        public void SetParametre(string Nom, string Valeur, bool crypted = false)
        {
            Valeur = Valeur ?? "";
            if (crypted && Valeur != "")
            {
                Valeur = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(Valeur), null, DataProtectionScope.CurrentUser));
            }
            XDocument Doc = Charge(_Fichier);
            TrouveParametre(Doc, _Section, Nom, true).Value = Valeur;
            Doc.Save(_Fichier);
        }

        /// <summary>
        /// Reprend dans cette section les paramètres d'un fichier exporté par ExtractToFile. Le
        /// chemin est le fichier, pour ses paramètres généraux, ou le fichier suivi du nom d'un
        /// onglet ("fichier.xml\Courrier"), pour les paramètres de cet onglet.
        /// </summary>
        public void ExtractAllParamFromFile(string Chemin)
        {
            string Fichier = Chemin;
            while (!string.IsNullOrEmpty(Fichier) && !File.Exists(Fichier))
            {
                Fichier = Path.GetDirectoryName(Fichier);
            }
            if (string.IsNullOrEmpty(Fichier))
            {
                return;
            }
            string Partie = Chemin.Substring(Fichier.Length).Trim('\\', '/');
            XElement Section = Charge(Fichier).Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Nom") == Partie);
            if (Section == null)
            {
                return;
            }
            XDocument Doc = Charge(_Fichier);
            foreach (XElement Param in Section.Elements("Parametre"))
            {
                TrouveParametre(Doc, _Section, (string)Param.Attribute("Nom"), true).Value = Param.Value;
            }
            Doc.Save(_Fichier);
        }

        /// <summary>
        /// Exporte dans un fichier XML les paramètres généraux de l'application de cette section
        /// ("Word", "Excel"), sous le nom vide, et ceux de son onglet, sous le nom de l'onglet
        /// ("Courrier"...), pour que le fichier se reprenne dans l'une ou l'autre application.
        /// </summary>
        public void ExtractToFile(string Chemin)
        {
            XDocument Doc = Charge(_Fichier);
            int Separateur = _Section.IndexOf('\\');
            XElement Export = new XElement("Parametres", CopieSection(Doc, Separateur < 0 ? _Section : _Section.Substring(0, Separateur), ""));
            if (Separateur >= 0)
            {
                Export.Add(CopieSection(Doc, _Section, _Section.Substring(Separateur + 1)));
            }
            new XDocument(Export).Save(Chemin);
        }

        private static XElement CopieSection(XDocument Doc, string Section, string Nom)
        {
            XElement Sec = Doc.Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Nom") == Section);
            return new XElement("Section", new XAttribute("Nom", Nom), Sec == null ? null : Sec.Elements("Parametre"));
        }

        private static XDocument Charge(string Fichier)
        {
            return File.Exists(Fichier) ? XDocument.Load(Fichier) : new XDocument(new XElement("Parametres"));
        }

        private static XElement TrouveParametre(XDocument Doc, string Section, string Nom, bool Cree)
        {
            XElement Sec = Doc.Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Nom") == Section);
            if (Sec == null)
            {
                if (!Cree) return null;
                Sec = new XElement("Section", new XAttribute("Nom", Section));
                Doc.Root.Add(Sec);
            }
            XElement Param = Sec.Elements("Parametre").FirstOrDefault(p => (string)p.Attribute("Nom") == Nom);
            if (Param == null && Cree)
            {
                Param = new XElement("Parametre", new XAttribute("Nom", Nom));
                Sec.Add(Param);
            }
            return Param;
        }

        public void Dispose()
        {
        }
    }
}
