// PDF et images du remplaçant du serveur d'API (voir Program.cs), écrits avec PdfPig.
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace OBVETEC.Server
{
    public static class Pdf
    {
        /// <summary>Une page A4 : le titre puis une ligne de texte par élément.</summary>
        public static byte[] Document(string titre, IEnumerable<string> lignes)
        {
            var builder = new PdfDocumentBuilder();
            var police = builder.AddStandard14Font(Standard14Font.Helvetica);
            var gras = builder.AddStandard14Font(Standard14Font.HelveticaBold);
            var page = builder.AddPage(PageSize.A4);
            double y = 780;
            page.AddText(Ascii(titre), 16, new PdfPoint(50, y), gras);
            foreach (string ligne in lignes)
            {
                y -= 20;
                page.AddText(Ascii(ligne), 11, new PdfPoint(50, y), police);
            }
            return builder.Build();
        }

        /// <summary>Les polices standard du PDF n'ont pas tous les caractères : accents ôtés.</summary>
        private static string Ascii(string texte)
        {
            var sb = new System.Text.StringBuilder();
            foreach (char c in (texte ?? "").Replace('°', 'o').Replace('’', '\'').Normalize(System.Text.NormalizationForm.FormD))
            {
                if (c < 128) sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Image vide (PNG blanc 1×1) à la place des bandeaux du carrousel.</summary>
        public static byte[] ImageVide() => Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
    }
}
