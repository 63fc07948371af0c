/*
 * Tests request tracking and the Nous écrire form for two members. It covers the status icon on
 * each request line, the links from the tracking page, an empty form that is refused, and sent
 * requests that then appear in tracking. Ligne returns the first screen line containing a
 * fragment, so each icon check looks at one request's line only.
 */
using System.Linq;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Suivi des demandes et « Nous écrire ».</summary>
    public class DemandesTests
    {
        private static string Ligne(Appli appli, string fragment) => appli.Ecran.Split('\n').First(l => l.Contains(fragment));

        [Fact]
        public void SuiviDesDemandesAvecLeurStatutEtSesAcces()
        {
            var appli = Appli.Connectee();
            appli.Faire("go suivi_demandes");
            // Each status is shown as an icon character. The two requests of this member have
            // different ones, and D0003 is not listed for them.
            Assert.Contains("\uE028", Ligne(appli, "Référence : D0002"));
            Assert.Contains("\uE5CA", Ligne(appli, "Référence : D0001"));
            Assert.DoesNotContain("D0003", appli.Ecran);

            appli.Toucher("[Messagerie]");
            Assert.Contains("transmettre_document", appli.Ecran.Split('\n')[0]);
            appli.Faire("go suivi_demandes");
            // The Santé mobile link opens the Nous écrire tab, not a page under tracking.
            appli.Toucher("[Voir la fiche Santé mobile]");
            Assert.StartsWith("== //nous_ecrire_item/nous_ecrire", appli.Ecran);
        }

        [Fact]
        public void NousEcrireEnvoieUneDemandeQuiApparaitDansLeSuivi()
        {
            var appli = Appli.Connectee();
            appli.Faire("go nous_ecrire");
            appli.Faire("go accueil");
            appli.Faire("go nous_ecrire");
            appli.Toucher("[Envoyer]");
            // With no type, object or message, Envoyer only shows this alert and sends nothing.
            Assert.Contains("Merci de saisir un type, un objet et un message.", appli.Ecran);
            appli.Repondre(false);

            appli.Choisir("liste : Votre question sur", "Votre recouvrement");
            appli.Saisir("texte :", "Échéancier de paiement");
            // The first text field (rang 0) takes the object and the second (rang 1) the message.
            appli.Saisir("texte :", "Puis-je payer en trois fois ?", 1);
            appli.Toucher("[Envoyer]");
            Assert.Contains("Votre message a bien été envoyé", appli.Ecran);
            appli.Repondre(false);
            // Closing the confirmation leaves the app on the contract tab.
            Assert.StartsWith("== //contrat_item/contrat", appli.Ecran);

            appli.Faire("go suivi_demandes");
            // The new Recouvrement request shows with its own status icon.
            Assert.Contains("\uE8AE", Ligne(appli, "Recouvrement"));
        }

        [Fact]
        public void UnAdherentGrasSavoyeEcritParSonCanal()
        {
            // Logs in as the second member, whose requests go through another channel.
            var appli = Appli.Connectee("B7654321", "654321");
            appli.Faire("go nous_ecrire");
            appli.Choisir("liste : Votre question sur", "Modalités de résiliation");
            appli.Saisir("texte :", "Résiliation");
            appli.Saisir("texte :", "Comment résilier ?", 1);
            appli.Toucher("[Envoyer]");
            Assert.Contains("Votre message a bien été envoyé", appli.Ecran);
            appli.Repondre(false);

            appli.Faire("go suivi_demandes");
            Assert.True(appli.Montre("Résiliation"));
            // That member's request is listed under reference D0003.
            Assert.True(appli.Montre("Référence : D0003"));
        }
    }
}
