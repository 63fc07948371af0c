/*
 * Tests the login page through Appli against the test server. A pad login remembers the identity
 * across a restart. Three kinds of refusal each raise an alert. A maintenance notice stays hidden
 * once dismissed, and the help links open the browser. Restarts with garderProprietes keep the
 * saved properties file, which is how remembered state is checked after a new start.
 */
using System.IO;
using System.Linq;
using OBVETEC.Tools;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Connexion, identité mémorisée, messages d'erreur, notice d'indisponibilité.</summary>
    public class ConnexionTests
    {
        [Fact]
        public void ConnexionAuPaveMemoriseLIdentiteQuiSeChangeEnsuite()
        {
            var appli = Appli.Demarrer();
            appli.Saisir("champ «» :", "A1234567");
            // The switch starts off and is turned on before logging in; the restart below then
            // finds the name and identifier without typing.
            appli.Toucher("interrupteur : non");
            foreach (char chiffre in "123456")
            {
                appli.Toucher("[" + chiffre + "]");
            }
            // The pad shows one dot per digit typed, six here, never the digits.
            Assert.True(appli.Montre("champ «» : ••••••"));
            appli.Toucher("[Connexion]");
            Assert.StartsWith("== //accueil_item/accueil\n", appli.Ecran);
            Assert.Equal("1000001", UserHelper.loggedPersonne.bpu);

            // Restart keeping the properties file; the identifier comes back shown in lower case.
            appli = Appli.Demarrer(garderProprietes: true);
            Assert.True(appli.Montre("Marie DUPONT"));
            Assert.True(appli.Montre("a1234567"));
            // One digit is typed so that the second ✕ (rang 1) has a password to clear. No dot may
            // remain afterwards, while the identity is still there.
            appli.Toucher("[4]");
            appli.Toucher("‹✕›", 1);
            Assert.False(appli.Montre("•"));

            // The first ✕ forgets the identity itself, bringing back the empty identifier field
            // that SeConnecter then fills.
            appli.Toucher("‹✕›");
            Assert.False(appli.Montre("Marie DUPONT"));
            Assert.True(appli.Montre("champ «» :"));
            appli.SeConnecter("A1234567", "123456");
            Assert.StartsWith("== //accueil_item/accueil\n", appli.Ecran);
        }

        /// <summary>
        /// Each row gives credentials and a fragment of the alert expected for them. A single
        /// fragment is enough to tell the three refusals apart.
        /// </summary>
        [Theory]
        [InlineData("A1234567", "999999", "vérifier la validité")]
        [InlineData("1234567", "123456", "erroné")]
        [InlineData("C1112223", "111222", "temporairement impossible")]
        public void UneConnexionRefuseeDitPourquoi(string login, string motDePasse, string message)
        {
            var appli = Appli.Demarrer();
            appli.SeConnecter(login, motDePasse);

            // Alert lines start with !!, and no session may exist after a refusal.
            Assert.Contains(appli.Ecran.Split('\n'), l => l.StartsWith("!!") && l.Contains(message));
            Assert.Null(UserHelper.loggedPersonne);
            appli.Repondre(false);
            // Once the alert is dismissed, the first screen line, the route, is still the login
            // page.
            Assert.Contains("/login", appli.Ecran.Split('\n')[0]);
        }

        [Fact]
        public void LaNoticeDIndisponibiliteMasqueeNeRevientPas()
        {
            var appli = Appli.Demarrer();
            Assert.True(appli.Montre("Maintenance programmée"));
            appli.Toucher("[Ne plus afficher ce message]");
            Assert.False(appli.Montre("Maintenance programmée"));

            // The dismissed notice stays hidden after a restart only because the properties file
            // was kept.
            appli = Appli.Demarrer(garderProprietes: true);
            Assert.False(appli.Montre("Maintenance programmée"));
        }

        [Fact]
        public void MotDePasseOublieEtCreationDeCompteOuvrentLeNavigateur()
        {
            var appli = Appli.Demarrer();
            appli.Toucher("‹Mot de passe oublié ?›");
            appli.Repondre(true);
            Assert.Contains(">> navigateur https://www.mutuelle.example/mot-de-passe-oublie", appli.Ecran);

            appli.Toucher("‹Première connexion ?›");
            Assert.Contains(">> navigateur https://mamutuelle.example/", appli.Ecran);

            appli.Toucher("‹Pour réinitialiser");
            appli.Repondre(true);
            Assert.Contains(">> navigateur https://www.mutuelle.example/mot-de-passe-oublie", appli.Ecran);

            // Sans réseau, l'adresse de réinitialisation manque et l'application le dit.
            string host = HttpHelper.host;
            // Nothing listens on port 1 of the loopback address, so fetching the reset address
            // fails. HttpHelper.host is static, hence the finally that restores it for the tests
            // that follow.
            HttpHelper.host = "http://127.0.0.1:1/";
            try
            {
                appli.Toucher("‹Mot de passe oublié ?›");
                appli.Repondre(true);
                Assert.Contains("!! " + AppResources.ErrorTitreMessageErreur + " : Service indisponible, veuillez réessayer plus tard.", appli.Ecran);
            }
            finally
            {
                HttpHelper.host = host;
            }
        }
    }
}
