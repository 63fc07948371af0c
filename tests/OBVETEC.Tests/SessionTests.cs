/*
 * Covers sign-out from the header cross and after a long pause, the re-reading of service outages,
 * the home page with its banners and latest reimbursements, and the bottom bar and menu as limited
 * by permissions. The outage list and the permissions live in the shared server data, so they are
 * changed in place and put back in finally blocks.
 */
using System;
using System.Reflection;
using System.Text.Json.Nodes;
using OBVETEC.Tools;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Fin de session, mise en veille, indisponibilités ; accueil, barre et menu.</summary>
    public class SessionTests
    {
        [Fact]
        public void LaCroixDeLEnTeteDeconnecte()
        {
            var appli = Appli.Connectee();
            appli.Toucher("image icon_exit.png");

            // Sign-out must clear both the signed-in person and the token.
            Assert.Contains("/login", appli.Ecran.Split('\n')[0]);
            Assert.Null(UserHelper.loggedPersonne);
            Assert.Equal(string.Empty, HttpHelper.accessToken);

            // Reconnecté, chaque section montre de nouveau sa page, pas la connexion.
            appli.SeConnecter("A1234567", "123456");
            // For each section, exiting leads to a login route specific to that section; signing
            // in then goes to home, and opening the section again shows its page instead of the
            // login page.
            foreach (string section in new[] { "contrat", "remboursement", "informations_personnelles" })
            {
                appli.Faire("go " + section);
                appli.Toucher("image icon_exit.png");
                Assert.EndsWith("/" + section + "/login", appli.Ecran.Split('\n')[0]);
                appli.SeConnecter("A1234567", "123456");
                Assert.StartsWith("== //accueil_item/accueil\n", appli.Ecran);
                appli.Faire("go " + section);
                Assert.StartsWith("== //" + section + "_item/" + section + "\n", appli.Ecran);
            }
        }

        [Theory]
        [InlineData(16, true)]
        [InlineData(14, false)]
        public void UnQuartDHeureEnVeilleDeconnecte(int minutes, bool deconnecte)
        {
            var appli = Appli.Connectee();
            appli.Faire("pause");
            // The private SleepTime field of App is read and set through reflection to fake how
            // long the app was paused; if GetField returns null, the next line throws.
            var sleepTime = typeof(App).GetField("SleepTime", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.NotNull(sleepTime.GetValue(Plateforme.Application));
            // Pausing sets SleepTime; moving it back 16 minutes must sign the user out on resume
            // and 14 minutes must not, so the limit lies between the two.
            sleepTime.SetValue(Plateforme.Application, (DateTime?)DateTime.Now.AddMinutes(-minutes));
            appli.Faire("resume");

            Assert.Equal(deconnecte, UserHelper.loggedPersonne == null);
            Assert.Equal(deconnecte, appli.Faire("screen").Split('\n')[0].EndsWith("/login"));
        }

        [Fact]
        public void LesIndisponibilitesSontRelues()
        {
            // This is the server's live array, so adding to it changes what the next refresh
            // reads.
            var indispos = ServeurDeTest.Donnees.Racine["indispos"].AsArray();
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            appli.Toucher("[Voir Ma carte TP]");
            Assert.False(appli.Montre("Service indisponible"));
            try
            {
                indispos.Add("CARTE_TP");
                // UpdateIndisponibilites must return true after the reread, and the page opened
                // afterwards must show the service as unavailable.
                Assert.True(UserHelper.UpdateIndisponibilites());
                appli.Faire("back");
                appli.Toucher("[Voir Ma carte TP]");
                Assert.True(appli.Montre("Service indisponible"));
            }
            finally
            {
                // The list is emptied and read again so that later tests see no outage.
                indispos.Clear();
                UserHelper.UpdateIndisponibilites();
            }
        }

        [Fact]
        public void AccueilBandeauxDerniersRemboursementsEtAccesSelonLesDroits()
        {
            var droits = ServeurDeTest.Donnees.MembrePar("numAdherent", "1234567")["permissions"].AsObject();
            // With this permission off, the home page is expected to show the card shortcut but
            // not the contract one.
            droits["menu.trouverunpraticien"] = false;
            try
            {
                var appli = Appli.Connectee();
                Assert.True(appli.Montre("bandeau 1/2"));
                // The second argument selects which chevron is touched; two presses cycle through
                // both banners and back to the first.
                appli.Toucher("image chevron.png", 1);
                Assert.True(appli.Montre("bandeau 2/2"));
                appli.Toucher("image chevron.png", 1);
                Assert.True(appli.Montre("bandeau 1/2"));

                // Les trois derniers décomptes des données, payés il y a 5, 31 et 57 jours.
                Assert.True(appli.Montre("ligne 1 : " + DateTime.Today.AddDays(-5).ToString("dd/MM/yyyy") + " : 7.50 €"));
                Assert.True(appli.Montre("ligne 3 : " + DateTime.Today.AddDays(-57).ToString("dd/MM/yyyy") + " : 230.80 €"));
                Assert.False(appli.Montre("ligne 4 :"));
                Assert.False(appli.Montre("[Mon contrat]"));
                Assert.True(appli.Montre("[Ma carte]"));

                // The second home row opens its statement detail, with the payment date and
                // amount.
                appli.Toucher("ligne 2 :");
                Assert.Contains("remboursement_detail", appli.Ecran.Split('\n')[0]);
                Assert.True(appli.Montre("Versement du " + DateTime.Today.AddDays(-31).ToString("dd/MM/yyyy")));
                Assert.True(appli.Montre("33.30 €"));

                appli.Faire("go accueil");
                // The "see more" link opens the full reimbursement list.
                appli.Toucher("‹Voir plus");
                Assert.StartsWith("== //remboursement_item/remboursement", appli.Ecran);
            }
            finally
            {
                droits["menu.trouverunpraticien"] = true;
            }
        }

        [Fact]
        public void BarreEtMenuMenentAuxPagesPermises()
        {
            var droits = ServeurDeTest.Donnees.MembrePar("numAdherent", "1234567")["permissions"].AsObject();
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            // Each grey bar icon leads to its own section.
            appli.Toucher("image remboursements_bar_gris.png");
            Assert.StartsWith("== //remboursement_item/remboursement", appli.Ecran);
            appli.Toucher("image messagerie_bar_gris.png");
            Assert.StartsWith("== //suivi_demandes_item/suivi_demandes", appli.Ecran);
            appli.Toucher("image infosPersos_bar_gris.png");
            Assert.StartsWith("== //informations_personnelles_item/informations_personnelles", appli.Ecran);
            appli.Toucher("image professionnelsSante_bar_gris.png");
            Assert.StartsWith("== //professionnel_sante_item/professionnel_sante", appli.Ecran);
            appli.Faire("go mentions_legales");
            Assert.Contains("page web : https://www.insurer.example/mentions-legales", appli.Ecran);

            // With the reimbursements permission off, the bar in a new session no longer shows
            // that icon.
            droits["menu.mesremboursements"] = false;
            try
            {
                appli = Appli.Connectee();
                appli.Faire("go contrat");
                Assert.False(appli.Montre("remboursements_bar"));
            }
            finally
            {
                droits["menu.mesremboursements"] = true;
            }
        }
    }
}
