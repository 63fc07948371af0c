/*
 * Drives the supporting-document sending screen through the Appli test harness. Formulaire logs
 * in, opens the form and picks a domain, type and person, then each test attaches a document and
 * checks what the screen shows. Documents are written into Plateforme.DossierDonnees and given to
 * the app with the file or photo command before the matching icon is touched. The tests check that
 * an accepted PDF reaches the request tracking list, that an oversized file is refused, and that a
 * camera photo is shrunk to JPEG.
 */
using System.IO;
using System.Linq;
using OBVETEC.Tools;
using SkiaSharp;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Envoi d'un justificatif : domaine, type, personne, fichier ou photo, limite de taille.</summary>
    public class TransmettreTests
    {
        /// <summary>
        /// Writes the nine-byte PDF header followed by taille 'x' bytes, so 1_700_000 gives a
        /// 1,700,009-byte file.
        /// </summary>
        private static string Fichier(string nom, int taille)
        {
            string chemin = Path.Combine(Plateforme.DossierDonnees, nom);
            File.WriteAllBytes(chemin, System.Text.Encoding.ASCII.GetBytes("%PDF-1.4\n" + new string('x', taille)));
            return chemin;
        }

        private static Appli Formulaire()
        {
            var appli = Appli.Connectee();
            appli.Faire("go justificatif");
            appli.Choisir("liste : Santé", "Remboursement Santé");
            appli.Choisir("liste : Santé", "Indemnisation prévoyance");
            appli.Choisir("liste : Décompte", "Bulletin de salaire");
            // The person list is found by the value it currently shows, DUPONT Marie; after this
            // choice it shows DUPONT Paul, as the first test checks.
            appli.Choisir("liste : DUPONT Marie", "DUPONT Paul");
            appli.Toucher("zone touchable", 1);
            return appli;
        }

        [Fact]
        public void UnFichierEnvoyeApparaitDansLeSuivi()
        {
            var appli = Formulaire();
            // Léa, couverte encore deux mois, peut recevoir un justificatif.
            Assert.True(appli.Montre("liste : DUPONT Marie | DUPONT Paul | DUPONT Léa  → DUPONT Paul"));
            // Une extension en capitales reste un PDF.
            appli.Faire("file " + Fichier("bulletin.PDF", 2000));
            appli.Toucher("image ico_dossier.png");
            // Opening the bundled pdf.js viewer shows that the upper-case .PDF extension was still
            // read as a PDF.
            Assert.Contains("page web : file:///android_asset/pdfjs/web/viewer.html?file=", appli.Ecran);
            appli.Toucher("[Envoyer]");
            Assert.Contains("!! " + AppResources.TransmettreDocumentPageEnvoiSuccesTitre, appli.Ecran);
            // Answers no to the success dialog to close it before going to the tracking page.
            appli.Repondre(false);

            appli.Faire("go suivi_demandes");
            Assert.True(appli.Montre("Transmission d'un justificatif"));
        }

        [Fact]
        public void UnFichierTropLourdEstRefuse()
        {
            var appli = Formulaire();
            // 1,700,009 bytes exceed 1.5 Mo whether Mo means 1,500,000 or 1,572,864 bytes, so
            // sending must fail.
            appli.Faire("file " + Fichier("gros.pdf", 1_700_000));
            appli.Toucher("image ico_dossier.png");
            appli.Toucher("[Envoyer]");
            Assert.Contains("dépasse la taille limite de 1.5 Mo", appli.Ecran);
        }

        [Fact]
        public void UnePhotoEstReduiteAuFormatJpeg()
        {
            string photo = Path.Combine(Plateforme.DossierDonnees, "photo.png");
            using (var bitmap = new SKBitmap(3000, 2000))
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            using (var flux = File.Create(photo))
            {
                data.SaveTo(flux);
            }
            var appli = Formulaire();
            // The first camera attempt refuses the permission request, which must raise the
            // permission error dialog.
            appli.Toucher("image Icone_Appareil_Enable.png");
            Assert.Contains("android.permission.CAMERA", appli.Ecran);
            appli.Repondre(false);
            Assert.Contains("!! " + AppResources.TransmettreDocumentPagePermissionErreurTitre, appli.Ecran);
            appli.Repondre(false);

            appli.Faire("photo " + photo);
            // The second attempt grants the permission, so the photo given on the previous line is
            // taken and compressed.
            appli.Toucher("image Icone_Appareil_Enable.png");
            appli.Repondre(true);
            // Takes the most recently written compressed JPEG, since the cache folder may still
            // hold files from earlier runs.
            string reduite = Directory.GetFiles(Path.Combine(Plateforme.DossierDonnees, "cache", "OBVETEC"), "photo_compressed_*.jpg")
                .OrderBy(File.GetLastWriteTimeUtc).Last();
            using (var codec = SKCodec.Create(reduite))
            {
                Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
                // The 3000×2000 source comes out at 1500×1000, half of each side, so the 3:2 ratio
                // is kept.
                Assert.Equal(1500, codec.Info.Width);
                Assert.Equal(1000, codec.Info.Height);
            }
            Assert.True(appli.Montre("image delete_pj.png"));
            // L'aperçu (MyImage) rend les octets de l'image affichée.
            var apercu = Plateforme.Arbre(Plateforme.PageCourante).OfType<OBVETEC.Control.MyImage>().Single();
            using (var png = SKBitmap.Decode(apercu.GetBytes()))
            {
                Assert.Equal(1500, png.Width);
                Assert.Equal(1000, png.Height);
            }
            appli.Toucher("[Envoyer]");
            Assert.Contains("!! " + AppResources.TransmettreDocumentPageEnvoiSuccesTitre, appli.Ecran);
        }
    }
}
