/*
 * Tests the contract page and the third-party payment card screen for logged-in members, from menu
 * actions to the card's Data Matrix. Some tests change state shared with the server or with
 * HttpHelper, such as an expired token or the card data replaced by "panne". The card data is put
 * back in a finally block so later tests see the usual data. Mail counts are read from
 * ServeurDeTest before and after an action, so each such action must send exactly one mail.
 */
using System.IO;
using System.Linq;
using OBVETEC.Pages;
using OBVETEC.Tools;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using ZXing;

namespace OBVETEC.Tests
{
    /// <summary>Contrat et carte de tiers payant.</summary>
    public class ContratTests
    {
        [Fact]
        public void ContratBeneficiairesGarantiesMutuelleEtActions()
        {
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            // The list shows all three beneficiaries and, after the arrow, the selected one, the
            // first beneficiary by default.
            Assert.True(appli.Montre("liste : DUPONT Marie | DUPONT Paul | DUPONT Léa  → DUPONT Marie"));
            Assert.True(appli.Montre("- Santé Confort"));
            Assert.True(appli.Montre("12 rue de la Santé"));

            // The Prévoyance guarantee belongs to the first beneficiary only. After picking the
            // second one, Santé Confort remains but Maintien de salaire is gone.
            appli.Toucher("[Prévoyance]");
            Assert.True(appli.Montre("- Maintien de salaire"));
            appli.Choisir("liste : DUPONT Marie", "DUPONT Paul");
            Assert.True(appli.Montre("- Santé Confort"));
            appli.Toucher("[Prévoyance]");
            Assert.False(appli.Montre("- Maintien de salaire"));

            appli.Toucher("[Appeler]");
            // The first call asks for the Android permission. Two yes answers are given before the
            // dialer is logged.
            Assert.Contains("!! Autorisation Android : Autoriser l'application : android.permission.CALL_PHONE ?", appli.Ecran);
            appli.Repondre(true);
            appli.Repondre(true);
            Assert.Contains(">> appelle 0140000000", appli.Ecran);
            appli.Toucher("[Appeler la CPAM]");
            // A single answer suffices here, the permission having been granted above.
            appli.Repondre(true);
            Assert.Contains(">> appelle", appli.Ecran);
            appli.Toucher("[Lancer ameli.fr]");
            Assert.Contains(">> ouvre http://www.ameli.fr/", appli.Ecran);

            // Read before the tap so that exactly one new mail is expected from it.
            int avant = ServeurDeTest.CourrielsEnvoyes();
            appli.Toucher("[Recevoir ma carte TP]");
            Assert.Contains("envoyée sur marie.dupont@exemple.fr", appli.Ecran);
            Assert.Equal(avant + 1, ServeurDeTest.CourrielsEnvoyes());
            appli.Repondre(false);

            appli.Toucher("[Télécharger vos attestations]");
            Assert.Contains("/contrat/documents", appli.Ecran.Split('\n')[0]);
            // La ligne, son PDF, son envoi par courriel.
            appli.Faire("tap " + (appli.N("Attestation de droits · Paul DUPONT") + 2));
            Assert.Contains("Paul DUPONT", ServeurDeTest.DernierPdfEnvoye());
            appli.Repondre(false);
            appli.Faire("back");
            appli.Toucher("[Voir Ma carte TP]");
            Assert.Contains("/contrat/carte_tp", appli.Ecran.Split('\n')[0]);
            appli.Faire("go contrat");
            appli.Toucher("[Nous écrire]");
            Assert.StartsWith("== //nous_ecrire_item/nous_ecrire", appli.Ecran);

            // Une session expirée pendant la lecture des bénéficiaires ramène à la connexion.
            HttpHelper.accessToken = "expiree";
            // The test server does not accept the token "expiree", so loading fails and the route
            // ends in /login. Logging in again lets the test go on.
            appli.Faire("go contrat");
            Assert.EndsWith("/login", appli.Ecran.Split('\n')[0]);
            appli.SeConnecter("A1234567", "123456");

            // Logging out through the exit icon and back in as B7654321 gives a contract with no
            // card link and another address.
            appli.Toucher("image icon_exit.png");
            appli.SeConnecter("B7654321", "654321");
            Assert.True(appli.Montre("[Mon contrat]"));
            appli.Faire("go contrat");
            Assert.False(appli.Montre("[Voir Ma carte TP]"));
            Assert.True(appli.Montre("8 place de la Défense"));
        }

        [Fact]
        public void LaCarteMontreSonDataMatrixSesBeneficiairesEtSesTaux()
        {
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            appli.Toucher("[Voir Ma carte TP]");

            // The code is read back from the image bytes. SkiaSharp decodes them and copies them
            // as BGRA8888 so that ZXing's luminance source reads four bytes per pixel in that
            // order.
            var image = ((CarteTPPage)Plateforme.PageCourante).FindByName<Image>("imageQrCode");
            using (var sk = SKBitmap.Decode(Plateforme.Octets(image.Source)).Copy(SKColorType.Bgra8888))
            {
                var lu = new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(sk.Bytes, sk.Width, sk.Height, RGBLuminanceSource.BitmapFormat.BGRA32));
                Assert.Equal(BarcodeFormat.DATA_MATRIX, lu.BarcodeFormat);
                Assert.Equal("DM|OBVETEC|1234567|TP-1234567-26|2026", lu.Text);
            }

            Assert.True(appli.Montre("Marie DUPONT"));
            // The chevron moves the card from the first beneficiary to the second.
            appli.Toucher("image chevron.png");
            Assert.True(appli.Montre("Paul DUPONT"));
            appli.Toucher("image cartetp_liste.png");
            Assert.True(appli.Montre("ligne 1 : PHAR · Pharmacie · 100%"));
            Assert.True(appli.Montre("XRAY · XRAY · 60%"));
            Assert.True(appli.Montre("Carte valable du 01/01/2026"));

            appli.Toucher("[Télécharger ma carte");
            // The path is what follows the 20-character prefix ">> ouvre le fichier ". Single
            // requires exactly one such line, and the file must start with %PDF.
            string ouvert = appli.Ecran.Split('\n').Single(l => l.StartsWith(">> ouvre le fichier ")).Substring(20);
            Assert.StartsWith("%PDF", File.ReadAllText(ouvert).Substring(0, 4));

            int avant = ServeurDeTest.CourrielsEnvoyes();
            appli.Toucher("[Voir Ma carte Tiers Payant]");
            Assert.Equal(avant + 1, ServeurDeTest.CourrielsEnvoyes());
            appli.Repondre(false);

            // Une panne du serveur des cartes est dite, et non prise pour une absence de carte.
            var cartes = ServeurDeTest.Donnees.Racine["cartesTP"];
            // A string in place of the cards data makes the server answer 500. The app must report
            // that error rather than show no card, and the finally restores the data.
            ServeurDeTest.Donnees.Racine["cartesTP"] = "panne";
            try
            {
                appli.Faire("go contrat");
                appli.Toucher("[Voir Ma carte TP]");
                Assert.Contains("!! " + AppResources.ErrorTitreMessageErreur + " : Service indisponible (500).", appli.Ecran);
            }
            finally
            {
                ServeurDeTest.Donnees.Racine["cartesTP"] = cartes;
            }
        }
    }
}
