namespace BrideVio.Properties
{
    /// <summary>
    /// Ressources du complément (Resources.resx) : les icônes du ruban et le guide utilisateur.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("BrideVio.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static byte[] ZenrevioOffice_Guide_Utilisateur
        {
            get { return ((byte[])(ResourceManager.GetObject("ZenrevioOffice_Guide_Utilisateur", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_ajouter_annexe
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_ajouter_annexe", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_courrier_envoi_21
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_courrier_envoi_21", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_courrier_import
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_courrier_import", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_courrier_options
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_courrier_options", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_courrier_statuts
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_courrier_statuts", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_enregistrer
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_enregistrer", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_exportPDF_envoi
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_exportPDF_envoi", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_joindre_annexe
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_joindre_annexe", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_parametres_courrier
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_parametres_courrier", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_previsu
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_previsu", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_ajouter
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_ajouter", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_ajouter_destinataire
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_ajouter_destinataire", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_import_document
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_import_document", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_lancer_transaction
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_lancer_transaction", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_parametres
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_parametres", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_statut_transaction
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_statut_transaction", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_signature_supprimer
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_signature_supprimer", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_user_aide
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_user_aide", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_version_maj_programmee
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_version_maj_programmee", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_workflow_gerer
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_workflow_gerer", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_workflow_suivi
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_workflow_suivi", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ico_workflow_valider
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_workflow_valider", resourceCulture))); }
        }
    }
}
