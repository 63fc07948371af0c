/*
 * Exercises the search for health professionals by postal code, by device position and through the
 * partner-network link, against the shared test server, which also answers geocoding in the same
 * process. Tests move with Appli, answer dialogs with Repondre and read results from Ecran. Some
 * tests change static state such as the access token, the HTTP host and the device position; the
 * host and the position are put back in finally blocks.
 */
using OBVETEC.Tools;
using Xamarin.Essentials;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Trouver un professionnel de santé, et la page Santéclair.</summary>
    public class ProfessionnelsTests
    {
        [Fact]
        public void AutourDUnCodePostalEnListeEtSurLaCarte()
        {
            var appli = Appli.Connectee();
            appli.Faire("go professionnel_sante");
            Assert.True(appli.Montre("liste : Sélectionner | Dentiste | Médecin généraliste | Opticien | Pharmacie"));
            appli.Choisir("liste : Sélectionner", "Médecin généraliste");
            appli.Saisir("champ «Saisir un code postal»", "69003");
            // The unlabelled button starts the search, and Repondre(true) accepts the dialog it
            // raises before the results appear.
            appli.Toucher("[]");
            appli.Repondre(true);
            Assert.True(appli.Montre("1 résultats"));
            Assert.True(appli.Montre("carte : 1 lieux"));
            // Touching a map place asks for directions to its address and coordinates.
            appli.Toucher("lieu Dr Bernard Luc");
            Assert.Contains(">> itinéraire vers 5 rue Garibaldi 69003 LYON (45.7601, 4.8519)", appli.Ecran);

            // The list icon switches from the map to a list of the same results.
            appli.Toucher("image pro_sante_liste.png");
            Assert.True(appli.Montre("ligne 1 : Dr Bernard Luc · 5 rue Garibaldi · 69003 LYON · 0478000003"));
            // Calling asks for confirmation first; accepting it places the call to the listed
            // number.
            appli.Toucher("‹Téléphoner›");
            appli.Repondre(true);
            Assert.Contains(">> appelle 0478000003", appli.Ecran);
            appli.Toucher("‹Se rendre›");
            Assert.Contains(">> itinéraire vers Dr Bernard Luc", appli.Ecran);

            // Un code postal de Paris sans lieu propre : la recherche se fait autour de la ville.
            appli.Choisir("liste : Sélectionner", "Pharmacie");
            appli.Saisir("champ «Saisir un code postal»", "75011");
            appli.Toucher("[]");
            Assert.True(appli.Montre("ligne 1 : Pharmacie des Gobelins"));

            // Un code postal que le géocodage ne place pas est signalé.
            appli.Saisir("champ «Saisir un code postal»", "99999");
            appli.Toucher("[]");
            Assert.Contains("!! " + AppResources.ErrorTitreMessageErreur + " : " + AppResources.ProblemeGeolocalisation, appli.Ecran);
            // Dismissing the error leaves the page ready for another search.
            appli.Repondre(false);

            // Une première recherche dont la session a expiré ramène à la connexion.
            appli = Appli.Connectee();
            appli.Faire("go professionnel_sante");
            appli.Choisir("liste : Sélectionner", "Pharmacie");
            appli.Saisir("champ «Saisir un code postal»", "75011");
            // The token is replaced only after the page has loaded and the fields are filled, so
            // only the search request runs with an expired session.
            HttpHelper.accessToken = "expiree";
            appli.Toucher("[]");
            appli.Repondre(true);
            // The first line of Ecran holds the current route, so a route ending in /login shows
            // that the app went back to sign-in.
            Assert.EndsWith("/login", appli.Ecran.Split('\n')[0]);
        }

        [Fact]
        public void SansReseauLaListeDesSpecialitesLeDit()
        {
            var appli = Appli.Connectee();
            // The original host is kept so that finally can restore it, because the test server
            // sets it once at start-up and every later test uses it.
            string host = HttpHelper.host;
            // Port 1 on the loopback address normally has no listener, so the specialities request
            // cannot connect.
            HttpHelper.host = "http://127.0.0.1:1/";
            try
            {
                appli.Faire("go professionnel_sante");
                Assert.Contains("!! " + AppResources.ErrorTitreMessageErreur + " : Service indisponible, veuillez réessayer plus tard.", appli.Ecran);
            }
            finally
            {
                HttpHelper.host = host;
            }
        }

        [Fact]
        public void AutourDeMoiSelonLaPositionEtSonAutorisation()
        {
            var appli = Appli.Connectee();
            appli.Faire("go professionnel_sante");
            appli.Choisir("liste : Sélectionner", "Opticien");
            try
            {
                // The first search around the device asks for the fine-location permission;
                // refusing it must end without any error dialog.
                appli.Toucher("[Rechercher autour]");
                Assert.Contains("!! Autorisation Android : Autoriser l'application : android.permission.ACCESS_FINE_LOCATION ?", appli.Ecran);
                appli.Repondre(false);
                Assert.DoesNotContain("!! ", appli.Ecran);

                appli.Toucher("[Rechercher autour]");
                // With the permission granted but no position set, the search reports a
                // geolocation problem.
                appli.Repondre(true);
                Assert.Contains("!! " + AppResources.ErrorTitreMessageErreur + " : " + AppResources.ProblemeGeolocalisation, appli.Ecran);
                appli.Repondre(false);

                // A test command sets the device position, after which the optician from the data
                // appears on the map.
                appli.Faire("position 48.8320 2.3560");
                appli.Toucher("[Rechercher autour]");
                Assert.True(appli.Montre("lieu Optique Italie"));
            }
            finally
            {
                // Clearing the position keeps later tests from inheriting a location.
                Appareil.Position = null;
            }
        }

        [Fact]
        public void LeLienEtLaPageSanteclairOuvrentLeReseau()
        {
            var appli = Appli.Connectee();
            appli.Faire("go professionnel_sante");
            appli.Toucher("[Trouver un partenariat");
            // The expected address ends with the token stored at sign-in, so both the link and the
            // dedicated page must use the current session's token.
            string url = "https://services.santeclair.fr/pu/mysanteclair/authentification.do?idPart=MELRONO&idJeton=" + UserHelper.tokenSanteClair;
            Assert.Contains(">> ouvre " + url, appli.Ecran);

            appli.Faire("go reseau_santeclair");
            Assert.Contains("page web : " + url, appli.Ecran);
        }
    }
}
