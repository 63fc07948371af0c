/*
 * Checks rules that the other journeys depend on: the server version gate at sign-in, the
 * conversion of the second account's statements, and reading amounts back under a French culture.
 * The server version and the current culture are shared state, so each test that changes one
 * restores it in finally.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using OBVETEC.Tools;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Règles dont les parcours dépendent : version, branche GS, montants en culture française.</summary>
    public class ReglesTests
    {
        [Theory]
        [InlineData("4.0.0", false)]
        [InlineData("2.9.0", true)]
        public void LaVersionDuServeurAutoriseOuRefuseLApplication(string version, bool acceptee)
        {
            var donnees = ServeurDeTest.Donnees.Racine;
            string avant = (string)donnees["version"];
            // With 4.0.0 the app is expected to refuse sign-in, leaving no person and showing the
            // version message; with 2.9.0 it signs in normally.
            donnees["version"] = version;
            try
            {
                var appli = Appli.Connectee();
                Assert.Equal(acceptee, UserHelper.loggedPersonne != null);
                Assert.Equal(!acceptee, appli.Montre(AppResources.ErrorMessageVersionApp.Split('\n')[0]));
            }
            finally
            {
                donnees["version"] = avant;
            }
        }

        [Fact]
        public void LesDecomptesGrasSavoyeSontConvertis()
        {
            var appli = Appli.Connectee("B7654321", "654321");
            appli.Faire("go remboursement");
            // Rows are counted by their '] ligne N :' marker, and the second account's data gives
            // three.
            Assert.Equal(3, Regex.Matches(appli.Ecran, @"\] ligne \d+ :").Count);
            Assert.True(appli.Montre("ligne 1 : 20.00 € · versé le"));
            appli.Toucher("ligne 1 :");
            Assert.True(appli.Montre("Consultation spécialiste"));
            Assert.True(appli.Montre("Montant dépensé : 50.00 €"));
        }

        [Fact]
        public void LesMontantsSeRelisentEnCultureFrancaise()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under fr-FR the decimal separator is a comma, so amounts must be shown and parsed
            // with it; the monthly total and the absence of an error dialog show that the parse
            // worked.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                var appli = Appli.Connectee();
                appli.Faire("go remboursement");
                Assert.True(appli.Montre("ligne 1 : 7,50 € · versé le"));
                appli.Toucher("[Mes relevés mensuels]");
                Assert.Matches(@"Total sur la période :\d+,\d\d €", appli.Ecran);
                Assert.DoesNotContain("!! ", appli.Ecran);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
