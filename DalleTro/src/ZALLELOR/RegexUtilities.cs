// Pièce partagée du produit (ZALLELOR.MOFDll.RegexUtilities), écrite d'après ses appelants
// (options et paramètres des compléments Excel et Word) : contrôle d'une adresse e-mail saisie.
using System;
using System.Text.RegularExpressions;

namespace ZALLELOR.MOFDll
{
    public class RegexUtilities
    {
        /// <summary>
        /// Vrai pour une adresse de la forme nom@domaine.extension, sans espace.
        /// </summary>
        public bool IsValidEmail(string Email)
        {
            if (string.IsNullOrWhiteSpace(Email))
                return false;
            try
            {
                return Regex.IsMatch(Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s.]{2,}$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
