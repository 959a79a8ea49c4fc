// Local stand-in for the maker's licence and sign-in web service LicenceService
// (stubs/WebServices, named in the README). A licence/sign-in service is not rebuilt: this one
// always refuses, whatever the account, key, setting or environment. No connection, no access
// (SMCAccesServiceID 0), no users, and user creation or change answers with an error.
using System;

namespace ZALLELOR.WebServicesWrapper.LicenceService
{
    public class Authentification
    {
        public string Login { get; set; }
        public string Password { get; set; }
    }

    public class Enregistrement
    {
        public string ServiceLogin { get; set; }
        public string ServicePwd { get; set; }
        public string Service { get; set; }
        public string UserName { get; set; }
        public string RaisonSociale { get; set; }
        public string CodePostal { get; set; }
        public string MailAdmin { get; set; }
        public string CodeClientExterne { get; set; }
    }

    public class AccesServices
    {
        public int SMCAccesServiceID { get; set; }
        public bool IsAdmin { get; set; }
        public string UserName { get; set; }
        public string Options { get; set; }
    }

    public class Utilisateurs
    {
        public string Nom { get; set; }
        public string MailAdmin { get; set; }
        public bool IsAdmin { get; set; }
        public string Service { get; set; }
        public string ServiceLogin { get; set; }
        public string ServicePwd { get; set; }
        public string EsyComLogin { get; set; }
        public string EsyComPassword { get; set; }
        public string LoginResponsable { get; set; }
        public string AjouterPar { get; set; }
        public string ResultatEnregistrement { get; set; }
    }

    public class LicenceService : IDisposable
    {
        private const string Refus = "Erreur : Le service de licence refuse la demande, aucune licence Zenrevio Office n'est active sur ce poste.";

        public static LicenceService Create()
        {
            return new LicenceService();
        }

        public bool VerifieConnexion(Authentification Compte)
        {
            return false;
        }

        public AccesServices AuthentifierUtilisateur(Authentification Compte, Enregistrement Inscription)
        {
            return new AccesServices();
        }

        public AccesServices GetServiceInfos(Authentification Compte, string Service)
        {
            return new AccesServices();
        }

        public Utilisateurs[] ListeUtilisateursV2(string Login, string UserName)
        {
            return new Utilisateurs[0];
        }

        public Utilisateurs AjouteNewUtilisateur(Utilisateurs Utilisateur)
        {
            Utilisateur.ResultatEnregistrement = Refus;
            return Utilisateur;
        }

        public string ModifieUtilisateur(Utilisateurs Ancien, Utilisateurs Nouveau)
        {
            return Refus;
        }

        public void Dispose()
        {
        }
    }
}
