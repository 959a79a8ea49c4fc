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
        /// Reprend les paramètres de cette section depuis un fichier exporté par ExtractToFile. Le
        /// chemin peut être suivi du nom d'un onglet ("fichier.xml\Courrier") : seul le fichier
        /// existant en tête du chemin est lu.
        /// </summary>
        public void ExtractAllParamFromFile(string Chemin)
        {
            while (!string.IsNullOrEmpty(Chemin) && !File.Exists(Chemin))
            {
                Chemin = Path.GetDirectoryName(Chemin);
            }
            if (string.IsNullOrEmpty(Chemin))
            {
                return;
            }
            XElement Section = Charge(Chemin).Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Nom") == _Section);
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
        /// Exporte les paramètres de cette section dans un fichier XML.
        /// </summary>
        public void ExtractToFile(string Chemin)
        {
            XElement Section = Charge(_Fichier).Root.Elements("Section").FirstOrDefault(s => (string)s.Attribute("Nom") == _Section)
                               ?? new XElement("Section", new XAttribute("Nom", _Section));
            new XDocument(new XElement("Parametres", Section)).Save(Chemin);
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
