/*
 * Walks the reimbursement screens for the first account: the health list and its switch to
 * provident payments, the statement detail with previous/next moves and mail sending, and the
 * monthly statements by half-year. Lignes counts rendered list rows, so each expected count
 * follows from the server data. Mail sending is checked by counting the files in the server outbox
 * before and after the action.
 */
using System.Linq;
using System.Text.RegularExpressions;
using OBVETEC.Tools;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Remboursements santé et prévoyance, leurs détails, relevés mensuels.</summary>
    public class RemboursementsTests
    {
        /// <summary>
        /// Matching the '] ligne N :' prefix counts only list rows, not other text that happens to
        /// contain 'ligne'.
        /// </summary>
        private static int Lignes(Appli appli) => Regex.Matches(appli.Ecran, @"\] ligne \d+ :").Count;

        [Fact]
        public void ListeSanteParPagesPuisPrevoyance()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            // The health list holds fourteen rows, each with a payment date.
            Assert.Equal(14, Lignes(appli));
            Assert.Equal(14, Regex.Matches(appli.Ecran, "versé le").Count);
            Assert.True(appli.Montre("ligne 1 : 7.50 € · versé le"));

            // The provident tab shows three rows, and the health tab brings the fourteen back.
            appli.Toucher("[Prévoyance]");
            Assert.Equal(3, Lignes(appli));
            Assert.True(appli.Montre("ligne 1 : 640.50 €"));
            appli.Toucher("[Santé]");
            Assert.Equal(14, Lignes(appli));

            // Avec le seul filtre prévoyance, la page s'ouvre sur les versements.
            var droits = ServeurDeTest.Donnees.MembrePar("numAdherent", "1234567")["permissions"].AsObject();
            droits["remboursements.filtre.nature.sante"] = false;
            try
            {
                // The check runs in a fresh session opened after the permission change.
                appli = Appli.Connectee();
                appli.Faire("go remboursement");
                Assert.Equal(3, Lignes(appli));
                Assert.True(appli.Montre("ligne 1 : 640.50 €"));
            }
            finally
            {
                droits["remboursements.filtre.nature.sante"] = true;
            }
        }

        [Fact]
        public void UneSecondeVisiteRechargeLesDerniersRemboursements()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            appli.Faire("go accueil");
            // Leaving and reopening the list must give the same fourteen rows and the same latest
            // entry as the first visit.
            appli.Faire("go remboursement");
            Assert.Equal(14, Lignes(appli));
            Assert.True(appli.Montre("ligne 1 : 7.50 € · versé le"));
        }

        [Fact]
        public void DetailSanteActesPrecedentSuivantEtEnvoi()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            // Row 2 opens a pharmacy statement whose acts are listed as rows.
            appli.Toucher("ligne 2 :");
            Assert.True(appli.Montre("33.30 €"));
            Assert.True(appli.Montre("ligne 1 : Pharmacie"));
            Assert.True(appli.Montre("Bénéficiaire : Léa"));

            // The chevron moves to the neighbouring statement and back, and each press shows that
            // statement's acts.
            appli.Toucher("image chevron.png");
            Assert.True(appli.Montre("ligne 1 : Consultation généraliste"));
            appli.Toucher("image chevron.png");
            Assert.True(appli.Montre("ligne 1 : Pharmacie"));

            // One new file in the outbox means exactly one mail was sent.
            int avant = ServeurDeTest.CourrielsEnvoyes();
            appli.Toucher("[Envoyer le courrier par mail]");
            Assert.Equal(avant + 1, ServeurDeTest.CourrielsEnvoyes());

            // Un décompte GS : le relevé envoyé porte son montant.
            appli = Appli.Connectee("B7654321", "654321");
            appli.Faire("go remboursement");
            appli.Toucher("ligne 1 :");
            Assert.True(appli.Montre("20.00 €"));
            appli.Toucher("[Envoyer le courrier par mail]");
            // The text is extracted from the last mail's PDF, so the amount must be written into
            // the attachment and not only shown on screen.
            Assert.Contains("20.00", ServeurDeTest.DernierPdfEnvoye());
        }

        [Fact]
        public void LeRetourDuDetailRemetLeModeSante()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            appli.Toucher("[Prévoyance]");
            appli.Faire("go accueil");
            // After leaving in provident mode, a statement is opened from the home list; coming
            // back from it must show the health list again.
            appli.Toucher("ligne 1 :");
            appli.Toucher("zone touchable");
            Assert.StartsWith("== //remboursement_item/remboursement", appli.Ecran);
            Assert.True(appli.Montre("ligne 1 : 7.50 € · versé le"));
            appli.Faire("go contrat");
            // The reimbursement icon in the bottom bar, used from another page, also lands on the
            // list.
            appli.Toucher("image remboursements_bar_gris.png");
            Assert.StartsWith("== //remboursement_item/remboursement", appli.Ecran);
        }

        [Fact]
        public void UneSessionExpireeDansLeDetailDeconnecte()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            appli.Toucher("ligne 2 :");
            // Replacing the token after the detail has loaded makes only the next statement
            // request fail, and that failure must sign the user out.
            HttpHelper.accessToken = "expire";
            appli.Toucher("image chevron.png");
            Assert.EndsWith("/login", appli.Ecran.Split('\n')[0]);
        }

        [Fact]
        public void DetailDunVersementDePrevoyance()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            appli.Toucher("[Prévoyance]");
            appli.Toucher("ligne 1 :");
            // A provident payment has its own detail route.
            Assert.Contains("remboursement_prevoyance_detail", appli.Ecran.Split('\n')[0]);
            Assert.True(appli.Montre("Indemnités journalières"));
            Assert.True(appli.Montre("640.50 €"));
            appli.Toucher("zone touchable");
            Assert.True(appli.Montre("ligne 1 : 640.50 €"));
        }

        [Fact]
        public void RelevesMensuelsParSemestre()
        {
            var appli = Appli.Connectee();
            appli.Faire("go remboursement");
            appli.Toucher("[Mes relevés mensuels]");
            Assert.Equal(6, Lignes(appli));
            // The pattern captures the second entry of the period picker, and choosing it loads
            // another half-year, also with six rows.
            string precedent = Regex.Match(appli.Ecran, @"liste : [^|]+\| (Du \S+ au \S+)").Groups[1].Value;
            appli.Choisir("liste : Du", precedent);
            Assert.True(appli.Montre("→ " + precedent));
            Assert.Equal(6, Lignes(appli));

            // The second argument selects which of the identical PDF icons is touched.
            appli.Toucher("‹ico_Pdf.png›", 5);
            Assert.Contains("pdf_viewer", appli.Ecran.Split('\n')[0]);
            // The statement opens in the embedded PDF viewer as a local file.
            Assert.Contains("page web : file:///android_asset/pdfjs/web/viewer.html?file=", appli.Ecran);
            appli.Toucher("image chevron.png");
            Assert.Contains("page web :", appli.Ecran);
            int avant = ServeurDeTest.CourrielsEnvoyes();
            // Sending from the viewer adds one mail to the outbox, and the dialog that follows is
            // dismissed.
            appli.Toucher("icoSendEmail");
            Assert.Equal(avant + 1, ServeurDeTest.CourrielsEnvoyes());
            appli.Repondre(false);

            // Returning from the viewer must keep the chosen period and its six rows.
            appli.Toucher("zone touchable");
            Assert.Contains("remboursement_releves_mensuels", appli.Ecran.Split('\n')[0]);
            Assert.True(appli.Montre("→ " + precedent));
            Assert.Equal(6, Lignes(appli));
        }
    }
}
