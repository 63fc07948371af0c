/*
 * Tests the documents reached from the contract page. It covers list contents, the PDF viewer
 * opened on a local file, moving between documents and sending them by mail. It then covers the
 * legal documents and the Prévoyance statements. PDF files are checked by reading their path from
 * the screen and testing for the %PDF header. Mail counts come from ServeurDeTest before and after
 * each send.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Documents du contrat, courriers de prévoyance, documents juridiques, lecteur PDF.</summary>
    public class DocumentsTests
    {
        [Fact]
        public void DocumentsDuContratLectureSuivantEtEnvoi()
        {
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            appli.Toucher("[Télécharger vos attestations]");
            Assert.True(appli.Montre("ligne 1 : Avis d'échéance - 1"));
            Assert.True(appli.Montre("Appel de cotisations mis à jour"));
            Assert.True(appli.Montre("Attestation de droits · Paul DUPONT"));

            // The first PDF icon opens the viewer, whose page URL carries the local file after
            // file=file:.
            appli.Toucher("‹ico_Pdf.png›");
            Assert.Contains("documents_pdf_viewer", appli.Ecran.Split('\n')[0]);
            string url = appli.Ecran.Split('\n').Single(l => l.Contains("page web :"));
            Assert.Contains("viewer.html?file=file:", url);
            // 10 is the length of "file=file:", so what remains is the file path alone.
            string pdf = url.Substring(url.IndexOf("file=file:") + 10);
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));

            // Each chevron tap changes the document shown: the second, then the first again.
            appli.Toucher("image chevron.png");
            Assert.True(appli.Montre("AVIS D'ÉCHÉANCE - 2"));
            appli.Toucher("image chevron.png");
            Assert.True(appli.Montre("AVIS D'ÉCHÉANCE - 1"));
            int avant = ServeurDeTest.CourrielsEnvoyes();
            appli.Toucher("image icoSendEmail.png");
            Assert.Contains("Votre document a été envoyé", appli.Ecran);
            Assert.Equal(avant + 1, ServeurDeTest.CourrielsEnvoyes());
        }

        [Fact]
        public void UnAppelDeCotisationsSEnvoieDepuisLaListe()
        {
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            appli.Toucher("[Télécharger vos attestations]");
            int avant = ServeurDeTest.CourrielsEnvoyes();
            // The third send icon (rang 2) is the one taken as the Appel de cotisations line's.
            appli.Toucher("‹icoSendEmail.png›", 2);
            Assert.Contains("Votre document a été envoyé", appli.Ecran);
            Assert.Equal(avant + 1, ServeurDeTest.CourrielsEnvoyes());
        }

        [Fact]
        public void DocumentsJuridiquesEtCourriersDePrevoyance()
        {
            var appli = Appli.Connectee();
            appli.Faire("go contrat");
            appli.Toucher("[Télécharger vos attestations]");
            appli.Toucher("‹Documents juridiques›");
            // Sans règlement mutualiste ni guide, l'ordre du serveur est gardé.
            Assert.True(appli.Montre("ligne 1 : Notice d'information santé"));
            Assert.True(appli.Montre("ligne 3 : Règlement mutualiste RI+RM"));
            appli.Toucher("‹icoSendEmail.png›");
            Assert.Contains("Notice d'information sante", ServeurDeTest.DernierPdfEnvoye());
            appli.Repondre(false);
            appli.Toucher("‹ico_Pdf.png›");
            Assert.Contains("page web : file:///android_asset/pdfjs/web/viewer.html?file=", appli.Ecran);

            appli.Faire("go remboursement");
            appli.Toucher("[Prévoyance]");
            appli.Toucher("[Mes décomptes]");
            Assert.Contains("documents", appli.Ecran.Split('\n')[0]);
            // Statement dates are relative to today, 15 and 45 days back, so the more recent one
            // is listed first.
            Assert.True(appli.Montre("ligne 1 : Document du " + System.DateTime.Today.AddDays(-15).ToString("dd/MM/yyyy")));
            Assert.True(appli.Montre("ligne 2 : Document du " + System.DateTime.Today.AddDays(-45).ToString("dd/MM/yyyy")));
        }
    }
}
