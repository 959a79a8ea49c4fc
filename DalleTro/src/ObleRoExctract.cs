using System;
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace DalleTro
{
    /// <summary>
    /// Extraction du texte reconstitué en lignes (méthode "PDFTOOLS") : les mots d'une page sont
    /// lus avec leur position et rangés en lignes, de haut en bas puis de gauche à droite. Deux
    /// mots sont sur la même ligne quand leurs lignes de base diffèrent de moins de la tolérance
    /// (en points).
    /// </summary>
    public class ObleRoExctract
    {
        /// <summary>
        /// Lignes des pages firstPage à lastPage (-1 : jusqu'à la dernière).
        /// </summary>
        public string[] extractReconstructedText(string pdf, int firstPage, int lastPage, float tol)
        {
            List<string> Lignes = new List<string>();
            using (PdfDocument Doc = PdfDocument.Open(pdf))
            {
                int Derniere = lastPage == -1 ? Doc.NumberOfPages : Math.Min(lastPage, Doc.NumberOfPages);
                for (int p = firstPage; p <= Derniere; p++)
                {
                    Lignes.AddRange(Reconstitue(Doc.GetPage(p).GetWords(), tol));
                }
            }
            return Lignes.ToArray();
        }

        /// <summary>
        /// Lignes des mots dont le centre tombe dans la zone (en mm depuis le coin haut gauche de
        /// la page), la zone étant agrandie en hauteur de vtol mm de chaque côté.
        /// </summary>
        public string[] ExtractionParZoneAvecToleranceVerticale(string pdf, int page, float left, float top, float height, float width, float tol, int vtol)
        {
            using (PdfDocument Doc = PdfDocument.Open(pdf))
            {
                Page Page = Doc.GetPage(page);
                double Gauche = iTextSharp.text.Utilities.MillimetersToPoints(left);
                double Droite = iTextSharp.text.Utilities.MillimetersToPoints(left + width);
                double Haut = Page.Height - iTextSharp.text.Utilities.MillimetersToPoints(top - vtol);
                double Bas = Page.Height - iTextSharp.text.Utilities.MillimetersToPoints(top + height + vtol);
                IEnumerable<Word> Mots = Page.GetWords().Where(m => m.BoundingBox.Centroid.X >= Gauche && m.BoundingBox.Centroid.X <= Droite
                                                                  && m.BoundingBox.Centroid.Y >= Bas && m.BoundingBox.Centroid.Y <= Haut);
                return Reconstitue(Mots, tol).ToArray();
            }
        }

        private static IEnumerable<string> Reconstitue(IEnumerable<Word> Mots, float tol)
        {
            List<List<Word>> Lignes = new List<List<Word>>();
            foreach (Word Mot in Mots.OrderByDescending(m => m.BoundingBox.Bottom))
            {
                List<Word> Ligne = Lignes.LastOrDefault();
                if (Ligne == null || Math.Abs(Ligne[0].BoundingBox.Bottom - Mot.BoundingBox.Bottom) > tol)
                {
                    Ligne = new List<Word>();
                    Lignes.Add(Ligne);
                }
                Ligne.Add(Mot);
            }
            return Lignes.Select(l => string.Join(" ", l.OrderBy(m => m.BoundingBox.Left).Select(m => m.Text)));
        }
    }
}
