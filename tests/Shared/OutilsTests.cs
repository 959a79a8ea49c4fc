/*
 * Checks the static helpers that classify a send mode from its label, map a legacy label to the
 * current one and to its service value, and the e-mail check of RegexUtilities. Each test is a
 * list of label and result pairs. For several helpers the list includes null, which gives false or
 * null rather than an exception.
 */
using Xunit;
using ZALLELOR.MOFDll;
using ZALLELOR.WebServicesWrapper.ToolsService;

namespace Tests.Shared
{
    /// <summary>Send-mode rules and e-mail check of the shared pieces.</summary>
    public class OutilsTests
    {
        public OutilsTests() { Doublures.Prepare(); }

        [Fact]
        public void Les_modes_d_envoi_se_reconnaissent_a_leur_libelle()
        {
            Assert.True(Outils.IsZenrevioFacture("Zenrevio Facture"));
            // A lower-case label still matches, so this comparison ignores case.
            Assert.True(Outils.IsMailevaFacture("maileva facture"));
            Assert.False(Outils.IsZenrevioFacture("Courant (J+3)"));
            Assert.True(Outils.IsOldRecommandee("Recommandé (J+2)"));
            // A plain registered label is not taken as the AR variant; only the label with AR is.
            Assert.False(Outils.IsOldRecommandeeAR("Recommandé (J+3)"));
            Assert.True(Outils.IsOldRecommandeeAR("Recommandé AR (J+3)"));
            Assert.True(Outils.IsLREL("Courrier electronique recommandé"));
            Assert.True(Outils.IsLREL("Lettre certifiée numérique"));
            // LCN COPRO is classified by IsLRCopro, not by IsLREL.
            Assert.False(Outils.IsLREL("LCN COPRO"));
            Assert.True(Outils.IsLRCopro("LCN COPRO"));
            Assert.True(Outils.IsLettreSuivie("Lettre suivie (J+3)"));
            Assert.False(Outils.IsOldRecommandee(null) || Outils.IsLREL(null) || Outils.IsLettreSuivie(null) || Outils.IsZenrevioFacture(null));
            Assert.Equal(MlvPostageClass.courrier_prioritaire, Outils.ClassCourrier("Important (J+2)"));
            // The postage class is also found whatever the case of the label.
            Assert.Equal(MlvPostageClass.Courant_J_3, Outils.ClassCourrier("courant (j+3)"));
        }

        [Fact]
        public void Un_ancien_libelle_prend_le_libelle_actuel_et_sa_valeur_de_service()
        {
            // A legacy label is replaced by its current one, and a label with no replacement comes
            // back unchanged.
            Assert.Equal("Zenrevio Facture", Outils.GetSendingModeWithDescendingCompatibility("Maileva Facture"));
            Assert.Equal("Courrier electronique recommandé", Outils.GetSendingModeWithDescendingCompatibility("Lettre certifiée numérique"));
            Assert.Equal("Economique (J+4)", Outils.GetSendingModeWithDescendingCompatibility("Economique (J+4)"));
            // An old label and its current one give the same service value.
            Assert.Equal(Outils.GetEnumValueFromSendingMode("Zenrevio Facture"), Outils.GetEnumValueFromSendingMode("Maileva Facture"));
            // Courant (J+3) maps to 1, while an unknown label or null maps to no value.
            Assert.Equal(1, (int?)Outils.GetEnumValueFromSendingMode("Courant (J+3)"));
            Assert.Null((int?)Outils.GetEnumValueFromSendingMode("Pigeon voyageur"));
            Assert.Null((int?)Outils.GetEnumValueFromSendingMode(null));
        }

        [Fact]
        public void Une_adresse_e_mail_est_controlee()
        {
            var regex = new RegexUtilities();
            // Surrounding spaces are accepted. A domain without a dot, a space inside the address,
            // an empty local part, empty text and null are all rejected.
            Assert.True(regex.IsValidEmail("jean.dupont@exemple.fr"));
            Assert.True(regex.IsValidEmail(" jean@exemple.com "));
            Assert.False(regex.IsValidEmail("jean.dupont@exemple"));
            Assert.False(regex.IsValidEmail("jean dupont@exemple.fr"));
            Assert.False(regex.IsValidEmail("@exemple.fr"));
            Assert.False(regex.IsValidEmail(""));
            Assert.False(regex.IsValidEmail(null));
        }
    }
}
