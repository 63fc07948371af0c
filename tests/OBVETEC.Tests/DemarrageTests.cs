/*
 * Checks that a fresh start lands on the login page, under the accueil route, with its Connexion
 * button.
 */
using Xunit;

namespace OBVETEC.Tests
{
    public class DemarrageTests
    {
        [Fact]
        public void MainActivityMontreLaPageDeConnexion()
        {
            var appli = Appli.Demarrer();

            Assert.StartsWith("== //accueil_item/accueil/login", appli.Ecran);
            Assert.True(appli.Montre("[Connexion]"));
        }
    }
}
