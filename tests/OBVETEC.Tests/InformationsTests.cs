/*
 * Drives a signed-in app session through the personal-information screens and checks what is
 * shown, edited and stored on the shared test server. Each test starts from Appli.Connectee, moves
 * with Faire and Toucher, and asserts on the rendered text in Ecran. The two editing tests copy
 * the server's coordonnees array before acting and put the copy back in finally, because edits and
 * deletions persist in ServeurDeTest.Donnees and would otherwise leak into later tests.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Informations personnelles, leur modification, banque, pages d'information.</summary>
    public class InformationsTests
    {
        [Fact]
        public void InformationsPersonnellesEtPartageDuCodeDeParrainage()
        {
            // The no-argument sign-in account is checked first, so that the later negative asserts
            // after switching accounts can show that none of its data is left on screen.
            var appli = Appli.Connectee();
            appli.Faire("go informations_personnelles");
            Assert.True(appli.Montre("Marie DUPONT"));
            Assert.True(appli.Montre("12/04/1980"));
            Assert.True(appli.Montre("12 RUE DES LILAS"));
            Assert.True(appli.Montre("06.12.34.56.78"));
            // The bank number is expected masked, with only its first and last characters visible.
            Assert.True(appli.Montre("IBAN : FR76 **** **** **** **** ***0 185"));
            // Touching the sponsorship code is expected to raise a share action instead of
            // navigating.
            appli.Toucher("‹PARR-DUPONT-26›");
            Assert.Contains(">> partage « Parrainage", appli.Ecran);

            appli.Toucher("[Informations bancaires]");
            appli.Toucher("‹Pour modifier vos coordonnées bancaires");
            Assert.Contains(">> ouvre https://www.melrono.example/web/melrono/login", appli.Ecran);

            // Exiting and then signing in with the second account checks that the page is rebuilt
            // for that account, with neither the first account's name nor its bank line left.
            appli.Toucher("image icon_exit.png");
            appli.SeConnecter("B7654321", "654321");
            appli.Faire("go informations_personnelles");
            Assert.True(appli.Montre("Jean LEROY"));
            Assert.False(appli.Montre("DUPONT"));
            Assert.False(appli.Montre("IBAN : FR76"));
        }

        [Fact]
        public void ModifierTelephoneEtAdresseSupprimerLeFixeEtChangerDeNom()
        {
            // DeepClone makes an independent copy of the array, so the finally block can restore
            // it; a plain reference would share the nodes the test edits.
            var coordonnees = ServeurDeTest.Donnees.Racine["coordonnees"].DeepClone();
            try
            {
                var appli = Appli.Connectee();
                appli.Faire("go informations_personnelles");
                appli.Toucher("[Informations personnelles]");
                // The empty first entry and the empty value after the arrow show that the stored
                // address has no number suffix chosen yet.
                Assert.True(appli.Montre("liste :  | Bis | Quater | Ter  → "));
                // The new mobile number, the cleared landline and the street type and suffix
                // choices are all sent together by the single Ok below.
                appli.Saisir("champ «» : 0612345678", "06 99 99 99 99");
                // An empty value is how the landline is removed; later asserts check that it no
                // longer appears.
                appli.Saisir("champ «» : 0140000011", "");
                appli.Choisir("liste :  | Avenue", "Avenue");
                appli.Choisir("liste :  | Bis", "Bis");
                appli.Toucher("[Ok]");
                Assert.Contains("!! " + AppResources.RetourTitreMessageOkModifierCoordonnee + " : " + AppResources.RetourMessageOkModifierCoordonnee, appli.Ecran);
                appli.Repondre(false);
                // Declining the result dialog leaves the user on the personal-information page.
                Assert.StartsWith("== //informations_personnelles_item/informations_personnelles", appli.Ecran);
                Assert.False(appli.Montre("01.40.00.00.11"));

                // A fresh session reads from the server again, so these asserts prove that the
                // changes were stored and not only displayed: the mobile comes back in
                // international form, and the street type and suffix come back abbreviated in the
                // address.
                appli = Appli.Connectee();
                appli.Faire("go informations_personnelles");
                Assert.True(appli.Montre("+33699999999"));
                Assert.True(appli.Montre("12 B AV DES LILAS"));
                Assert.False(appli.Montre("01.40.00.00.11"));

                appli.Toucher("[Informations personnelles]");
                Assert.True(appli.Montre("| Rue  → Avenue"));
                Assert.True(appli.Montre("| Ter  → Bis"));
                // The marriage link leads to the contact page, which is the route for a change of
                // name.
                appli.Toucher("‹Je suis marié(e)");
                Assert.StartsWith("== //nous_ecrire_item/nous_ecrire", appli.Ecran);
            }
            finally
            {
                // Puts back the array captured before the test, undoing every coordinate change
                // made through the server.
                ServeurDeTest.Donnees.Racine["coordonnees"] = coordonnees;
            }
        }

        [Fact]
        public void UnEnregistrementEnPartieRefuseEtUneAdresseSansCodePostal()
        {
            var coordonnees = ServeurDeTest.Donnees.Racine["coordonnees"].DeepClone();
            // The refusal text is compared literally, so this constant must match the app's
            // generic modification error exactly.
            const string refus = "!! " + "Erreur inattendue ! : Une erreur est survenue lors de la modification.";
            try
            {
                var appli = Appli.Connectee();
                appli.Faire("go informations_personnelles");
                appli.Toucher("[Informations personnelles]");
                appli.Saisir("champ «» : 0612345678", "06 99 99 99 99");
                // A four-digit postal code makes the address part of the save fail after the
                // mobile number has already been stored.
                appli.Saisir("champ «» : 75013", "7501");
                appli.Toucher("[Ok]");
                Assert.Contains(refus, appli.Ecran);
                appli.Repondre(false);
                // Le portable enregistré a vidé le cache : le fixe effacé ensuite est tout de même désactivé.
                appli.Saisir("champ «» : 0140000011", "");
                appli.Toucher("[Ok]");
                Assert.Contains(refus, appli.Ecran);
                // The stored data is checked directly because the screen shows only the refusal:
                // no active personal landline may remain for bpu 1000001.
                Assert.DoesNotContain(ServeurDeTest.Donnees.Liste("coordonnees"), c => (string)c["refCoordonnee"]["bpu"] == "1000001"
                    && (string)c["refCoordonnee"]["type"] == "FIXE_PERSONNEL" && (bool)c["active"]);
                appli.Repondre(false);

                // Sans adresse enregistrée, un type de voie choisi seul part sans code postal et est refusé.
                var liste = ServeurDeTest.Donnees.Racine["coordonnees"].AsArray();
                // Removing the second person's main address before signing in as that account sets
                // up the no-address case; Single throws unless the data holds exactly one matching
                // entry.
                liste.Remove(liste.Single(c => (string)c["refCoordonnee"]["bpu"] == "2000001" && (string)c["refCoordonnee"]["type"] == "ADRESSE_PRINCIPALE"));
                appli.Toucher("image icon_exit.png");
                appli.SeConnecter("B7654321", "654321");
                appli.Faire("go informations_personnelles");
                appli.Toucher("[Informations personnelles]");
                appli.Choisir("liste :  | Avenue", "Avenue");
                appli.Toucher("[Ok]");
                Assert.Contains(refus, appli.Ecran);
                appli.Repondre(false);
            }
            finally
            {
                // Restores the coordinates array, including the address removed above.
                ServeurDeTest.Donnees.Racine["coordonnees"] = coordonnees;
            }
        }

        [Fact]
        public void PagesDInformationEtPreventionPlurielle()
        {
            // Both information pages are expected to embed a web view with a fixed address.
            var appli = Appli.Connectee();
            appli.Faire("go donnees_personnelles");
            Assert.Contains("page web : https://www.insurer.example/donnees-personnelles", appli.Ecran);
            appli.Faire("go informations_cookies");
            Assert.Contains("page web : https://www.mutuelle.example/informations-cookies", appli.Ecran);
            appli.Faire("go accueil");
            // The first button on the home page opens the prevention page; the same label on that
            // page then opens the external site.
            appli.Toucher("[Consulter le site]");
            Assert.StartsWith("== //prevention_plurielle_item/prevention_plurielle", appli.Ecran);
            appli.Toucher("[Consulter le site]");
            // The external link carries the signed-in member number as login, and the check with
            // the second account confirms that it follows the account.
            Assert.Contains(">> ouvre https://www.preventionplurielle.example/?login=A1234567", appli.Ecran);

            appli.Toucher("image icon_exit.png");
            appli.SeConnecter("B7654321", "654321");
            appli.Faire("go prevention_plurielle");
            appli.Toucher("[Consulter le site]");
            Assert.Contains(">> ouvre https://www.preventionplurielle.example/?login=B7654321", appli.Ecran);
        }
    }
}
