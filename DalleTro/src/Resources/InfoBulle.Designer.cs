namespace DalleTro.Resources
{
    /// <summary>
    /// Textes des infobulles (InfoBulle.resx), rangés sous le nom de la PictureBox qui les porte.
    /// </summary>
    public class InfoBulle
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DalleTro.Resources.InfoBulle", typeof(InfoBulle).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
