namespace DalleTro.Properties
{
    /// <summary>
    /// Ressources de la bibliothèque (Resources.resx) : page blanche, modèle de mail, icônes,
    /// images DataMatrix et police du pavé adresse.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DalleTro.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static byte[] BlankPage
        {
            get { return ((byte[])(ResourceManager.GetObject("BlankPage"))); }
        }

        internal static byte[] adobesansmm
        {
            get { return ((byte[])(ResourceManager.GetObject("adobesansmm"))); }
        }

        internal static string MailTemplate
        {
            get { return ResourceManager.GetString("MailTemplate"); }
        }

        internal static global::System.Drawing.Bitmap ico_info_ok
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_info_ok"))); }
        }

        internal static global::System.Drawing.Bitmap ico_info_attention
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_info_attention"))); }
        }

        internal static global::System.Drawing.Bitmap ico_info_alerte
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ico_info_alerte"))); }
        }

        internal static global::System.Drawing.Bitmap DataMatrixFactice
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DataMatrixFactice"))); }
        }

        internal static global::System.Drawing.Bitmap DataMatrixFactice2
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DataMatrixFactice2"))); }
        }
    }
}
