// Local stand-in for the maker's web service LREService, electronic registered letters
// (stubs/WebServices, named in the README). No network: the letter is checked, then recorded with
// its PDF in the local service folder (see Registre.cs) under <folder>/EnvoiLRTE/<id>/.
using System;

namespace ZALLELOR.WebServicesWrapper.LreService
{
    public class Authentification
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
    }

    public class EsycomFile
    {
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
    }

    public class DestinataireCourrier
    {
        public string DestTitre { get; set; }
        public string DestNom { get; set; }
        public string DestPrenom { get; set; }
        public string DestCompany { get; set; }
        public string DestAdrsLine1 { get; set; }
        public string DestAdrsLine2 { get; set; }
        public string DestAdrsLine3 { get; set; }
        public string DestAdrsLine4 { get; set; }
        public string DestAdrsLine5 { get; set; }
        public string DestCP { get; set; }
        public string DestCity { get; set; }
        public string DestPays { get; set; }
        public string DestEmail { get; set; }
        public string DestPhoneNumber { get; set; }
        public string DestGSMNumber { get; set; }
    }

    public class RetourEnvoiCourrier
    {
        public string Message { get; set; }
        public string MediaId { get; set; }
        public string RequestID { get; set; }
        public int NbPage { get; set; }
    }

    public class LREService
    {
        public RetourEnvoiCourrier EnvoiLRTE(Authentification Compte, DestinataireCourrier Destinataire, DestinataireCourrier Expediteur, byte[] Fichier, string NomFichier, bool AvecAccuseReception)
        {
            RetourEnvoiCourrier Retour = new RetourEnvoiCourrier();
            int pages = 0;
            if (Compte == null || string.IsNullOrWhiteSpace(Compte.Login))
                Retour.Message = "Erreur : Identifiants du compte Zenrevio absents, veuillez vous authentifier.";
            else if (Destinataire == null || string.IsNullOrWhiteSpace(Destinataire.DestEmail) || string.IsNullOrWhiteSpace(Destinataire.DestGSMNumber))
                Retour.Message = "Erreur : Les informations d'adresse mail ou de n° de mobile sont obligatoires pour un envoi électronique!";
            else if (Expediteur == null || string.IsNullOrWhiteSpace(Expediteur.DestCP))
                Retour.Message = "Erreur : Les informations d'expéditeur sont obligatoires pour un envoi électronique !";
            else if (Fichier == null || Fichier.Length == 0)
                Retour.Message = "Erreur : Aucun fichier n'est joint à votre envoi.";
            else
            {
                try
                {
                    pages = Registre.NbPages(Fichier);
                }
                catch (Exception)
                {
                    Retour.Message = "Erreur : Le fichier « " + NomFichier + " » n'est pas un PDF lisible.";
                }
            }
            if (Retour.Message != null)
                return Retour;

            string message = "Lettre recommandée électronique prise en compte pour " + Destinataire.DestEmail + " (" + pages + " page(s))";
            Envoi envoi = new Envoi("EnvoiLRTE")
                .Parametre("Login", Compte.Login).Parametre("UserName", Compte.UserName)
                .Parametre("Destinataire", Destinataire).Parametre("Expediteur", Expediteur)
                .Parametre("NomFichier", NomFichier).Parametre("AvecAccuseReception", AvecAccuseReception.ToString())
                .Fichier(NomFichier, Fichier);
            envoi.Enregistre(message);

            Retour.MediaId = envoi.Id;
            Retour.RequestID = envoi.Id;
            Retour.NbPage = pages;
            Retour.Message = envoi.Id + " : " + message;
            return Retour;
        }
    }
}
